using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using log4net;
using DevExpress.XtraEditors;

namespace SyvaRex.Client.Widgets.Dx.Layout
{
    /// <summary>
    /// Two-column label/editor panel; rows can be reordered by dragging labels, and the label
    /// column can be resized by dragging its edge.
    /// </summary>
    public class GenericEntityPanel : TableLayoutPanel
    {
        #region Member Variables

        private static readonly ILog _Log = LogManager.GetLogger(typeof(GenericEntityPanel));

        private const int _ColumnCount = 2;
        private const int _DefaultXMargin = 3;
        private const int _DefaultYMargin = 2;

        private Control _LabelToMove;

        private bool _ResizingColumns;

        private bool _IsParentClosing;
        private bool _DisableGenericEntityFormLayoutChanges = false;

        #endregion //Member Variables

        #region Constructor and Initialize

        public GenericEntityPanel()
            : base()
        {
        }

        public GenericEntityPanel(bool disableGenericEntityFormLayoutChanges)
        {
            _DisableGenericEntityFormLayoutChanges = disableGenericEntityFormLayoutChanges;
        }

        #endregion  //Constructor and Initialize

        #region Event Handlers

        private Control control;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Labels get drag handlers only while layout changes are enabled; controls added
            // before the flag is set keep whatever they got.
            control = e.Control;
            if (control != null && control is LabelControl && !_DisableGenericEntityFormLayoutChanges)
            {
                control.DragOver += new DragEventHandler(label_DragOver);
                control.DragDrop += new DragEventHandler(label_DragDrop);
                control.MouseDown += new MouseEventHandler(label_MouseDown);
            }
        }

        protected override void OnCellPaint(TableLayoutCellPaintEventArgs e)
        {
            // Skips painting while the parent is closing, because the panel's controls may already
            // be disposed.
            if (!_IsParentClosing)
            {
                base.OnCellPaint(e);
                Control control = GetControlFromPosition(e.Column, e.Row);
                if (control != null)
                {
                    // Draws a dotted separator under each label.
                    Pen p = new Pen(Color.Gainsboro, 1);
                    p.DashStyle = DashStyle.Dot;
                    if (control is LabelControl)
                    {
                        control.AllowDrop = true;
                        int bottom = e.CellBounds.Location.Y + control.Height;
                        // The line starts 3 px inside the cell and ends 3 px short of the cell
                        // width, measured from x = 0 rather than from the cell's own left edge.
                        e.Graphics.DrawLine(p, e.CellBounds.Location.X + 3, bottom + 2, e.CellBounds.Width - 3, bottom + 2);
                    }
                }
            }
        }

        #endregion //Event Handlers

        #region Public Methods

        /// <summary>
        /// The label column starts 220 px wide and the editor column takes the remaining width.
        /// </summary>
        public void CreateGenericEntityLayout(int rowCount)
        {
            ColumnCount = _ColumnCount;

            ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Location = new Point(12, 12);
            Name = "_TablePanel";
            TabIndex = 0;
            AutoSize = true;
            RowCount = rowCount;
            BorderStyle = BorderStyle.None;
            AllowDrop = true;

            if (!_DisableGenericEntityFormLayoutChanges)
            {
                MouseMove += new MouseEventHandler(GenericEntityPanel_MouseMove);
                MouseDown += new MouseEventHandler(GenericEntityPanel_MouseDown);
                DragDrop += new DragEventHandler(GenericEntityPanel_DragDrop);
                DragOver += new DragEventHandler(GenericEntityPanel_DragOver);
            }
        }

        //---------------------------------------------------------
        protected static void GenericEntityPanel_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        //---------------------------------------------------------
        private void GenericEntityPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (_ResizingColumns)
            {
                // The new label column width is the drop point in client coordinates.
                ColumnStyles[0].Width = PointToClient(new Point(e.X, e.Y)).X;
                _ResizingColumns = false;
                Cursor = Cursors.Default;
            }
        }

        //---------------------------------------------------------
        private void GenericEntityPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // A press within 5 px of the label column's right edge starts a resize drag; for a
            // width of 220, X between 215 and 225 counts.
            if (ColumnStyles[0].Width <= e.X + 5 && ColumnStyles[0].Width >= e.X - 5)
            {
                Cursor = Cursors.VSplit;
                _ResizingColumns = true;
                ((GenericEntityPanel)sender).DoDragDrop(sender, DragDropEffects.All);
            }
        }

        //---------------------------------------------------------
        private void GenericEntityPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (ColumnStyles[0].Width <= e.X + 5 && ColumnStyles[0].Width >= e.X - 5)
            {
                Cursor = Cursors.VSplit;
                _ResizingColumns = true;
            }
            else
            {
                Cursor = Cursors.Default;
                _ResizingColumns = false;
            }
        }

        //---------------------------------------------------------
        private void ShiftRowsUp(int fromRow, int toRow)
        {
            // Works from top to bottom, so each row moves into the slot freed just above it.
            for (int i = fromRow; i <= toRow; i++)
            {
                Control control1 = GetControlFromPosition(0, i);
                Control control2 = GetControlFromPosition(1, i);
                SetRow(control1, i - 1);
                SetRow(control2, i - 1);
            }
        }

        //---------------------------------------------------------
        private void ShiftRowsDown(int fromRow, int toRow)
        {
            // Works from bottom to top, so no row is moved onto one that has not yet moved.
            for (int i = toRow; i >= fromRow; i--)
            {
                Control control1 = GetControlFromPosition(0, i);
                Control control2 = GetControlFromPosition(1, i);
                SetRow(control1, i + 1);
                SetRow(control2, i + 1);
            }
        }

        //---------------------------------------------------------
        private void label_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender is LabelControl)
            {
                _LabelToMove = (LabelControl)sender;
                ((Control)sender).DoDragDrop(sender, DragDropEffects.All);
            }
        }

        //---------------------------------------------------------
        private void label_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (sender is LabelControl)
                {
                    Control draggedControl = (LabelControl)sender;
                    TableLayoutPanelCellPosition draggedControlPosition = GetCellPosition(draggedControl);
                    // sender is the label dropped onto (the target row); _LabelToMove is the label
                    // being dragged.
                    TableLayoutPanelCellPosition draggedLabelPosition = this.GetCellPosition(_LabelToMove);
                    int newRow = draggedControlPosition.Row;
                    int oldRow = draggedLabelPosition.Row;
                    // The editor is taken from the dragged label's row before any rows are
                    // shifted.
                    Control updatedControl = GetControlFromPosition(1, draggedLabelPosition.Row);
                    SuspendLayout();
                    if (newRow < oldRow)
                    {
                        ShiftRowsDown(newRow, oldRow - 1);
                        SetRow(_LabelToMove, newRow);
                        SetRow(updatedControl, newRow);
                    }
                    else if (newRow > oldRow)
                    {
                        // When moving down, rows between the two move up, and the dragged row
                        // lands just above the target row (newRow - 1).
                        ShiftRowsUp(oldRow + 1, newRow - 1);
                        SetRow(_LabelToMove, newRow - 1);
                        SetRow(updatedControl, newRow - 1);
                    }
                    ResumeLayout();
                }
            }
            catch (Exception exc)
            {
                // A failed move is only logged at debug level, and the layout can stay suspended
                // if the error came after SuspendLayout.
                _Log.Debug(exc.StackTrace);
            }
        }

        //---------------------------------------------------------
        private static void label_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        #endregion //Public Methods

        #region Properties

        //-----------------------
        public bool IsParentClosing
        {
            set { _IsParentClosing = value; }
        }

        //---------------------------------------

        public bool DisableGenericEntityFormLayoutChanges
        {
            get { return _DisableGenericEntityFormLayoutChanges; }
            set { _DisableGenericEntityFormLayoutChanges = value; }
        }

        #endregion  //Properties

    }
}
