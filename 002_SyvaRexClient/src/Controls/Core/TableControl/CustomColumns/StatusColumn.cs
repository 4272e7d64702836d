/*
 * A DataGridView column whose cells are StatusCell and which carries a DefaultStatus, Red unless
 * set. Clone copies that status onto the copy, and any cell template that is not a StatusCell is
 * rejected.
 */
using System;
using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.TableControl.CustomColumns
{
    public class StatusColumn : DataGridViewColumn
    {
        private StatusImage m_DefaultStatus = StatusImage.Red;

        public StatusColumn()
            : base(new StatusCell())
        { }

        public StatusImage DefaultStatus
        {
            get { return m_DefaultStatus; }
            set { m_DefaultStatus = value; }
        }

        public override object Clone()
        {
            // The as-cast relies on base.Clone returning a StatusColumn. DefaultStatus is copied
            // by hand because the base clone does not know about this field.
            StatusColumn statusColumn = base.Clone() as StatusColumn;
            statusColumn.DefaultStatus = m_DefaultStatus;
            return statusColumn;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // A null template is rejected with the same ArgumentException as a wrong cell
                // type.
                if ((value == null) || !(value is StatusCell))
                {
                    throw new ArgumentException("Invalid cell type, StatusColumns can only contain StatusCells");
                }
                base.CellTemplate = value;
            }
        }
    }
}
