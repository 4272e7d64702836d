using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Widgets.Dx
{
    partial class NcExtendedComboBox
    {
        private IContainer components;
        private ToolTip _ToolTip;
        private NcLookUpEdit _NcComboBox;
        private SimpleButton _AddItemButton;
        private SimpleButton _EditItemButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _ToolTip = new ToolTip(components);
            _NcComboBox = new NcLookUpEdit(components);
            _AddItemButton = new SimpleButton();
            _EditItemButton = new SimpleButton();
            ((ISupportInitialize)(_NcComboBox.Properties)).BeginInit();
            SuspendLayout();
            // 
            // _NcComboBox
            // 
            _NcComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _NcComboBox.Cursor = Cursors.Arrow;
            _NcComboBox.DataSource = null;
            _NcComboBox.DefaultSelectedValue = null;
            _NcComboBox.DisplayMember = "";
            _NcComboBox.IsRequiredField = false;
            _NcComboBox.Location = new Point(0, 0);
            _NcComboBox.Margin = new Padding(0);
            _NcComboBox.Name = "_NcComboBox";
            _NcComboBox.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            _NcComboBox.Properties.NullText = "";
            _NcComboBox.SelectedIndex = -1;
            _NcComboBox.SelectedItem = null;
            _NcComboBox.SelectedValue = null;
            _NcComboBox.Size = new Size(121, 20);
            _NcComboBox.TabIndex = 0;
            _NcComboBox.ValueMember = "";
            // 
            // _AddItemButton
            // 
            _AddItemButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _AddItemButton.Image = Resources.grey_add_16;
            _AddItemButton.ImageLocation = ImageLocation.MiddleCenter;
            _AddItemButton.Location = new Point(122, 0);
            _AddItemButton.Name = "_AddItemButton";
            _AddItemButton.Size = new Size(21, 21);
            _AddItemButton.TabIndex = 5;
            _AddItemButton.Click += _AddItemButton_Click;
            // 
            // _EditItemButton
            // 
            _EditItemButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _EditItemButton.Image = Resources.grey_edit_16;
            _EditItemButton.ImageLocation = ImageLocation.MiddleCenter;
            _EditItemButton.Location = new Point(143, 0);
            _EditItemButton.Name = "_EditItemButton";
            _EditItemButton.Size = new Size(21, 21);
            _EditItemButton.TabIndex = 6;
            _EditItemButton.Click += _EditItemButton_Click;
            // 
            // NcExtendedComboBox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_EditItemButton);
            Controls.Add(_AddItemButton);
            Controls.Add(_NcComboBox);
            Name = "NcExtendedComboBox";
            Size = new Size(164, 21);
            ((ISupportInitialize)(_NcComboBox.Properties)).EndInit();
            ResumeLayout(false);
        }
    }
}
