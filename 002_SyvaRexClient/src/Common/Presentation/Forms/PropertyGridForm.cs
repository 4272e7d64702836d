using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    /// <summary>
    /// Edits the properties of one object (the application or the user settings) in a property
    /// grid. Confirm raises RaiseSavePropertyGridSelectedObject, Cancel and closing by any other
    /// way raise RaiseCancelPropertyGridSelectedObject; the form closes after either.
    /// </summary>
    public class PropertyGridForm : NcForm, IPropertyGridForm
    {
        private PropertyGrid _PropertyGrid;
        private KryptonButton _ConfirmButton;
        private KryptonButton _CancelButton;
        private bool _Saved;

        public event EventHandler RaiseSavePropertyGridSelectedObject;
        public event EventHandler RaiseCancelPropertyGridSelectedObject;

        public PropertyGridForm(object objectInstance)
        {
            InitializeComponent();

            _PropertyGrid.SelectedObject = objectInstance;
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
        }

        private void InitializeComponent()
        {
            _PropertyGrid = new PropertyGrid();
            _ConfirmButton = new KryptonButton();
            _CancelButton = new KryptonButton();
            SuspendLayout();

            _PropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _PropertyGrid.Location = new Point(8, 8);
            _PropertyGrid.Name = "_PropertyGrid";
            _PropertyGrid.Size = new Size(416, 380);
            _PropertyGrid.TabIndex = 0;

            _ConfirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ConfirmButton.Location = new Point(238, 396);
            _ConfirmButton.Name = "_ConfirmButton";
            _ConfirmButton.Size = new Size(90, 25);
            _ConfirmButton.TabIndex = 1;
            _ConfirmButton.Values.Image = Resources.tick;
            _ConfirmButton.Click += OnConfirmButtonClick;

            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CancelButton.Location = new Point(334, 396);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(90, 25);
            _CancelButton.TabIndex = 2;
            _CancelButton.Values.Image = Resources.cross1;
            _CancelButton.Click += OnCancelButtonClick;

            ClientSize = new Size(432, 452);
            Controls.Add(_PropertyGrid);
            Controls.Add(_ConfirmButton);
            Controls.Add(_CancelButton);
            Name = "PropertyGridForm";
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += OnPropertyGridFormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            _Saved = true;
            ExceptionEventHandler.Run(RaiseSavePropertyGridSelectedObject, _PropertyGrid.SelectedObject, e);
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnPropertyGridFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_Saved)
            {
                ExceptionEventHandler.Run(RaiseCancelPropertyGridSelectedObject, _PropertyGrid.SelectedObject, e);
            }
        }
    }
}
