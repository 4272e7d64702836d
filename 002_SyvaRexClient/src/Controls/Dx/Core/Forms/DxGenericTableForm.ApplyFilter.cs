using System;
using SyvaRex.Client.Common.Controllers;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class DxGenericTableForm
    {
        /// <summary>
        /// A table whose DTO shows a property of the entity marked ApplyFilterOnTextChanged
        /// follows what is typed into that property's editor: the editor publishes
        /// "&lt;entity type name&gt;TextChanged" with the property name and the text, and the
        /// table filters the column of that root property by the text.
        /// </summary>
        private void SubscribeToApplyFilterWhenTextChanged(Type dtoDataType)
        {
            if (dtoDataType == null)
            {
                return;
            }
            Type entityType = EntityUtils.GetInstance().GetOwnerType(dtoDataType);
            if (entityType == null || !ShouldSubscribeOnApplyFilterWhenTextChanged(entityType, dtoDataType))
            {
                return;
            }
            EventAggregator.GetInstance().Subscribe(entityType.Name + "TextChanged", payload =>
            {
                // The aggregator keeps its subscribers; a closed table ignores the event.
                if (!IsDisposed)
                {
                    FilterWhenRootPropertyTextChanged(payload);
                }
            });
        }
    }
}
