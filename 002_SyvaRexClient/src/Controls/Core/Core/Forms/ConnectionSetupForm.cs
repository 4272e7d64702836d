/*
 * Shows a dialog that collects the application server name, the remoting channel type and port,
 * and a logging flag, and writes them to the client configuration file. The constructor builds the
 * controls, replaces the designer texts with localized ones, marks the three inputs required and
 * fills in the defaults localhost, http and 8100. On Confirm, development mode stops the flow, the
 * panel's inputs are validated, and the user is asked whether to save. After a save, SaveSettings
 * writes the values and the form closes or the application restarts, depending on _ShownAtStartUp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Config;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Core.Core.Forms
{
    public class ConnectionSetupForm : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        /// <summary>
        /// Set once by the constructor. When true, a confirmed save closes the form and restarts
        /// the application without asking; when false, the user is asked first.
        /// </summary>
        private readonly bool _ShownAtStartUp;

        private IContainer components;
        private PictureBox pictureBox1;
        private Label label1;
        private Panel panel1;
        private Label _ConnectionSetupLabel;
        private Label _ServerNameLabel;
        private NcTextEdit _ApplicationServerNameTextEdit;
        private Label _RemotingSettinsLabel;
        protected NcGradientLabel ncGradientLabel3;
        private Label _AppServerSettingsLabel;
        protected NcGradientLabel ncGradientLabel2;
        private NcTextEdit _ChannelPortTextEdit;
        private Label _ChannelPortLabel;
        private NcComboBox _ChannelTypeComboBox;
        private Label _ChannelTypeLabel;
        private NcCheckBox _LoggingCheckBox;
        protected NcGradientLabel ncGradientLabel4;
        private Label _ConnectionSetupIntroLabel;
        private ToolTip toolTip1;
        protected NcGradientLabel ncGradientLabel1;
        protected NcGradientLabel ncGradientLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonHeader kryptonHeader1;
        protected ComponentFactory.Krypton.Toolkit.KryptonButton _ConfirmButton;
        protected ComponentFactory.Krypton.Toolkit.KryptonButton _CancelButton;

        /// <summary>
        /// InitializeComponent must run first because it creates every control touched below. The
        /// designer sets IsRequiredField to false and ValueType to null on the text edits, so the
        /// lines that follow override those settings.
        /// </summary>
        public ConnectionSetupForm(bool shownAtStartUp)
        {
            _ShownAtStartUp = shownAtStartUp;
            InitializeComponent();
            SetLocalization();

            _ApplicationServerNameTextEdit.ValueType = typeof(string);
            _ChannelPortTextEdit.ValueType = typeof(string);

            _ApplicationServerNameTextEdit.IsRequiredField = true;
            _ChannelTypeComboBox.IsRequiredField = true;
            _ChannelPortTextEdit.IsRequiredField = true;

            _ChannelPortTextEdit.Text = 8100.ToString();
            _ChannelTypeComboBox.SelectedItem = "http";
            _ApplicationServerNameTextEdit.Text = "localhost";
        }

        /// <summary>
        /// Loads localization
        /// </summary>
        private void SetLocalization()
        {
            // Overwrites the English texts and tooltips that InitializeComponent assigned, so this
            // must run after it.
            Text = LocalizationManager.GetLocalizedText("TitleConnectionSetup");
            _ConnectionSetupLabel.Text = LocalizationManager.GetLocalizedText("TitleConnectionSetup");
            _AppServerSettingsLabel.Text = LocalizationManager.GetLocalizedText("AppServerSettingsLabel");
            _RemotingSettinsLabel.Text = LocalizationManager.GetLocalizedText("RemotingSettinsLabel");
            _ServerNameLabel.Text = LocalizationManager.GetLocalizedText("ServerNameAndIP");
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
            _ChannelTypeLabel.Text = LocalizationManager.GetLocalizedText("ChannelTypeLabel");
            _ChannelPortLabel.Text = LocalizationManager.GetLocalizedText("ChannelPortLabel");
            _LoggingCheckBox.Text = LocalizationManager.GetLocalizedText("LoggingCheckBox");
            _ConnectionSetupIntroLabel.Text = LocalizationManager.GetLocalizedText("ConnectionSetupIntroLabel");

            toolTip1.SetToolTip(_ApplicationServerNameTextEdit, LocalizationManager.GetLocalizedText("ApplicationServerNameTooltip"));
            toolTip1.SetToolTip(_ChannelTypeComboBox, LocalizationManager.GetLocalizedText("ChannelTypeTooltip"));
            toolTip1.SetToolTip(_ChannelPortTextEdit, LocalizationManager.GetLocalizedText("ChannelPortTooltip"));
            toolTip1.SetToolTip(_LoggingCheckBox, LocalizationManager.GetLocalizedText("LoggingTooltip"));
        }


        /// <summary>
        /// Only the controls placed in panel1 are enumerated, so the inputs are checked but the
        /// buttons, header and intro label are not.
        /// </summary>
        public bool ValidateDataInput()
        {
            return ValidatorUtils.ValidateInput(panel1.Controls.GetEnumerator());
        }

        private void OnConfirmClick(object sender, EventArgs e)
        {

            #region Development mode branch

            // In development mode the message is shown and the method returns before validation,
            // so nothing is saved.
            if (NcApplication.IsDevelopementMode)
            {
                MessageBox.Show("An application is in development mode. " + Environment.NewLine 
                  + "Please change the DEV directive in Program class and recompile the application " + Environment.NewLine
                  + "or change the settings in App.config file.");
                return;
            }

            #endregion


            #region Validate the form

            bool success = ValidateDataInput();

            if (!success)
                return;

            #endregion

            // Yes saves, No closes without saving, and Cancel matches no branch, which leaves the
            // form open with its inputs intact.
            var dialogResult = MessageBox.Show(LocalizationManager.GetLocalizedText("DataModifiedMessage"), 
                LocalizationManager.GetLocalizedText("TitleDataModified"), MessageBoxButtons.YesNoCancel);


            #region YES branch

            if (dialogResult == DialogResult.Yes)
            {
                // save the data
                try
                {
                    SaveSettings();
                }
                #region Catch and handle
                catch (Exception ex)
                {
                    // The error is only displayed. Execution continues to the close or restart
                    // below even though the settings may not have been written.
                    ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);
                }
                #endregion

                if (_ShownAtStartUp)
                {
                    // Close runs before Restart, and any exception from either is swallowed.
                    try
                    {
                        Close();
                        NcApplication.Restart();
                    }
                    catch (Exception){}
                }
                else
                {
                    // When opened later rather than at startup, Yes restarts the application to
                    // apply the settings and No only closes the form.
                    var dialog = MessageBox.Show(LocalizationManager.GetLocalizedText("WantToExitMessage"),
                        LocalizationManager.GetLocalizedText("TitleQuestion"), MessageBoxButtons.YesNo);
                    if (dialog == DialogResult.Yes)
                    {
                        try
                        {
                            Close();
                            NcApplication.Restart();
                        }
                        catch (Exception){}
                    }
                    else if (dialog == DialogResult.No)
                    {
                        Close();
                        return;
                    }
                }
            }

            #endregion

            #region NO branch

            else if (dialogResult == DialogResult.No)
            {
                //then exit  
                Close();
            }

            #endregion
        }



        private void SaveSettings()
        {
            // Each Write call targets the file at NcApplication.ConfigPathAndFileName. The logging
            // flag is written first, regardless of the port value.
            var settings = new ClientConfigSettings(NcApplication.ConfigPathAndFileName);

            settings.WriteLog4net(_LoggingCheckBox.Checked);

            // TryParse overwrites the 8100 initial value, setting it to 0 on failure. For example,
            // "localhost" with "8100" becomes "localhost:8100"; if the port text does not parse,
            // the server name is not written at all.
            var port = 8100;
            var success = Int32.TryParse(_ChannelPortTextEdit.Text, out port);

            if (success)
            {
                string formatedServerName = _ApplicationServerNameTextEdit.Text + ":" + port;
                settings.WriteClientRemotingServerNameOrIP(formatedServerName);
            }

            // The as cast yields null when no item is selected. The channel type is written even
            // when the port failed to parse.
            settings.WriteWinServiceRemotingChannelRef(_ChannelTypeComboBox.SelectedItem as string);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // The button's DialogResult is also set to Cancel in InitializeComponent. This handler
            // closes the form explicitly.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and the Nc input controls constructed with it, so
            // disposing it releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The channel type list holds http, tcp and ipc, and only the controls
        /// added to panel1 take part in ValidateDataInput. Confirm is wired to OnConfirmClick and
        /// Cancel to OnCancelClick here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            pictureBox1 = new PictureBox();
            label1 = new Label();
            panel1 = new Panel();
            _LoggingCheckBox = new NcCheckBox(components);
            ncGradientLabel4 = new NcGradientLabel();
            _ChannelTypeComboBox = new NcComboBox(components);
            _ChannelTypeLabel = new Label();
            _ChannelPortTextEdit = new NcTextEdit(components);
            _ChannelPortLabel = new Label();
            _RemotingSettinsLabel = new Label();
            ncGradientLabel3 = new NcGradientLabel();
            _AppServerSettingsLabel = new Label();
            ncGradientLabel2 = new NcGradientLabel();
            _ApplicationServerNameTextEdit = new NcTextEdit(components);
            _ServerNameLabel = new Label();
            _ConnectionSetupLabel = new Label();
            _ConnectionSetupIntroLabel = new Label();
            toolTip1 = new ToolTip(components);
            ncGradientLabel1 = new NcGradientLabel();
            ncGradientLabel5 = new NcGradientLabel();
            kryptonHeader1 = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            _ConfirmButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _CancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((ISupportInitialize)(pictureBox1)).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)(_ChannelTypeComboBox)).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            pictureBox1.BackColor = Color.White;
            pictureBox1.Image = SyvaRex.Client.Properties.Resources.db_conn_wizard;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(135, 293);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label1.BorderStyle = BorderStyle.FixedSingle;
            label1.Location = new Point(0, 294);
            label1.Name = "label1";
            label1.Size = new Size(755, 1);
            label1.TabIndex = 4;
            label1.Text = " ";
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BackColor = Color.White;
            panel1.Controls.Add(_LoggingCheckBox);
            panel1.Controls.Add(ncGradientLabel4);
            panel1.Controls.Add(_ChannelTypeComboBox);
            panel1.Controls.Add(_ChannelTypeLabel);
            panel1.Controls.Add(_ChannelPortTextEdit);
            panel1.Controls.Add(_ChannelPortLabel);
            panel1.Controls.Add(_RemotingSettinsLabel);
            panel1.Controls.Add(ncGradientLabel3);
            panel1.Controls.Add(_AppServerSettingsLabel);
            panel1.Controls.Add(ncGradientLabel2);
            panel1.Controls.Add(_ApplicationServerNameTextEdit);
            panel1.Controls.Add(_ServerNameLabel);
            panel1.Location = new Point(136, 65);
            panel1.Name = "panel1";
            panel1.Size = new Size(619, 228);
            panel1.TabIndex = 0;
            // 
            // _LoggingCheckBox
            // 
            _LoggingCheckBox.CheckedDefault = false;
            _LoggingCheckBox.Cursor = Cursors.Arrow;
            _LoggingCheckBox.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            _LoggingCheckBox.Location = new Point(28, 128);
            _LoggingCheckBox.Name = "_LoggingCheckBox";
            _LoggingCheckBox.Size = new Size(69, 19);
            _LoggingCheckBox.TabIndex = 16;
            _LoggingCheckBox.Text = "Logging?";
            toolTip1.SetToolTip(_LoggingCheckBox, "Enable Logging Service for purposes of application debugging and auditing. Note that enabling it may impact client application performance.");
            _LoggingCheckBox.Values.Text = "Logging?";
            // 
            // ncGradientLabel4
            // 
            ncGradientLabel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ncGradientLabel4.BackColor = Color.Black;
            ncGradientLabel4.BackColorBegin = Color.Silver;
            ncGradientLabel4.BackColorEnd = Color.White;
            ncGradientLabel4.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            ncGradientLabel4.Location = new Point(6, 107);
            ncGradientLabel4.Name = "ncGradientLabel4";
            ncGradientLabel4.Size = new Size(602, 1);
            ncGradientLabel4.TabIndex = 15;
            ncGradientLabel4.Text = "           ";
            // 
            // _ChannelTypeComboBox
            // 
            _ChannelTypeComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _ChannelTypeComboBox.Cursor = Cursors.Arrow;
            _ChannelTypeComboBox.DefaultSelectedValue = null;
            _ChannelTypeComboBox.DropDownWidth = 98;
            _ChannelTypeComboBox.FormattingEnabled = true;
            _ChannelTypeComboBox.IsRequiredField = true;
            _ChannelTypeComboBox.Items.AddRange(new object[] { "http", "tcp", "ipc" });
            _ChannelTypeComboBox.Location = new Point(440, 44);
            _ChannelTypeComboBox.Name = "_ChannelTypeComboBox";
            _ChannelTypeComboBox.Size = new Size(98, 22);
            _ChannelTypeComboBox.TabIndex = 10;
            toolTip1.SetToolTip(_ChannelTypeComboBox, "Select one of the available channel types. ");
            // 
            // _ChannelTypeLabel
            // 
            _ChannelTypeLabel.AutoSize = true;
            _ChannelTypeLabel.Location = new Point(343, 47);
            _ChannelTypeLabel.Name = "_ChannelTypeLabel";
            _ChannelTypeLabel.Size = new Size(76, 13);
            _ChannelTypeLabel.TabIndex = 9;
            _ChannelTypeLabel.Text = "Channel type:*";
            // 
            // _ChannelPortTextEdit
            // 
            _ChannelPortTextEdit.FieldName = null;
            _ChannelPortTextEdit.IsRequiredField = false;
            _ChannelPortTextEdit.Location = new Point(440, 67);
            _ChannelPortTextEdit.Name = "_ChannelPortTextEdit";
            _ChannelPortTextEdit.Size = new Size(97, 22);
            _ChannelPortTextEdit.TabIndex = 12;
            toolTip1.SetToolTip(_ChannelPortTextEdit, "Enter the number of the remoting channel port.");
            _ChannelPortTextEdit.Value = "";
            _ChannelPortTextEdit.ValueType = null;
            // 
            // _ChannelPortLabel
            // 
            _ChannelPortLabel.AutoSize = true;
            _ChannelPortLabel.Location = new Point(343, 70);
            _ChannelPortLabel.Name = "_ChannelPortLabel";
            _ChannelPortLabel.Size = new Size(74, 13);
            _ChannelPortLabel.TabIndex = 11;
            _ChannelPortLabel.Text = "Channel port:*";
            // 
            // _RemotingSettinsLabel
            // 
            _RemotingSettinsLabel.AutoSize = true;
            _RemotingSettinsLabel.Font = new Font("Tahoma", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            _RemotingSettinsLabel.ForeColor = Color.Gray;
            _RemotingSettinsLabel.Location = new Point(324, 9);
            _RemotingSettinsLabel.Name = "_RemotingSettinsLabel";
            _RemotingSettinsLabel.Size = new Size(169, 21);
            _RemotingSettinsLabel.TabIndex = 7;
            _RemotingSettinsLabel.Text = "Remoting Settings";
            // 
            // ncGradientLabel3
            // 
            ncGradientLabel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ncGradientLabel3.BackColor = Color.Black;
            ncGradientLabel3.BackColorBegin = Color.Silver;
            ncGradientLabel3.BackColorEnd = Color.White;
            ncGradientLabel3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            ncGradientLabel3.Location = new Point(325, 30);
            ncGradientLabel3.Name = "ncGradientLabel3";
            ncGradientLabel3.Size = new Size(287, 1);
            ncGradientLabel3.TabIndex = 8;
            ncGradientLabel3.Text = "           ";
            // 
            // _AppServerSettingsLabel
            // 
            _AppServerSettingsLabel.AutoSize = true;
            _AppServerSettingsLabel.Font = new Font("Tahoma", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            _AppServerSettingsLabel.ForeColor = Color.Gray;
            _AppServerSettingsLabel.Location = new Point(5, 9);
            _AppServerSettingsLabel.Name = "_AppServerSettingsLabel";
            _AppServerSettingsLabel.Size = new Size(243, 21);
            _AppServerSettingsLabel.TabIndex = 3;
            _AppServerSettingsLabel.Text = "Application Server Settings";
            // 
            // ncGradientLabel2
            // 
            ncGradientLabel2.BackColor = Color.Black;
            ncGradientLabel2.BackColorBegin = Color.Silver;
            ncGradientLabel2.BackColorEnd = Color.White;
            ncGradientLabel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            ncGradientLabel2.Location = new Point(6, 30);
            ncGradientLabel2.Name = "ncGradientLabel2";
            ncGradientLabel2.Size = new Size(310, 1);
            ncGradientLabel2.TabIndex = 4;
            ncGradientLabel2.Text = "           ";
            // 
            // _ApplicationServerNameTextEdit
            // 
            _ApplicationServerNameTextEdit.FieldName = null;
            _ApplicationServerNameTextEdit.IsRequiredField = false;
            _ApplicationServerNameTextEdit.Location = new Point(122, 44);
            _ApplicationServerNameTextEdit.Name = "_ApplicationServerNameTextEdit";
            _ApplicationServerNameTextEdit.Size = new Size(153, 22);
            _ApplicationServerNameTextEdit.TabIndex = 6;
            toolTip1.SetToolTip(_ApplicationServerNameTextEdit, "Enter the name of the server or its IP number.");
            _ApplicationServerNameTextEdit.Value = "";
            _ApplicationServerNameTextEdit.ValueType = null;
            // 
            // _ServerNameLabel
            // 
            _ServerNameLabel.AutoSize = true;
            _ServerNameLabel.Location = new Point(25, 47);
            _ServerNameLabel.Name = "_ServerNameLabel";
            _ServerNameLabel.Size = new Size(89, 13);
            _ServerNameLabel.TabIndex = 5;
            _ServerNameLabel.Text = "Server name/IP:*";
            // 
            // _ConnectionSetupLabel
            // 
            _ConnectionSetupLabel.AutoSize = true;
            _ConnectionSetupLabel.Font = new Font("Tahoma", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            _ConnectionSetupLabel.Location = new Point(141, 2);
            _ConnectionSetupLabel.Name = "_ConnectionSetupLabel";
            _ConnectionSetupLabel.Size = new Size(188, 24);
            _ConnectionSetupLabel.TabIndex = 0;
            _ConnectionSetupLabel.Text = "Connection Setup";
            // 
            // _ConnectionSetupIntroLabel
            // 
            _ConnectionSetupIntroLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _ConnectionSetupIntroLabel.Location = new Point(161, 30);
            _ConnectionSetupIntroLabel.Name = "_ConnectionSetupIntroLabel";
            _ConnectionSetupIntroLabel.Size = new Size(587, 28);
            _ConnectionSetupIntroLabel.TabIndex = 1;
            _ConnectionSetupIntroLabel.Text = "Set up parameters to connect to the application server. This values ought to be set during the first application run or when application server parameters are changed.";
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 15000;
            toolTip1.InitialDelay = 100;
            toolTip1.ReshowDelay = 100;
            toolTip1.ToolTipIcon = ToolTipIcon.Info;
            // 
            // ncGradientLabel1
            // 
            ncGradientLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ncGradientLabel1.BackColor = Color.DarkGray;
            ncGradientLabel1.BackColorBegin = Color.Empty;
            ncGradientLabel1.BackColorEnd = Color.Empty;
            ncGradientLabel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            ncGradientLabel1.Location = new Point(135, 62);
            ncGradientLabel1.Name = "ncGradientLabel1";
            ncGradientLabel1.Size = new Size(620, 1);
            ncGradientLabel1.TabIndex = 17;
            ncGradientLabel1.Text = "           ";
            // 
            // ncGradientLabel5
            // 
            ncGradientLabel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ncGradientLabel5.BackColor = Color.White;
            ncGradientLabel5.BackColorBegin = Color.Empty;
            ncGradientLabel5.BackColorEnd = Color.Empty;
            ncGradientLabel5.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            ncGradientLabel5.Location = new Point(135, 63);
            ncGradientLabel5.Name = "ncGradientLabel5";
            ncGradientLabel5.Size = new Size(620, 1);
            ncGradientLabel5.TabIndex = 18;
            ncGradientLabel5.Text = "           ";
            // 
            // kryptonHeader1
            // 
            kryptonHeader1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            kryptonHeader1.AutoSize = false;
            kryptonHeader1.Location = new Point(0, 296);
            kryptonHeader1.Margin = new Padding(3, 0, 3, 0);
            kryptonHeader1.Name = "kryptonHeader1";
            kryptonHeader1.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            kryptonHeader1.Size = new Size(755, 34);
            kryptonHeader1.TabIndex = 19;
            kryptonHeader1.Values.Description = "";
            kryptonHeader1.Values.Heading = "";
            kryptonHeader1.Values.Image = null;
            // 
            // _ConfirmButton
            // 
            _ConfirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ConfirmButton.Location = new Point(557, 300);
            _ConfirmButton.Name = "_ConfirmButton";
            _ConfirmButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            _ConfirmButton.Size = new Size(90, 25);
            _ConfirmButton.TabIndex = 107;
            _ConfirmButton.Values.Image = SyvaRex.Client.Properties.Resources.tick;
            _ConfirmButton.Values.Text = "Confirm";
            _ConfirmButton.Click += new EventHandler(OnConfirmClick);
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(653, 300);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2007Black;
            _CancelButton.Size = new Size(90, 25);
            _CancelButton.TabIndex = 106;
            _CancelButton.Values.Image = SyvaRex.Client.Properties.Resources.cross1;
            _CancelButton.Values.Text = "Cancel";
            _CancelButton.Click += new EventHandler(OnCancelClick);
            // 
            // ConnectionSetupForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(755, 331);
            Controls.Add(_ConfirmButton);
            Controls.Add(_CancelButton);
            Controls.Add(kryptonHeader1);
            Controls.Add(ncGradientLabel5);
            Controls.Add(panel1);
            Controls.Add(ncGradientLabel1);
            Controls.Add(label1);
            Controls.Add(_ConnectionSetupIntroLabel);
            Controls.Add(pictureBox1);
            Controls.Add(_ConnectionSetupLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "ConnectionSetupForm";
            PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Silver;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Connection Setup";
            ((ISupportInitialize)(pictureBox1)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)(_ChannelTypeComboBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
