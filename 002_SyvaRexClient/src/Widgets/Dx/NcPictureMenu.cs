using System;
using System.Reflection;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;

namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// Picture menu that copies the chosen file name onto the owning NcPictureEdit before the image
    /// is set.
    /// </summary>
    public class NcPictureMenu : PictureMenu
    {
        public NcPictureMenu(IPictureMenu menuControl) : base(menuControl) { }

        protected override void PasteImage(System.Drawing.Image im)
        {
            // Reads the base menu's private open-file dialog by reflection; if the field cannot be
            // found, the image is not pasted at all.
            FieldInfo fi = typeof(PictureMenu).GetField("openFile", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi == null)
                return;

            System.Windows.Forms.OpenFileDialog openFD = fi.GetValue(this) as System.Windows.Forms.OpenFileDialog;
            string fileName = openFD.FileName;
            // Only an NcPictureEdit owner receives the file name; other owners just get the image.
            var picEdit = MenuControl as NcPictureEdit;
            if (picEdit != null)
            {
                picEdit.FileName = fileName;
            }

            base.PasteImage(im);
        }

        protected override void OnClickedLoad(object sender, EventArgs e)
        {
            base.OnClickedLoad(sender, e);
        }
    }
}
