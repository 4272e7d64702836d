// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. PictureEdit hosts a System.Windows.Forms.PictureBox; its context menu
// (PictureMenu, a ContextMenuStrip) cuts, copies, pastes, deletes, loads and saves the image.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// What a picture menu works on.
    /// </summary>
    public interface IPictureMenu
    {
        object EditValue { get; set; }
        Image Image { get; }
        bool ReadOnly { get; }
        Control OwnerControl { get; }
    }

    public class PictureEdit : BaseEdit, IPictureMenu
    {
        private readonly PictureBox _PictureBox;
        private PictureMenu _Menu;

        public PictureEdit()
        {
            _PictureBox = new PictureBox();
            _PictureBox.Dock = DockStyle.Fill;
            _PictureBox.BackColor = Color.Transparent;
            _PictureBox.MouseUp += OnPictureMouseUp;
            ForwardEvents(_PictureBox);
            Controls.Add(_PictureBox);
            Padding = new Padding(1);
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "PictureEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties
        {
            get { return base.Properties as RepositoryItemPictureEdit; }
        }

        /// <summary>
        /// The image of the value (an Image, or image file bytes).
        /// </summary>
        [Browsable(false)]
        public Image Image
        {
            get { return RepositoryItemPictureEdit.ToImage(EditValue); }
            set { EditValue = value; }
        }

        /// <summary>
        /// The context menu; subclasses may supply their own.
        /// </summary>
        protected virtual PictureMenu Menu
        {
            get
            {
                if (_Menu == null)
                    _Menu = new PictureMenu(this);
                return _Menu;
            }
        }

        object IPictureMenu.EditValue
        {
            get { return EditValue; }
            set { EditValue = value; }
        }

        Image IPictureMenu.Image
        {
            get { return Image; }
        }

        bool IPictureMenu.ReadOnly
        {
            get { return Properties.ReadOnly; }
        }

        Control IPictureMenu.OwnerControl
        {
            get { return this; }
        }

        protected override bool EditValueEquals(object a, object b)
        {
            return ReferenceEquals(a, b) || (a != null && !(a is byte[]) && a.Equals(b));
        }

        protected internal override void OnPropertiesChanged()
        {
            if (_PictureBox != null && Properties != null)
            {
                switch (Properties.SizeMode)
                {
                    case PictureSizeMode.Stretch:
                    case PictureSizeMode.StretchHorizontal:
                    case PictureSizeMode.StretchVertical:
                        _PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                        break;
                    case PictureSizeMode.Zoom:
                        _PictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                        break;
                    case PictureSizeMode.Squeeze:
                        Image image = _PictureBox.Image;
                        bool fits = image == null || (image.Width <= _PictureBox.Width && image.Height <= _PictureBox.Height);
                        _PictureBox.SizeMode = fits ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Zoom;
                        break;
                    default:
                        _PictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                        break;
                }
            }
            base.OnPropertiesChanged();
        }

        protected override void UpdateDisplay()
        {
            if (_PictureBox == null)
                return;
            _PictureBox.Image = Image;
            if (Properties != null && Properties.SizeMode == PictureSizeMode.Squeeze)
                OnPropertiesChanged();
        }

        private void OnPictureMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || Properties == null || !Properties.ShowMenu)
                return;
            PictureMenu menu = Menu;
            if (menu != null)
                menu.Show(this, new Point(e.X + _PictureBox.Left, e.Y + _PictureBox.Top));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CanFocus && !Focused)
                Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            PictureMenu menu = Menu;
            if (menu == null)
                return;
            if (e.Control && e.KeyCode == Keys.C)
                menu.Copy();
            else if (e.Control && e.KeyCode == Keys.V)
                menu.Paste();
            else if (e.Control && e.KeyCode == Keys.X)
                menu.Cut();
            else if (e.KeyCode == Keys.Delete)
                menu.Delete();
            else
                return;
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Menu != null)
            {
                _Menu.Dispose();
                _Menu = null;
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// The context menu of a picture editor (a ContextMenuStrip): Cut, Copy, Paste, Delete, Load
    /// and Save. Loading goes through the openFile dialog and then PasteImage.
    /// </summary>
    public class PictureMenu : IDisposable
    {
        private readonly IPictureMenu _MenuControl;
        private readonly ContextMenuStrip _Strip;
        private readonly ToolStripMenuItem _CutItem;
        private readonly ToolStripMenuItem _CopyItem;
        private readonly ToolStripMenuItem _PasteItem;
        private readonly ToolStripMenuItem _DeleteItem;
        private readonly ToolStripMenuItem _LoadItem;
        private readonly ToolStripMenuItem _SaveItem;
        private OpenFileDialog openFile;
        private SaveFileDialog saveFile;

        public PictureMenu(IPictureMenu menuControl)
        {
            _MenuControl = menuControl;
            openFile = new OpenFileDialog();
            openFile.Filter = "Image files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.tif;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.tif;*.tiff|All files (*.*)|*.*";
            saveFile = new SaveFileDialog();
            saveFile.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif";
            _Strip = new ContextMenuStrip();
            _CutItem = AddItem("Cut", OnClickedCut);
            _CopyItem = AddItem("Copy", OnClickedCopy);
            _PasteItem = AddItem("Paste", OnClickedPaste);
            _DeleteItem = AddItem("Delete", OnClickedDelete);
            _Strip.Items.Add(new ToolStripSeparator());
            _LoadItem = AddItem("Load...", OnClickedLoad);
            _SaveItem = AddItem("Save As...", OnClickedSave);
        }

        private ToolStripMenuItem AddItem(string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Click += click;
            _Strip.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The editor this menu works on.
        /// </summary>
        public IPictureMenu MenuControl
        {
            get { return _MenuControl; }
        }

        /// <summary>
        /// Shows the menu at a point of the control, with the commands the editor's state allows.
        /// </summary>
        public virtual void Show(Control control, Point location)
        {
            bool hasImage = _MenuControl.Image != null;
            bool canEdit = !_MenuControl.ReadOnly;
            _CutItem.Enabled = hasImage && canEdit;
            _CopyItem.Enabled = hasImage;
            _PasteItem.Enabled = canEdit && Clipboard.ContainsImage();
            _DeleteItem.Enabled = hasImage && canEdit;
            _LoadItem.Enabled = canEdit;
            _SaveItem.Enabled = hasImage;
            _Strip.Show(control, location);
        }

        public void Cut()
        {
            OnClickedCut(this, EventArgs.Empty);
        }

        public void Copy()
        {
            OnClickedCopy(this, EventArgs.Empty);
        }

        public void Paste()
        {
            OnClickedPaste(this, EventArgs.Empty);
        }

        public void Delete()
        {
            OnClickedDelete(this, EventArgs.Empty);
        }

        protected virtual void OnClickedCut(object sender, EventArgs e)
        {
            if (_MenuControl.ReadOnly || _MenuControl.Image == null)
                return;
            Clipboard.SetImage(_MenuControl.Image);
            _MenuControl.EditValue = null;
        }

        protected virtual void OnClickedCopy(object sender, EventArgs e)
        {
            Image image = _MenuControl.Image;
            if (image != null)
                Clipboard.SetImage(image);
        }

        protected virtual void OnClickedPaste(object sender, EventArgs e)
        {
            if (_MenuControl.ReadOnly || !Clipboard.ContainsImage())
                return;
            Image image = Clipboard.GetImage();
            if (image != null)
                PasteImage(image);
        }

        protected virtual void OnClickedDelete(object sender, EventArgs e)
        {
            if (!_MenuControl.ReadOnly)
                _MenuControl.EditValue = null;
        }

        /// <summary>
        /// Asks for an image file with the openFile dialog and puts the image in the editor.
        /// </summary>
        protected virtual void OnClickedLoad(object sender, EventArgs e)
        {
            if (_MenuControl.ReadOnly)
                return;
            IWin32Window owner = _MenuControl.OwnerControl == null ? null : _MenuControl.OwnerControl.FindForm();
            if (openFile.ShowDialog(owner) != DialogResult.OK)
                return;
            Image image;
            try
            {
                using (Image loaded = Image.FromFile(openFile.FileName))
                    image = new Bitmap(loaded);
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, "Load picture", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PasteImage(image);
        }

        protected virtual void OnClickedSave(object sender, EventArgs e)
        {
            Image image = _MenuControl.Image;
            if (image == null)
                return;
            IWin32Window owner = _MenuControl.OwnerControl == null ? null : _MenuControl.OwnerControl.FindForm();
            if (saveFile.ShowDialog(owner) != DialogResult.OK)
                return;
            System.Drawing.Imaging.ImageFormat format;
            switch (saveFile.FilterIndex)
            {
                case 2: format = System.Drawing.Imaging.ImageFormat.Jpeg; break;
                case 3: format = System.Drawing.Imaging.ImageFormat.Bmp; break;
                case 4: format = System.Drawing.Imaging.ImageFormat.Gif; break;
                default: format = System.Drawing.Imaging.ImageFormat.Png; break;
            }
            image.Save(saveFile.FileName, format);
        }

        /// <summary>
        /// Puts an image into the editor: as image bytes when the editor holds bytes, else as the
        /// image itself.
        /// </summary>
        protected virtual void PasteImage(Image im)
        {
            if (_MenuControl.ReadOnly)
                return;
            if (_MenuControl.EditValue is byte[])
                _MenuControl.EditValue = RepositoryItemPictureEdit.ToBytes(im);
            else
                _MenuControl.EditValue = im;
        }

        public void Dispose()
        {
            _Strip.Dispose();
            openFile.Dispose();
            saveFile.Dispose();
        }
    }
}
