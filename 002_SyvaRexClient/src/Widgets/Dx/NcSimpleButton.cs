using DevExpress.XtraEditors;

namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// The client's push button in the DevExpress suite; the counterpart of NcButton in the
    /// Krypton suite.
    /// </summary>
    public class NcSimpleButton : SimpleButton
    {
        public NcSimpleButton()
        {
        }
    }
}
