/*
 * Provides a modeless find dialog that collects a search string, whole-word and case options, and
 * a search scope of either from the cursor or global, but leaves the search itself to whoever
 * subscribes to RaiseFind. The constructor builds the controls, preselects the from-cursor scope
 * and then applies localized captions. Clicking Find raises RaiseFind, and subscribers read the
 * options back through the ISearchDialog getters. Exceptions from subscribers are shown in message
 * boxes instead of propagating. Cancel only hides the form, so its entries survive for the next
 * Show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Core.Core.Forms
{
	public class SimpleFindDialogForm : KryptonForm, ISearchDialog
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		private SyvaRex.Client.Widgets.Core.NcLabel _SearchLabel;

		private SyvaRex.Client.Widgets.Core.NcTextEdit _SearchTextEdit;

		private SyvaRex.Client.Widgets.Core.NcCheckBox _MatchWholeWordCheckBox;

		private SyvaRex.Client.Widgets.Core.NcCheckBox _MatchCaseCheckBox;

		private SyvaRex.Client.Widgets.Core.NcRadioButton _SearchFromCursorRadioButton;

		private SyvaRex.Client.Widgets.Core.NcRadioButton _SearchGloballyRadioButton;

		protected KryptonButton _FindButton;

		protected KryptonButton _CancelButton;

		#endregion Fields

		#region Public Constructors

		public SimpleFindDialogForm()
		{
			this.InitializeComponent();

			// The designer leaves both scope radio buttons unchecked, so this gives the dialog a
			// defined starting scope.
			this._SearchFromCursorRadioButton.Checked = true;

			// This must run after InitializeComponent, because the designer assigns fixed English
			// captions that would otherwise replace the localized ones.
			this.InitText();
		}

		#endregion Public Constructors

		#region Public Events

		public event EventHandler RaiseFind;

		#endregion Public Events

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Protected Methods

		#region Private Methods

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._SearchLabel = new SyvaRex.Client.Widgets.Core.NcLabel();
			this._SearchTextEdit = new SyvaRex.Client.Widgets.Core.NcTextEdit(this.components);
			this._MatchWholeWordCheckBox = new SyvaRex.Client.Widgets.Core.NcCheckBox(this.components);
			this._MatchCaseCheckBox = new SyvaRex.Client.Widgets.Core.NcCheckBox(this.components);
			this._SearchFromCursorRadioButton = new SyvaRex.Client.Widgets.Core.NcRadioButton();
			this._SearchGloballyRadioButton = new SyvaRex.Client.Widgets.Core.NcRadioButton();
			this._FindButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this._CancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.SuspendLayout();
			// 
			// _SearchLabel
			// 
			this._SearchLabel.Location = new System.Drawing.Point(13, 13);
			this._SearchLabel.Name = "_SearchLabel";
			this._SearchLabel.Size = new System.Drawing.Size(46, 19);
			this._SearchLabel.TabIndex = 0;
			this._SearchLabel.Values.Text = "Search:";
			// 
			// _SearchTextEdit
			// 
			this._SearchTextEdit.FieldName = null;
			this._SearchTextEdit.IsRequiredField = false;
			this._SearchTextEdit.Location = new System.Drawing.Point(63, 13);
			this._SearchTextEdit.Name = "_SearchTextEdit";
			this._SearchTextEdit.Size = new System.Drawing.Size(369, 22);
			this._SearchTextEdit.TabIndex = 1;
			this._SearchTextEdit.Value = "";
			this._SearchTextEdit.ValueType = null;
			// 
			// _MatchWholeWordCheckBox
			// 
			this._MatchWholeWordCheckBox.AutoSize = false;
			this._MatchWholeWordCheckBox.CheckedDefault = false;
			this._MatchWholeWordCheckBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._MatchWholeWordCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
			this._MatchWholeWordCheckBox.Location = new System.Drawing.Point(63, 51);
			this._MatchWholeWordCheckBox.Name = "_MatchWholeWordCheckBox";
			this._MatchWholeWordCheckBox.Size = new System.Drawing.Size(141, 19);
			this._MatchWholeWordCheckBox.TabIndex = 2;
			this._MatchWholeWordCheckBox.Text = "Match whole word only";
			this._MatchWholeWordCheckBox.Values.Text = "Match whole word only";
			// 
			// _MatchCaseCheckBox
			// 
			this._MatchCaseCheckBox.AutoSize = false;
			this._MatchCaseCheckBox.CheckedDefault = false;
			this._MatchCaseCheckBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._MatchCaseCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
			this._MatchCaseCheckBox.Location = new System.Drawing.Point(63, 75);
			this._MatchCaseCheckBox.Name = "_MatchCaseCheckBox";
			this._MatchCaseCheckBox.Size = new System.Drawing.Size(79, 19);
			this._MatchCaseCheckBox.TabIndex = 3;
			this._MatchCaseCheckBox.Text = "Match case";
			this._MatchCaseCheckBox.Values.Text = "Match case";
			// 
			// _SearchFromCursorRadioButton
			// 
			this._SearchFromCursorRadioButton.AutoSize = false;
			this._SearchFromCursorRadioButton.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._SearchFromCursorRadioButton.Location = new System.Drawing.Point(289, 52);
			this._SearchFromCursorRadioButton.Name = "_SearchFromCursorRadioButton";
			this._SearchFromCursorRadioButton.Size = new System.Drawing.Size(117, 19);
			this._SearchFromCursorRadioButton.TabIndex = 8;
			this._SearchFromCursorRadioButton.Values.Text = "Search from cursor";
			// 
			// _SearchGloballyRadioButton
			// 
			this._SearchGloballyRadioButton.AutoSize = false;
			this._SearchGloballyRadioButton.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._SearchGloballyRadioButton.Location = new System.Drawing.Point(289, 75);
			this._SearchGloballyRadioButton.Name = "_SearchGloballyRadioButton";
			this._SearchGloballyRadioButton.Size = new System.Drawing.Size(98, 19);
			this._SearchGloballyRadioButton.TabIndex = 9;
			this._SearchGloballyRadioButton.Values.Text = "Search globally";
			// 
			// _FindButton
			// 
			this._FindButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._FindButton.Location = new System.Drawing.Point(244, 119);
			this._FindButton.Name = "_FindButton";
			this._FindButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Silver;
			this._FindButton.Size = new System.Drawing.Size(90, 25);
			this._FindButton.TabIndex = 107;
			this._FindButton.Values.Image = global::SyvaRex.Client.Properties.Resources.File_Search_16;
			this._FindButton.Values.Text = "Find";
			this._FindButton.Click += new System.EventHandler(this._FindButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(340, 119);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Silver;
			this._CancelButton.Size = new System.Drawing.Size(90, 25);
			this._CancelButton.TabIndex = 106;
			this._CancelButton.Values.Image = global::SyvaRex.Client.Properties.Resources.cross1;
			this._CancelButton.Values.Text = "Cancel";
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// SimpleFindDialogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(443, 156);
			this.Controls.Add(this._FindButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._SearchGloballyRadioButton);
			this.Controls.Add(this._SearchFromCursorRadioButton);
			this.Controls.Add(this._MatchCaseCheckBox);
			this.Controls.Add(this._MatchWholeWordCheckBox);
			this.Controls.Add(this._SearchTextEdit);
			this.Controls.Add(this._SearchLabel);
			this.Name = "SimpleFindDialogForm";
			this.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Blue;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find record";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected void InitText()
		{
			this.Text = LocalizationManager.GetLocalizedText("SimpleFindDialogForm");
			this._SearchLabel.Text = LocalizationManager.GetLocalizedText("Search");
			this._MatchWholeWordCheckBox.Text = LocalizationManager.GetLocalizedText("MatchWholeWord");
			this._MatchCaseCheckBox.Text = LocalizationManager.GetLocalizedText("MatchCase");
			this._FindButton.Text = LocalizationManager.GetLocalizedText("Find");
			this._CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
			this._SearchFromCursorRadioButton.Text = LocalizationManager.GetLocalizedText("SearchFromCursor");
			this._SearchGloballyRadioButton.Text = LocalizationManager.GetLocalizedText("SearchGlobally");
		}

		private void _FindButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.RaiseFind != null)
				{
					// The sender passed on is the Find button, not the form, so handlers need
					// their own reference to the dialog to read the options.
					this.RaiseFind(sender, e);
				}
			}
			catch (ClientApplicationException exc)
			{
				// Client exceptions show only their message, while any other exception is passed
				// whole to the detailed box; either way the dialog stays open.
				ANcFactory.Instance().CreateInfoMessageBox(exc.Message);
			}
			catch (Exception exc)
			{
				ANcFactory.Instance().CreateSuperMessageBox(exc.Message, exc);
			}
		}

		private void _CancelButton_Click(object sender, EventArgs e)
		{
			// Hiding rather than closing keeps this instance and the user's entries available for
			// a later Show.
			this.Hide();
		}

		#endregion Private Methods

		#region ISearchDialog Members

		/// <summary>
		/// These explicit implementations forward to the base form, so callers holding only
		/// ISearchDialog can manage the window.
		/// </summary>
		bool ISearchDialog.Visible
		{
			get { return base.Visible; }
		}

		void ISearchDialog.Close()
		{
			base.Close();
		}

		void ISearchDialog.Show()
		{
			base.Show();
		}

		void ISearchDialog.BringToFront()
		{
			base.BringToFront();
		}

		void ISearchDialog.Activate()
		{
			base.Activate();
		}

		void ISearchDialog.Hide()
		{
			base.Hide();
		}

		public bool IsCaseSensitive()
		{
			return this._MatchCaseCheckBox.Checked;
		}

		public bool IsMatchWholeWord()
		{
			return this._MatchWholeWordCheckBox.Checked;
		}

		public String GetText()
		{
			return this._SearchTextEdit.Text;
		}

		public bool IsSearchFromCursor()
		{
			return this._SearchFromCursorRadioButton.Checked;
		}

		#endregion ISearchDialog Members
	}
}
