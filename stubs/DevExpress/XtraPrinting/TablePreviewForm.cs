// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The print preview of a table where no printer is installed: the pages that
// TablePrintDocument drew on bitmaps, one under the other in a scrolling System.Windows.Forms form.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class TablePreviewForm : Form
    {
        private const int Gap = 10;

        private readonly IList<Bitmap> _Pages;

        public TablePreviewForm(string title, IList<Bitmap> pages)
        {
            _Pages = pages;
            Name = "TablePreviewForm";
            Text = "Print preview - " + title;
            Width = 880;
            Height = 700;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.FlowDirection = FlowDirection.TopDown;
            panel.WrapContents = false;
            panel.BackColor = SystemColors.AppWorkspace;
            foreach (Bitmap page in pages)
            {
                PictureBox pictureBox = new PictureBox();
                pictureBox.Image = page;
                pictureBox.Size = page.Size;
                pictureBox.Margin = new Padding(Gap);
                panel.Controls.Add(pictureBox);
            }
            Controls.Add(panel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Bitmap page in _Pages)
                    page.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
