/*
 * Specializes the base form so that an information message is treated as a localization key. The
 * text is shown with a plain MessageBox rather than the shared widget helper. Because the class
 * lists INcForm again, it re-implements MdiParent and Visible explicitly against its own Form
 * properties.
 */
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Localization;
using System.Windows.Forms;

namespace SyvaRex.Client.Controls.Core.Common.Forms
{
    public class MsForm : NcForm, IMsForm, INcForm
    {
        #region IFormEventsEnabledComponent Members
        /// <summary>
        /// Only the message is localized; the caption is shown as passed.
        /// </summary>
        public override void ShowInformationMessage(string message, string caption)
        {
            message = LocalizationManager.GetLocalizedText(message);
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        Form INcForm.MdiParent
        {
            get { return MdiParent; }
            set { MdiParent = value; }
        }

        bool INcForm.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }
    }
}
