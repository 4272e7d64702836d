// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. View infos hold what a grid cell shows for a value of an editor (its display
// text, check state or image); the painters draw them with System.Drawing and the WinForms
// renderers.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>
    /// What an editor shows for one value when it is drawn, not edited (grid cells).
    /// </summary>
    public class BaseEditViewInfo
    {
        private object _EditValue;
        private AppearanceObject _PaintAppearance = new AppearanceObject();

        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; private set; }

        public object EditValue
        {
            get { return _EditValue; }
            set { _EditValue = value; }
        }

        public Rectangle Bounds { get; set; }

        public ObjectState State { get; set; }

        public bool Focused { get; set; }

        /// <summary>
        /// Colours and font to draw with (the cell's appearance merged with the item's).
        /// </summary>
        public AppearanceObject PaintAppearance
        {
            get { return _PaintAppearance; }
            set { _PaintAppearance = value ?? new AppearanceObject(); }
        }

        public virtual string DisplayText
        {
            get { return Item == null ? Convert.ToString(_EditValue) : Item.GetDisplayText(_EditValue); }
        }

        public virtual HorzAlignment DefaultHAlignment
        {
            get { return HorzAlignment.Near; }
        }
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        public TextEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public override HorzAlignment DefaultHAlignment
        {
            get
            {
                object value = EditValue;
                return value is decimal || value is double || value is float || value is int || value is long
                    || value is short ? HorzAlignment.Far : HorzAlignment.Near;
            }
        }
    }

    public class ButtonEditViewInfo : TextEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class PopupBaseEditViewInfo : ButtonEditViewInfo
    {
        public PopupBaseEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class ComboBoxViewInfo : PopupBaseEditViewInfo
    {
        public ComboBoxViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class LookUpEditViewInfo : PopupBaseEditViewInfo
    {
        public LookUpEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public override HorzAlignment DefaultHAlignment
        {
            get { return HorzAlignment.Near; }
        }
    }

    public class DateEditViewInfo : PopupBaseEditViewInfo
    {
        public DateEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class MemoEditViewInfo : TextEditViewInfo
    {
        public MemoEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class HyperLinkEditViewInfo : ButtonEditViewInfo
    {
        public HyperLinkEditViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public CheckState CheckState
        {
            get
            {
                RepositoryItemCheckEdit check = Item as RepositoryItemCheckEdit;
                if (check != null)
                    return check.GetCheckState(EditValue);
                object value = EditValue;
                if (value is bool)
                    return (bool)value ? CheckState.Checked : CheckState.Unchecked;
                return CheckState.Indeterminate;
            }
        }

        public override string DisplayText
        {
            get { return string.Empty; }
        }
    }

    public class PictureEditViewInfo : BaseEditViewInfo
    {
        public PictureEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        public Image Image
        {
            get { return RepositoryItemPictureEdit.ToImage(EditValue); }
        }

        public override string DisplayText
        {
            get { return string.Empty; }
        }
    }

    public class RadioGroupViewInfo : BaseEditViewInfo
    {
        public RadioGroupViewInfo(RepositoryItem item) : base(item)
        {
        }
    }

    public class ProgressBarViewInfo : BaseEditViewInfo
    {
        public ProgressBarViewInfo(RepositoryItem item) : base(item)
        {
        }

        /// <summary>
        /// The position of the value between the item's minimum and maximum, 0 to 1.
        /// </summary>
        public double Percent
        {
            get
            {
                RepositoryItemProgressBar bar = Item as RepositoryItemProgressBar;
                int minimum = bar == null ? 0 : bar.Minimum;
                int maximum = bar == null ? 100 : bar.Maximum;
                double value;
                try
                {
                    value = EditValue == null || EditValue is DBNull ? minimum : Convert.ToDouble(EditValue);
                }
                catch (Exception)
                {
                    value = minimum;
                }
                if (maximum <= minimum)
                    return 0;
                return Math.Max(0, Math.Min(1, (value - minimum) / (maximum - minimum)));
            }
        }

        public override string DisplayText
        {
            get { return string.Empty; }
        }
    }
}
