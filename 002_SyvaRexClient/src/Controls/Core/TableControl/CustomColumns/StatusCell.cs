using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.TableControl.CustomColumns
{
    /// <summary>
    /// A cell that shows a StatusImage value as a green, yellow or red dot; a cell without a
    /// value shows the default status of its StatusColumn.
    /// </summary>
    public class StatusCell : DataGridViewImageCell
    {
        private static readonly Image _Green = CreateDot(Color.LimeGreen);
        private static readonly Image _Yellow = CreateDot(Color.Gold);
        private static readonly Image _Red = CreateDot(Color.Red);

        public StatusCell()
        {
            ImageLayout = DataGridViewImageCellLayout.Normal;
        }

        public override Type ValueType
        {
            get { return typeof(StatusImage); }
        }

        public override object DefaultNewRowValue
        {
            get { return null; }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                                                    TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
                                                    DataGridViewDataErrorContexts context)
        {
            StatusImage status = StatusImage.Red;
            if (value is StatusImage)
            {
                status = (StatusImage)value;
            }
            else if (OwningColumn is StatusColumn)
            {
                status = ((StatusColumn)OwningColumn).DefaultStatus;
            }

            switch (status)
            {
                case StatusImage.Green:
                    return _Green;
                case StatusImage.Yellow:
                    return _Yellow;
                default:
                    return _Red;
            }
        }

        private static Image CreateDot(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(brush, 3, 3, 10, 10);
            }
            return bitmap;
        }
    }
}
