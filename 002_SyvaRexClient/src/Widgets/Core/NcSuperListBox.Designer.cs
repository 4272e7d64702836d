using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Server.Data.Core.Entity;
using System.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcSuperListBox : UserControl
    {
        private IContainer components;
        private NcListBox _ListBox;
        private ToolTip _ToolTip;
        private LinkLabel _SelectAllLinkLabel;
        private LinkLabel _UnselectAllLinkLabel;
        private CheckBox _IncludeBlanksCheckBox;

        public NcSuperListBox()
        {
            InitializeComponent();
            SetLocalization();
        }

        private void SetLocalization()
        {
            _SelectAllLinkLabel.Text = LocalizationManager.GetLocalizedText(NcResx.SelectAll);
            _UnselectAllLinkLabel.Text = LocalizationManager.GetLocalizedText(NcResx.UnselectAll);
            _IncludeBlanksCheckBox.Text = LocalizationManager.GetLocalizedText(NcResx.IncludeBlanks);
        }
        #region External Properties
        public SelectionMode SelectionMode
        {
            set { _ListBox.SelectionMode = value; }
        }

        public int SelectedIndex
        {
            get { return _ListBox.SelectedIndex; }
            set { _ListBox.SelectedIndex = value; }
        }

        public Boolean FormattingEnabled
        {
            set { _ListBox.FormattingEnabled = value; }
        }

        public string DisplayMember
        {
            get { return _ListBox.DisplayMember; }
            set { _ListBox.DisplayMember = value; }
        }

        public ListBox.ObjectCollection Items
        {
            get { return _ListBox.Items; }
        }

        public ListBox.SelectedObjectCollection SelectedItems
        {
            get { return _ListBox.SelectedItems; }
        }

        public string ValueMember
        {
            get { return _ListBox.ValueMember; }
            set { _ListBox.ValueMember = value; }
        }

        public object DataSource
        {
            get { return _ListBox.DataSource; }
            set { _ListBox.DataSource = value; }
        }

        public void ClearSelected()
        {
            _ListBox.ClearSelected();
        }

        public void SetSelected(int index, bool value)
        {
            _ListBox.SetSelected(index, value);
        }

        public Boolean IncludeBlanks
        {
            get { return _IncludeBlanksCheckBox.Checked; }
            set { _IncludeBlanksCheckBox.Checked = value; }
        }

        public void SelectEntities(IList ids)
        {
            foreach (var id in ids)
            {
                SelectEntity(id);
            }
        }

        private void SelectEntity(object id)
        {
            foreach (IGenericBaseEntity entity in (IEnumerable)DataSource)
            {
                if (((object)entity.Id).Equals(id)) _ListBox.SelectedItem = entity;
            }
        }
        #endregion
        #region Private Methods
        private void _SelectAllLinkLabel_LinkClicked(object sender, EventArgs e)
        {
            var allItems = _ListBox.Items;
            for(var i = 0; i < allItems.Count; i++)
            {
                _ListBox.SetSelected(i, true);
            }
        }

        private void _UnselectAllLinkLabel_LinkClicked(object sender, EventArgs e)
        {
            _ListBox.ClearSelected();
        }

        public void SelectEnumerations(Type propertyType, IList values)
        {
            foreach (EnumObject entity in values)
            {
                _ListBox.SelectedItem = entity;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _ToolTip = new ToolTip(components);
            _IncludeBlanksCheckBox = new CheckBox();
            _UnselectAllLinkLabel = new LinkLabel();
            _SelectAllLinkLabel = new LinkLabel();
            _ListBox = new NcListBox(components);
            SuspendLayout();
            // 
            // _IncludeBlanksCheckBox
            // 
            _IncludeBlanksCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _IncludeBlanksCheckBox.Cursor = Cursors.Arrow;
            _IncludeBlanksCheckBox.FlatStyle = FlatStyle.Flat;
            _IncludeBlanksCheckBox.ForeColor = SystemColors.WindowText;
            _IncludeBlanksCheckBox.Location = new Point(132, 62);
            _IncludeBlanksCheckBox.Name = "_IncludeBlanksCheckBox";
            _IncludeBlanksCheckBox.Size = new Size(93, 15);
            _IncludeBlanksCheckBox.TabIndex = 7;
            _IncludeBlanksCheckBox.Text = "Include blanks";
            _IncludeBlanksCheckBox.UseVisualStyleBackColor = true;
            // 
            // _UnselectAllLinkLabel
            // 
            _UnselectAllLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _UnselectAllLinkLabel.AutoSize = true;
            _UnselectAllLinkLabel.Location = new Point(60, 62);
            _UnselectAllLinkLabel.Name = "_UnselectAllLinkLabel";
            _UnselectAllLinkLabel.Size = new Size(62, 13);
            _UnselectAllLinkLabel.TabIndex = 6;
            _UnselectAllLinkLabel.TabStop = true;
            _UnselectAllLinkLabel.Text = "Unselect all";
            _UnselectAllLinkLabel.Click += new EventHandler(_UnselectAllLinkLabel_LinkClicked);
            // 
            // _SelectAllLinkLabel
            // 
            _SelectAllLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _SelectAllLinkLabel.AutoSize = true;
            _SelectAllLinkLabel.Location = new Point(0, 62);
            _SelectAllLinkLabel.Name = "_SelectAllLinkLabel";
            _SelectAllLinkLabel.Size = new Size(50, 13);
            _SelectAllLinkLabel.TabIndex = 5;
            _SelectAllLinkLabel.TabStop = true;
            _SelectAllLinkLabel.Text = "Select all";
            _SelectAllLinkLabel.Click += new EventHandler(_SelectAllLinkLabel_LinkClicked);
            // 
            // _ListBox
            // 
            _ListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _ListBox.FormattingEnabled = true;
            _ListBox.IsRequiredField = false;
            _ListBox.Location = new Point(0, 0);
            _ListBox.Margin = new Padding(1);
            _ListBox.Name = "_ListBox";
            _ListBox.Size = new Size(224, 53);
            _ListBox.TabIndex = 0;
            // 
            // NcSuperListBox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_IncludeBlanksCheckBox);
            Controls.Add(_UnselectAllLinkLabel);
            Controls.Add(_SelectAllLinkLabel);
            Controls.Add(_ListBox);
            ForeColor = SystemColors.ControlLight;
            Name = "NcSuperListBox";
            Size = new Size(225, 81);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
