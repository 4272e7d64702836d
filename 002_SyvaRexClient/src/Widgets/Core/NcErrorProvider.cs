/*
 * Extends the standard error provider with two placement presets. The internal preset pulls the
 * icon over the control's right edge with negative padding. That is 20 pixels for most controls,
 * 32 for NcComboBox, and 32 aligned top-right for NcMemoEdit. The left preset only changes the
 * alignment.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using SyvaRex.Client.Widgets.Dx;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcErrorProvider : ErrorProvider
    {
        public NcErrorProvider(System.ComponentModel.IContainer container)
            : base(container)
        {
        }

        public NcErrorProvider(ContainerControl parentControl)
            : base(parentControl)
        {
        }

        /// <summary>
        /// Negative padding moves the icon onto the control instead of beside it.
        /// </summary>
        private const int _DefaultIconPadding = -20;
        private const int _DefaultComboBoxIconPadding = -32;
        private const int _DefaultMemoEditIconPadding = -32;

        public void SetDefaultsForInternalAppearance(Control control)
        {
            int padding = _DefaultIconPadding;
            ErrorIconAlignment alignment = ErrorIconAlignment.MiddleRight;

            if (control is NcComboBox)
            {
                padding = _DefaultComboBoxIconPadding;
            }
            else if (control is NcMemoEdit)
            {
                padding = _DefaultMemoEditIconPadding;
                alignment = ErrorIconAlignment.TopRight;
            }

            SetIconPadding(control, padding);
            SetIconAlignment(control, alignment);
        }

        public void SetDefaultsForLeftAppearance(Control control)
        {
            SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
        }
    }
}
