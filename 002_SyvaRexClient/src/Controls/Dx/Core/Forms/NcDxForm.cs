/*
 * A DevExpress base form that gives subclasses a bottom status bar and passes message boxes,
 * splash screens and yes/no prompts to shared helpers. The constructor builds the bar manager, the
 * status bar and its single static item, then clears the status text, so SetStatusText can be used
 * from construction on. UpdateModel, ExtractContextData and ShowSummaryMessage are empty hooks
 * that subclasses override to move ContextData into and out of the form. The explicit INcForm
 * members forward to the matching Form members.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Events;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
	public class NcDxForm : XtraForm, INcForm, ISplashEnabledComponent, IMessageShowableComponent, ISummaryMessageShowable
	{
		protected FormEventState _State;
		protected bool _IsDirty;

		private IContainer components;
		private BarManager barManager1;
		protected Bar _BottomStatusBar = null;
		private BarDockControl _BarDockControlTop;
		private BarDockControl _BarDockControlBottom;
		private BarDockControl _BarDockControlLeft;
		private BarDockControl _BarDockControlRight;
		protected BarStaticItem _StatusBarStaticItem;
		protected RepositoryItemProgressBar repositoryItemProgressBar1;

		public NcDxForm()
		{
			InitializeComponent();
			// Replaces the designer caption "Status" with empty text, so a new form opens with a
			// blank status bar.
			SetStatusText("");
		}

		public virtual void UpdateModel(ContextData contextData)
		{
			
		}

		public virtual ContextData ExtractContextData(EventId eventId)
		{
			// The base version ignores eventId and always returns a new, empty ContextData.
			ContextData contextData = new ContextData();

			return contextData;
		}

		protected void SetStatusText(string text)
		{
			// InitializeComponent must have run first, or _StatusBarStaticItem is still null.
			_StatusBarStaticItem.Caption = text;
		}

		protected virtual void OnCloseButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		public void SetFormCaption(string caption)
		{
			this.Text = caption;
		}

		#region Implementation of INcForm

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
			WidgetUtils.GetInstance().ShowInformationMessage(message,caption);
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
			string questionKey = e.QuestionKey;
			string question = e.Question;
			// A non-empty QuestionKey takes priority: its localized text replaces Question, and an
			// empty key leaves the raw Question in place.
			if (!string.IsNullOrEmpty(questionKey))
			{
				question = LocalizationManager.GetLocalizedText(e.QuestionKey);
			}
			bool answer=XtraMessageBox.Show(question, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes);
			// The result goes back through the event argument and is true only when the user
			// clicks Yes.
			e.Answer = answer;
		}

		public virtual void ShowSummaryMessage(string summaryMessage)
		{

		}
		public void ShowForm(Form control)
		{
			// MdiParent is set before Show, so the form opens as an MDI child of control.
			this.MdiParent = control;
			Show();
		}

		#endregion

	    protected override void Dispose(bool disposing)
		{
			// The BarManager was created inside this container, so disposing components disposes
			// the bars as well.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.barManager1 = new BarManager(this.components);
			this._BottomStatusBar = new DevExpress.XtraBars.Bar();
			this._StatusBarStaticItem = new DevExpress.XtraBars.BarStaticItem();
			this._BarDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this._BarDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this._BarDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this._BarDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._BottomStatusBar});
			this.barManager1.DockControls.Add(this._BarDockControlTop);
			this.barManager1.DockControls.Add(this._BarDockControlBottom);
			this.barManager1.DockControls.Add(this._BarDockControlLeft);
			this.barManager1.DockControls.Add(this._BarDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._StatusBarStaticItem});
			this.barManager1.MaxItemId = 2;
			this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1});
			this.barManager1.StatusBar = this._BottomStatusBar;
			// 
			// _BottomStatusBar
			// 
			this._BottomStatusBar.BarName = "Status bar";
			this._BottomStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this._BottomStatusBar.DockCol = 0;
			this._BottomStatusBar.DockRow = 0;
			this._BottomStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this._BottomStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._StatusBarStaticItem)});
			this._BottomStatusBar.OptionsBar.AllowQuickCustomization = false;
			this._BottomStatusBar.OptionsBar.DrawDragBorder = false;
			this._BottomStatusBar.OptionsBar.UseWholeRow = true;
			this._BottomStatusBar.Text = "Status bar";
			// 
			// _StatusBarStaticItem
			// 
			this._StatusBarStaticItem.Appearance.Options.UseTextOptions = true;
			this._StatusBarStaticItem.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this._StatusBarStaticItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._StatusBarStaticItem.Caption = "Status";
			this._StatusBarStaticItem.Id = 0;
			this._StatusBarStaticItem.Name = "_StatusBarStaticItem";
			this._StatusBarStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// _BarDockControlTop
			// 
			this._BarDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._BarDockControlTop.Location = new System.Drawing.Point(0, 0);
			this._BarDockControlTop.Size = new System.Drawing.Size(331, 0);
			// 
			// _BarDockControlBottom
			// 
			this._BarDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._BarDockControlBottom.Location = new System.Drawing.Point(0, 272);
			this._BarDockControlBottom.Size = new System.Drawing.Size(331, 24);
			// 
			// _BarDockControlLeft
			// 
			this._BarDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._BarDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this._BarDockControlLeft.Size = new System.Drawing.Size(0, 272);
			// 
			// _BarDockControlRight
			// 
			this._BarDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._BarDockControlRight.Location = new System.Drawing.Point(331, 0);
			this._BarDockControlRight.Size = new System.Drawing.Size(0, 272);
			// 
			// repositoryItemProgressBar1
			// 
			this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			// 
			// NcDxForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(331, 296);
			this.Controls.Add(this._BarDockControlLeft);
			this.Controls.Add(this._BarDockControlRight);
			this.Controls.Add(this._BarDockControlBottom);
			this.Controls.Add(this._BarDockControlTop);
			this.Name = "NcDxForm";
			this.Text = "NcDxForm";
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
			this.ResumeLayout(false);
		}


		/// <summary>
		/// These explicit interface members only forward to the inherited Form members of the same
		/// name.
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
	}
}
