/*
 * Provides a base Krypton form that other forms in the client build on. It adds a status strip
 * with a label and a background worker, and it holds a form state and a dirty flag. Message boxes
 * go through the WidgetUtils singleton, and the splash screen goes through the static
 * NcSplashScreen. The context-data hooks do nothing here, so subclasses override them to move data
 * between the form and a ContextData. The explicit INcForm members forward to the matching Form
 * members, so callers that hold only the interface can still drive the window.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Events;
using SyvaRex.Client.Common.Utils.Forms;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public class NcForm : ComponentFactory.Krypton.Toolkit.KryptonForm,
                          INcForm, ISplashEnabledComponent, IMessageShowableComponent, ISummaryMessageShowable
    {
        /// <summary>
        /// Backs the State property and is exposed to subclasses, which may set it directly without
        /// going through the property.
        /// </summary>
        protected FormEventState _State;
        /// <summary>
        /// Backs IsDirty; since the property is virtual, a subclass can compute dirtiness some
        /// other way and ignore this field.
        /// </summary>
        protected bool _IsDirty;
        /// <summary>
        /// Designer container released in Dispose; the null check there covers the case where it
        /// was never assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected StatusStrip _StatusStrip;
        protected System.ComponentModel.BackgroundWorker _BackgroundWorker;
        protected ToolStripStatusLabel _StatusLabel;

        public NcForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing here; a subclass overrides it to push values from the context into its
        /// controls.
        /// </summary>
        public virtual void UpdateModel(ContextData contextData) { }

        /// <summary>
        /// Returns an empty ContextData whatever eventId is passed, unless a subclass overrides it.
        /// </summary>
        public virtual ContextData ExtractContextData(EventId eventId) { return new ContextData(); }

        protected virtual void OnCloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        public void SetFormCaption(string caption)
        {
            Text = caption;
        }

        #region INcForm Members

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

        #endregion

        #region IMessageEventsEnabledComponent Members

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

        #endregion

        #region ISplashEnabledComponent Members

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

        #endregion

        #region EventHandler Members

        /// <summary>
        /// When QuestionKey is non-empty, the localized text for that key replaces e.Question;
        /// otherwise e.Question is shown unchanged. Answer becomes true only when the user clicks
        /// Yes, and closing the box any other way gives false.
        /// </summary>
        public void ShowYesNoMessageBox(object sender, AnswerArg e)
        {
            String Message = e.QuestionKey;
            String Question = e.Question;

            if (!string.IsNullOrEmpty(Message))
            {
                Question = LocalizationManager.GetLocalizedText(e.QuestionKey);
            }
            if (
                    MessageBox.Show(Question, @"Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(
                      DialogResult.Yes))
            {
                e.Answer = true;
            } else
            {
                e.Answer = false;
            }
        }

        #endregion

        #region ISummaryMessageEnabledInterface Members

        /// <summary>
        /// Has no effect unless a subclass overrides it to show the summary.
        /// </summary>
        public virtual void ShowSummaryMessage(string summaryMessage)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not during
            // finalization, and then always lets the base form clean up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The strip sits at y 251 with height 22, so it ends at 273, the client height, which
        /// fills the bottom edge of the default 292 by 273 form.
        /// </summary>
        private void InitializeComponent()
        {
            _StatusStrip = new StatusStrip();
            _StatusLabel = new ToolStripStatusLabel();
            _BackgroundWorker = new System.ComponentModel.BackgroundWorker();
            _StatusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // _StatusStrip
            // 
            _StatusStrip.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            _StatusStrip.Items.AddRange(new ToolStripItem[] { _StatusLabel });
            _StatusStrip.Location = new System.Drawing.Point(0, 251);
            _StatusStrip.Name = "_StatusStrip";
            _StatusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            _StatusStrip.Size = new System.Drawing.Size(292, 22);
            _StatusStrip.TabIndex = 0;
            _StatusStrip.Text = "Status";
            // 
            // _StatusLabel
            // 
            _StatusLabel.Name = "_StatusLabel";
            _StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // NcForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.WhiteSmoke;
            ClientSize = new System.Drawing.Size(292, 273);
            Controls.Add(_StatusStrip);
            Name = "NcForm";
            Text = @"Message";
            _StatusStrip.ResumeLayout(false);
            _StatusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #region INcForm Members

        #region ISplashEnabledInterface Members

        /// <summary>
        /// Explicit members let INcForm callers reach the inherited Form methods and properties,
        /// each of which forwards one-to-one.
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

        #endregion

        #endregion
    }
}
