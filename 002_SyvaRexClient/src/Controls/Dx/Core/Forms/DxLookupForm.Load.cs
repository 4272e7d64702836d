using System;
using System.Windows.Forms;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class DxLookupForm
    {
        /// <summary>
        /// Shows the table of the records to pick from as the lookup form's only MDI child, over
        /// the whole form above the buttons, with the filter panel of the entity the DTO type
        /// stands for unless ShowFilter was turned off.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            _View.MdiParent = this;
            _View.FormBorderStyle = FormBorderStyle.None;
            _View.WindowState = FormWindowState.Maximized;
            _View.Show();
            Type entityType = _DtoType == null ? null : EntityUtils.GetInstance().GetOwnerType(_DtoType);
            if (_ShowFilter && entityType != null)
            {
                _View.ShowFilter(entityType, _View.Title);
            }
            else
            {
                _View.FilterVisible(false);
            }
        }
    }
}
