/*
 * Holds a string naming a type together with an AFormPrinting.ControlPrinting delegate as a
 * settable pair.
 */
using DevExpress.XtraPrinting;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Presentation.Printing
{
    public class DelegateForControls
    {
        public string StringType { get; set; }
        public AFormPrinting.ControlPrinting PrintFunction { get; set; }
    }
}
