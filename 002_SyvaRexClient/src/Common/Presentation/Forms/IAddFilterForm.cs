/*
 * Entity editing component that can also return extra custom values keyed by PropertyInfoLight.
 */
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IAddFilterForm : IEntityManageableComponent
    {
        DictionaryMap<PropertyInfoLight, object> ExtractAdditionalCustomData();
    }
}
