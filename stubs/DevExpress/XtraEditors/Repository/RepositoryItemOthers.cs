// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Settings of the check box, picture, radio group and progress bar editors, which are
// System.Windows.Forms CheckBox, PictureBox, RadioButton and ProgressBar controls underneath.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _Caption = string.Empty;
        private object _ValueChecked = true;
        private object _ValueUnchecked = false;
        private object _ValueGrayed;
        private bool _AllowGrayed;

        public override string EditorTypeName
        {
            get { return "CheckEdit"; }
        }

        /// <summary>
        /// The text beside the check box.
        /// </summary>
        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; OnPropertiesChanged(); } }

        public object ValueChecked { get { return _ValueChecked; } set { _ValueChecked = value; OnPropertiesChanged(); } }
        public object ValueUnchecked { get { return _ValueUnchecked; } set { _ValueUnchecked = value; OnPropertiesChanged(); } }
        public object ValueGrayed { get { return _ValueGrayed; } set { _ValueGrayed = value; OnPropertiesChanged(); } }
        public bool AllowGrayed { get { return _AllowGrayed; } set { _AllowGrayed = value; OnPropertiesChanged(); } }

        /// <summary>
        /// The check state a value stands for.
        /// </summary>
        public CheckState GetCheckState(object value)
        {
            if (value is DBNull)
                value = null;
            if (Equals(value, _ValueChecked))
                return CheckState.Checked;
            if (Equals(value, _ValueUnchecked))
                return CheckState.Unchecked;
            if (value is bool)
                return (bool)value ? CheckState.Checked : CheckState.Unchecked;
            return _AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        /// <summary>
        /// The value a check state stands for.
        /// </summary>
        public object GetValueByState(CheckState state)
        {
            switch (state)
            {
                case CheckState.Checked: return _ValueChecked;
                case CheckState.Indeterminate: return _ValueGrayed;
                default: return _ValueUnchecked;
            }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            return GetCheckState(editValue).ToString();
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemCheckEdit source = item as RepositoryItemCheckEdit;
                if (source != null)
                {
                    _Caption = source._Caption;
                    _ValueChecked = source._ValueChecked;
                    _ValueUnchecked = source._ValueUnchecked;
                    _ValueGrayed = source._ValueGrayed;
                    _AllowGrayed = source._AllowGrayed;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode _SizeMode = PictureSizeMode.Clip;
        private bool _ShowMenu = true;
        private ContentAlignment _PictureAlignment = ContentAlignment.MiddleCenter;

        public RepositoryItemPictureEdit()
        {
            AutoHeight = false;
        }

        public override string EditorTypeName
        {
            get { return "PictureEdit"; }
        }

        public PictureSizeMode SizeMode { get { return _SizeMode; } set { _SizeMode = value; OnPropertiesChanged(); } }

        /// <summary>
        /// Whether right-clicking the picture shows the Cut / Copy / Paste / Load / Save menu.
        /// </summary>
        public bool ShowMenu { get { return _ShowMenu; } set { _ShowMenu = value; OnPropertiesChanged(); } }

        public ContentAlignment PictureAlignment { get { return _PictureAlignment; } set { _PictureAlignment = value; OnPropertiesChanged(); } }

        /// <summary>
        /// The image an edit value holds: an Image, or the bytes of an image file.
        /// </summary>
        public static Image ToImage(object value)
        {
            Image image = value as Image;
            if (image != null)
                return image;
            byte[] bytes = value as byte[];
            if (bytes == null || bytes.Length == 0)
                return null;
            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                using (Image loaded = Image.FromStream(stream))
                    return new Bitmap(loaded);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The bytes of an image, saved in its own format (PNG when that is unknown).
        /// </summary>
        public static byte[] ToBytes(Image image)
        {
            if (image == null)
                return null;
            using (MemoryStream stream = new MemoryStream())
            {
                System.Drawing.Imaging.ImageFormat format = image.RawFormat;
                if (format == null || format.Guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid)
                    format = System.Drawing.Imaging.ImageFormat.Png;
                try
                {
                    image.Save(stream, format);
                }
                catch (Exception)
                {
                    stream.SetLength(0);
                    image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                }
                return stream.ToArray();
            }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            return string.Empty;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemPictureEdit source = item as RepositoryItemPictureEdit;
                if (source != null)
                {
                    _SizeMode = source._SizeMode;
                    _ShowMenu = source._ShowMenu;
                    _PictureAlignment = source._PictureAlignment;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly RadioGroupItemCollection _Items = new RadioGroupItemCollection();
        private int _Columns;

        public RepositoryItemRadioGroup()
        {
            _Items.CollectionChanged += delegate
            {
                foreach (RadioGroupItem item in _Items)
                {
                    item.Changed -= OnItemChanged;
                    item.Changed += OnItemChanged;
                }
                OnPropertiesChanged();
            };
            AutoHeight = false;
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "RadioGroup"; }
        }

        public RadioGroupItemCollection Items { get { return _Items; } }

        /// <summary>
        /// Items per row; 0 puts all items in one row.
        /// </summary>
        public int Columns { get { return _Columns; } set { _Columns = Math.Max(0, value); OnPropertiesChanged(); } }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int index = _Items.GetItemIndexByValue(editValue);
            return index < 0 ? string.Empty : _Items[index].Description;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemRadioGroup source = item as RepositoryItemRadioGroup;
                if (source != null)
                {
                    _Items.Assign(source._Items);
                    _Columns = source._Columns;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int _Minimum;
        private int _Maximum = 100;
        private int _Step = 10;
        private bool _ShowTitle;
        private bool _PercentView = true;

        public override string EditorTypeName
        {
            get { return "ProgressBarControl"; }
        }

        public int Minimum { get { return _Minimum; } set { _Minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return _Maximum; } set { _Maximum = value; OnPropertiesChanged(); } }
        public int Step { get { return _Step; } set { _Step = value; OnPropertiesChanged(); } }
        public bool ShowTitle { get { return _ShowTitle; } set { _ShowTitle = value; OnPropertiesChanged(); } }
        public bool PercentView { get { return _PercentView; } set { _PercentView = value; OnPropertiesChanged(); } }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemProgressBar source = item as RepositoryItemProgressBar;
                if (source != null)
                {
                    _Minimum = source._Minimum;
                    _Maximum = source._Maximum;
                    _Step = source._Step;
                    _ShowTitle = source._ShowTitle;
                    _PercentView = source._PercentView;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
