using System;
using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.TableControl.CustomColumns
{
  /// <summary>
  /// Grid cell whose editing control is a TextEditEditingControl; values are held as plain objects.
  /// </summary>
  public class TextEditCell : DataGridViewTextBoxCell
  {
    public override void InitializeEditingControl(int rowIndex,
        object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
    {
      base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
      // The cast yields null if the grid hosts another editor type, so EditType must keep
      // returning TextEditEditingControl.
      TextEditEditingControl ctl = DataGridView.EditingControl as TextEditEditingControl;
      ctl.Value = Value;
    }

    public override Type EditType
    {
      get { return typeof(TextEditEditingControl); }
    }

    public override Type ValueType
    {
      get { return typeof(object); }
    }

    public override object DefaultNewRowValue
    {
      get { return "Enter value"; }
    }
  }
} // end class TextEditCell
