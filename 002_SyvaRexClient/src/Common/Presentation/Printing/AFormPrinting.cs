using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Presentation.Printing
{
    /// <summary>
    /// Prints a form as it looks: its controls are walked from the top down and each one is
    /// printed by the function registered for its type (or the nearest base type), at its place
    /// relative to the form. A function prints the control before its children and, when it
    /// asks for them to be printed, once more after them. Whatever a function prints in addition
    /// to the control's own height (extendedHeight) pushes the following controls down.
    /// </summary>
    public abstract class AFormPrinting
    {
        public enum ParentControlPrinting
        {
            BeforeChilds,
            AfterChilds
        }

        public delegate void ControlPrinting(Control c, ParentControlPrinting typePrint, MultiPageManagement mp, float x,
                                             float y, ref float extendedHeight, out bool scanForChildControls);

        private readonly List<DelegateForControls> _PrintFunctions = new List<DelegateForControls>();
        private MultiPageManagement _MultiPageManagement;
        private int _PrintedPage;

        protected readonly Control _Form;
        protected Pen _Pen = new Pen(Color.Black);
        protected bool _LabelInBold;
        protected bool _TabControlBoxed = true;

        protected AFormPrinting(Control f)
        {
            _Form = f;
            AddPrintFunction("Label", PrintLabel);
            AddPrintFunction("TextBoxBase", PrintTextBox);
            AddPrintFunction("ComboBox", PrintTextBox);
            AddPrintFunction("CheckBox", PrintCheckBox);
            AddPrintFunction("TabControl", PrintTabControl);
        }

        /// <summary>
        /// Registers (or replaces) the function that prints the controls of the type with this
        /// name.
        /// </summary>
        public void AddPrintFunction(string typeName, ControlPrinting printFunction)
        {
            _PrintFunctions.RemoveAll(d => d.StringType == typeName);
            _PrintFunctions.Add(new DelegateForControls { StringType = typeName, PrintFunction = printFunction });
        }

        #region Printing

        public void Print()
        {
            using (PrintDocument document = CreateDocument())
            {
                document.Print();
            }
        }

        public void PrintPreview()
        {
            using (PrintDocument document = CreateDocument())
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = document;
                dialog.ShowDialog();
            }
        }

        private PrintDocument CreateDocument()
        {
            PrintDocument document = new PrintDocument();
            document.DocumentName = _Form.Text;
            document.BeginPrint += (sender, e) =>
            {
                _MultiPageManagement = null;
                _PrintedPage = 0;
            };
            document.PrintPage += OnPrintPage;
            return document;
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            if (_MultiPageManagement == null)
            {
                _MultiPageManagement = new MultiPageManagement(e.MarginBounds.Height, e.Graphics);
                float extendedHeight = 0;
                PrintControls(_Form, _MultiPageManagement, 0, 0, ref extendedHeight);
            }

            GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);
            _MultiPageManagement.PrintPage(_PrintedPage, e.Graphics);
            e.Graphics.Restore(state);

            _PrintedPage++;
            e.HasMorePages = _PrintedPage < _MultiPageManagement.PageCount;
        }

        /// <summary>
        /// Prints the visible children of the parent, top to bottom, at x/y plus their place in
        /// the parent; what they print beyond their height is added to extendedHeight.
        /// </summary>
        private void PrintControls(Control parent, MultiPageManagement mp, float x, float y, ref float extendedHeight)
        {
            List<Control> children = new List<Control>();
            foreach (Control child in parent.Controls)
            {
                if (child.Visible)
                {
                    children.Add(child);
                }
            }
            children.Sort((a, b) => a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left));

            float pushedDown = 0;
            foreach (Control child in children)
            {
                float childX = x + child.Left;
                float childY = y + child.Top + pushedDown;
                float childExtended = 0;
                bool scanChildren = true;

                ControlPrinting print = FindPrintFunction(child.GetType());
                if (print != null)
                {
                    print(child, ParentControlPrinting.BeforeChilds, mp, childX, childY, ref childExtended, out scanChildren);
                }

                if (scanChildren)
                {
                    Point offset = child.DisplayRectangle.Location;
                    PrintControls(child, mp, childX + offset.X, childY + offset.Y + childExtended, ref childExtended);
                    if (print != null)
                    {
                        bool ignored;
                        print(child, ParentControlPrinting.AfterChilds, mp, childX, childY, ref childExtended, out ignored);
                    }
                }
                pushedDown += childExtended;
            }
            extendedHeight += pushedDown;
        }

        private ControlPrinting FindPrintFunction(Type controlType)
        {
            for (Type type = controlType; type != null; type = type.BaseType)
            {
                DelegateForControls found = _PrintFunctions.Find(d => d.StringType == type.Name);
                if (found != null)
                {
                    return found.PrintFunction;
                }
            }
            return null;
        }

        #endregion

        #region Print functions

        public virtual void PrintLabel(Control c, ParentControlPrinting typePrint, MultiPageManagement mp, float x, float y,
                                       ref float extendedHeight, out bool scanForChildControls)
        {
            scanForChildControls = false;
            extendedHeight = mp.BeginPrintUnit(y, c.Height);
            PrintText(c, mp, x, y, false, _LabelInBold, false, HorizontalAlignment.Left);
            mp.EndPrintUnit();
        }

        public virtual void PrintTextBox(Control c, ParentControlPrinting typePrint, MultiPageManagement mp, float x, float y,
                                         ref float extendedHeight, out bool scanForChildControls)
        {
            scanForChildControls = false;
            extendedHeight = mp.BeginPrintUnit(y, c.Height);
            PrintText(c, mp, x, y, true, false, c is TextBoxBase && ((TextBoxBase)c).Multiline, HorizontalAlignment.Left);
            mp.EndPrintUnit();
        }

        public virtual void PrintCheckBox(Control c, ParentControlPrinting typePrint, MultiPageManagement mp, float x, float y,
                                          ref float extendedHeight, out bool scanForChildControls)
        {
            scanForChildControls = false;
            float box = Math.Min(c.Height, mp.FontHeight(c.Font));
            extendedHeight = mp.BeginPrintUnit(y, c.Height);
            mp.DrawFrame(_Pen, x, y + (c.Height - box) / 2, box, box);
            if (((CheckBox)c).Checked)
            {
                mp.DrawLines(_Pen, x, y + (c.Height - box) / 2, x + box, y + (c.Height + box) / 2);
                mp.DrawLines(_Pen, x + box, y + (c.Height - box) / 2, x, y + (c.Height + box) / 2);
            }
            mp.DrawString(c.Text, c.Font, Brushes.Black, x + box + 4, y, c.Width - box - 4, c.Height);
            mp.EndPrintUnit();
        }

        /// <summary>
        /// The tab control itself prints nothing; only the selected page is visible, so only its
        /// controls are printed.
        /// </summary>
        public virtual void PrintTabControl(Control c, ParentControlPrinting typePrint, MultiPageManagement mp, float x,
                                            float y, ref float extendedHeight, out bool ScanForChildControls)
        {
            ScanForChildControls = true;
        }

        /// <summary>
        /// Prints the control's text in its bounds, optionally framed and in bold.
        /// </summary>
        protected void PrintText(Control c, MultiPageManagement mp, float x, float y, bool drawFrame, bool inBold,
                                 bool multiline, HorizontalAlignment alignment)
        {
            Font font = inBold ? new Font(c.Font, FontStyle.Bold) : c.Font;
            StringAlignment stringAlignment = alignment == HorizontalAlignment.Right
                                                  ? StringAlignment.Far
                                                  : alignment == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            if (multiline)
            {
                mp.DrawString(c.Text, font, Brushes.Black, x, y, c.Width, c.Height);
            }
            else
            {
                mp.DrawString(c.Text, font, Brushes.Black, x, y, c.Width, c.Height, stringAlignment);
            }
            if (drawFrame)
            {
                mp.DrawFrame(_Pen, x, y, c.Width, c.Height);
            }
        }

        #endregion
    }
}
