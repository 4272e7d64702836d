using DevExpress.XtraEditors.Controls;

namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// Picture editor that records the name of the file its image was loaded from.
    /// </summary>
    public class NcPictureEdit : DevExpress.XtraEditors.PictureEdit
    {
        PictureMenu menu;

        public string FileName { get; set; }

        /// <summary>
        /// Created on first use so the editor hands out its own menu, which fills in FileName.
        /// </summary>
        protected override PictureMenu Menu
        {
            get
            {
                if (menu == null)
                {
                    menu = new NcPictureMenu(this);
                }
                return menu;
            }
        }
    }
}
