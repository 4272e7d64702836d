/*
 * Serves as a DevExpress ribbon form base that puts a ribbon, a status bar and a fill-docked
 * client panel around derived forms and implements the SyvaRex form interfaces on top of them. The
 * context-data hooks are empty virtuals for derived forms to override. Message boxes go through
 * the WidgetUtils singleton and splash calls through NcSplashScreen. The explicit INcForm members
 * forward to the inherited Form members.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Events;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Core.Localization;

using DevExpress.XtraBars.Ribbon;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class NcDxRibbonForm : RibbonForm, INcForm, ISplashEnabledComponent, IMessageShowableComponent, ISummaryMessageShowable
    {
    	public NcDxRibbonForm()
        {
            // InitializeComponent creates MainStatusBar, so it must run before SetStatusText,
            // which would otherwise dereference a null field.
            InitializeComponent();

            SetStatusText("");
        }

        public virtual void UpdateModel(ContextData contextData)
        {
        }

        /// <summary>
        /// Returns a new empty ContextData whatever the eventId, so a form that does not override
        /// this contributes no data.
        /// </summary>
        public virtual ContextData ExtractContextData(EventId eventId)
        {
            return new ContextData();
        }

        protected void SetStatusText(string text)
        {
            // Writes to the status bar's own Text, not to the _StatusBarLabel item that the
            // designer placed on it.
            MainStatusBar.Text = text;
        }

        protected virtual void OnCloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        public void SetFormCaption(string caption)
        {
            this.Text = caption;
        }

        public FormEventState State
        {
            get { return _State; }
            set { _State = value; }
        }

        public virtual bool IsDirty
        {
            get { return _IsDirty; }
            set { _IsDirty = value; }
        }

        public bool ShowYesNoConfirmMessage(string message)
        {
            return WidgetUtils.GetInstance().ShowYesNoConfirmMessage(message);
        }

        public virtual void ShowInformationMessage(string message, string caption)
        {
            WidgetUtils.GetInstance().ShowInformationMessage(message, caption);
        }

        public virtual void ShowErrorMessage(string message, string caption)
        {
            WidgetUtils.GetInstance().ShowErrorMessage(message, caption);
        }

        public virtual void StartSplash()
        {
            NcSplashScreen.Start();
        }

        public virtual void StartSplash(string waitingText)
        {
            NcSplashScreen.Start(waitingText);
        }

        public virtual void StopSplash()
        {
            NcSplashScreen.Stop();
        }

        public void ShowYesNoMessageBox(object sender, AnswerArg e)
        {
            var key = e.QuestionKey;
            var question = e.Question;
            // A non-empty QuestionKey wins over Question: the key is translated and the plain
            // Question text is ignored.
            if (!string.IsNullOrEmpty(key))
            {
                question = Translate(e.QuestionKey);
            }
            var result = DevExpress.XtraEditors.XtraMessageBox.Show(question, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            var answer = result.Equals(DialogResult.Yes);
            // The answer goes back through the event argument, true only when the user clicks Yes,
            // so the code that raised the event reads e.Answer after the handler returns.
            e.Answer = answer;
        }


        public virtual void ShowSummaryMessage(string summaryMessage)
        {
        }

        public void ShowForm(Form control)
        {
            // The parent is assigned before Show so the form opens as an MDI child of the given
            // form.
            MdiParent = control;
            Show();
        }

        /// <summary>
        /// Explicit INcForm members let callers that hold only the interface reach the standard
        /// Form methods and properties.
        /// </summary>
        DialogResult INcForm.ShowDialog()
        {
            return ShowDialog();
        }

        void INcForm.Show()
        {
            Show();
        }

        void INcForm.Close()
        {
            Close();
        }

        void INcForm.Activate()
        {
            Activate();
        }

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

        #region Class Members

        protected static string Translate(string key)
        {
            return LocalizationManager.GetLocalizedText(key);
        }

        #endregion Class Members

        #region Membership Members

        /// <summary>
        /// These fields back State and IsDirty; being protected, derived forms can write them
        /// directly and so bypass a virtual IsDirty setter.
        /// </summary>
        protected FormEventState _State;
        protected bool _IsDirty;

        #endregion Membership Members


    }
}
