namespace SyvaRex.Client.Controls.Core.Security.Forms
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using SyvaRex.Client.Common;
    using SyvaRex.Client.Common.Core.Forms;
    using SyvaRex.Client.Common.Presentation.Context;
    using SyvaRex.Client.Common.Presentation.Exceptions;
    using SyvaRex.Client.Common.Security.Forms;
    using SyvaRex.Client.Controls.Core.Common.Forms;
    using SyvaRex.Client.Presenters.Security.Presenters;
    using SyvaRex.Client.Properties;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Server.Common.Attributes.Validation;
    using SyvaRex.Server.Common.Core.Localization;
    using SyvaRex.Server.Data.Core.DTO;
    using SyvaRex.Server.Data.Security.DTO;
    using SyvaRex.Server.Data.Security.Entity;

    /// <summary>
    /// Edits a system role: its name, the users in it and, on one tab each for entities,
    /// executable objects, actions and web actions, the operations it allows on every system
    /// object (tick boxes in the grids).
    /// </summary>
    public class RoleForm : MsForm, ISystemRoleForm
    {
        private NcLabel _NameLabel;
        private NcTextEdit _NameTextEdit;
        private KryptonGroupBox _UsersGroupBox;
        private DataGridView _UsersGridView;
        private KryptonButton _AddUserButton;
        private KryptonButton _RemoveUserButton;
        private TabControl _PermissionsTabControl;
        private DataGridView _GenericBaseEntityPermissionsGridView;
        private DataGridView _ExecutableObjectPermissionsGridView;
        private DataGridView _ActionPermissionsGridView;
        private DataGridView _WebActionPermissionsGridView;
        private KryptonButton _ConfirmButton;
        private KryptonButton _CancelButton;

        private ArrayList _SystemUsersInRole = new ArrayList();

        private readonly SystemRolePresenter _SystemRolePresenter;

        public event EventHandler RaiseSave;
        public event EventHandler RaiseFormClosing;
        public event EventHandler RaiseAddUser;
        public event EventHandler RaiseRefreshData;

        public RoleForm(object idSystemRole)
        {
            InitializeComponent();

            _SystemRolePresenter = new SystemRolePresenter(this, idSystemRole);
            _SystemRolePresenter.Initialize();

            _NameLabel.Text = LocalizationManager.GetLocalizedText("Name");
            _AddUserButton.Text = LocalizationManager.GetLocalizedText("AddItem");
            _RemoveUserButton.Text = "Remove";
            _ConfirmButton.Text = LocalizationManager.GetLocalizedText("Confirm");
            _CancelButton.Text = LocalizationManager.GetLocalizedText("Cancel");
        }

        private static DataGridView CreatePermissionsGridView(string name)
        {
            DataGridView gridView = new DataGridView();
            gridView.AllowUserToAddRows = false;
            gridView.AllowUserToDeleteRows = false;
            gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            gridView.BackgroundColor = SystemColors.Window;
            gridView.Dock = DockStyle.Fill;
            gridView.Name = name;
            gridView.RowHeadersVisible = false;
            gridView.DataBindingComplete += OnPermissionsDataBindingComplete;
            return gridView;
        }

        /// <summary>
        /// Only the tick boxes can be changed; the id of the system object is not shown and its
        /// name comes first.
        /// </summary>
        private static void OnPermissionsDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridView gridView = (DataGridView)sender;
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                column.ReadOnly = !(column is DataGridViewCheckBoxColumn);
                if (column.DataPropertyName == "IdSystemObject")
                {
                    column.Visible = false;
                }
            }
            DataGridViewColumn nameColumn = gridView.Columns[BasePermissionsDTO.SystemObjectNameProperty];
            if (nameColumn != null)
            {
                nameColumn.DisplayIndex = 0;
            }
        }

        private static TabPage CreateTabPage(string text, Control content)
        {
            TabPage tabPage = new TabPage(text);
            tabPage.Controls.Add(content);
            tabPage.UseVisualStyleBackColor = true;
            return tabPage;
        }

        private void InitializeComponent()
        {
            _NameLabel = new NcLabel();
            _NameTextEdit = new NcTextEdit();
            _UsersGroupBox = new KryptonGroupBox();
            _UsersGridView = new DataGridView();
            _AddUserButton = new KryptonButton();
            _RemoveUserButton = new KryptonButton();
            _PermissionsTabControl = new TabControl();
            _GenericBaseEntityPermissionsGridView = CreatePermissionsGridView("_GenericBaseEntityPermissionsGridView");
            _ExecutableObjectPermissionsGridView = CreatePermissionsGridView("_ExecutableObjectPermissionsGridView");
            _ActionPermissionsGridView = CreatePermissionsGridView("_ActionPermissionsGridView");
            _WebActionPermissionsGridView = CreatePermissionsGridView("_WebActionPermissionsGridView");
            _ConfirmButton = new KryptonButton();
            _CancelButton = new KryptonButton();
            SuspendLayout();

            _NameLabel.Location = new Point(12, 15);
            _NameLabel.Name = "_NameLabel";
            _NameLabel.Size = new Size(100, 20);
            _NameLabel.TabIndex = 0;

            _NameTextEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _NameTextEdit.IsRequiredField = true;
            _NameTextEdit.Location = new Point(118, 12);
            _NameTextEdit.Name = "_NameTextEdit";
            _NameTextEdit.Size = new Size(400, 20);
            _NameTextEdit.TabIndex = 1;

            _UsersGridView.AllowUserToAddRows = false;
            _UsersGridView.AllowUserToDeleteRows = false;
            _UsersGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _UsersGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _UsersGridView.BackgroundColor = SystemColors.Window;
            _UsersGridView.Location = new Point(4, 4);
            _UsersGridView.MultiSelect = false;
            _UsersGridView.Name = "_UsersGridView";
            _UsersGridView.ReadOnly = true;
            _UsersGridView.RowHeadersVisible = false;
            _UsersGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _UsersGridView.Size = new Size(480, 112);
            _UsersGridView.TabIndex = 0;

            _AddUserButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _AddUserButton.Location = new Point(490, 4);
            _AddUserButton.Name = "_AddUserButton";
            _AddUserButton.Size = new Size(90, 25);
            _AddUserButton.TabIndex = 1;
            _AddUserButton.Values.Image = Resources.grey_add_16;
            _AddUserButton.Click += OnAddUserButtonClick;

            _RemoveUserButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _RemoveUserButton.Location = new Point(490, 35);
            _RemoveUserButton.Name = "_RemoveUserButton";
            _RemoveUserButton.Size = new Size(90, 25);
            _RemoveUserButton.TabIndex = 2;
            _RemoveUserButton.Values.Image = Resources.cross1;
            _RemoveUserButton.Click += OnRemoveUserButtonClick;

            _UsersGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _UsersGroupBox.Location = new Point(12, 42);
            _UsersGroupBox.Name = "_UsersGroupBox";
            _UsersGroupBox.Size = new Size(594, 145);
            _UsersGroupBox.TabIndex = 2;
            _UsersGroupBox.Text = "Users";
            _UsersGroupBox.Panel.Controls.Add(_UsersGridView);
            _UsersGroupBox.Panel.Controls.Add(_AddUserButton);
            _UsersGroupBox.Panel.Controls.Add(_RemoveUserButton);

            _PermissionsTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _PermissionsTabControl.Location = new Point(12, 195);
            _PermissionsTabControl.Name = "_PermissionsTabControl";
            _PermissionsTabControl.Size = new Size(594, 260);
            _PermissionsTabControl.TabIndex = 3;
            _PermissionsTabControl.TabPages.Add(CreateTabPage("Entities", _GenericBaseEntityPermissionsGridView));
            _PermissionsTabControl.TabPages.Add(CreateTabPage("Executable objects", _ExecutableObjectPermissionsGridView));
            _PermissionsTabControl.TabPages.Add(CreateTabPage("Actions", _ActionPermissionsGridView));
            _PermissionsTabControl.TabPages.Add(CreateTabPage("Web actions", _WebActionPermissionsGridView));

            _ConfirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ConfirmButton.Location = new Point(420, 463);
            _ConfirmButton.Name = "_ConfirmButton";
            _ConfirmButton.Size = new Size(90, 25);
            _ConfirmButton.TabIndex = 4;
            _ConfirmButton.Values.Image = Resources.tick;
            _ConfirmButton.Click += OnConfirmButtonClick;

            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CancelButton.Location = new Point(516, 463);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(90, 25);
            _CancelButton.TabIndex = 5;
            _CancelButton.Values.Image = Resources.cross1;
            _CancelButton.Click += OnCancelButtonClick;

            ClientSize = new Size(618, 520);
            Controls.Add(_NameLabel);
            Controls.Add(_NameTextEdit);
            Controls.Add(_UsersGroupBox);
            Controls.Add(_PermissionsTabControl);
            Controls.Add(_ConfirmButton);
            Controls.Add(_CancelButton);
            Name = "RoleForm";
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += OnRoleFormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        #region ISystemRoleForm

        public void UpdateView(SystemRolesEntity systemRolesEntity, IList systemUsersInRolesList,
                               IList genericBaseEntityPermissionDTOList, IList executableObjectPermissionsDTOList,
                               IList actionPermissionsDTOList, IList webActionPermissionsDTOList)
        {
            Text = systemRolesEntity.Name;
            _NameTextEdit.Text = systemRolesEntity.Name;
            _SystemUsersInRole = new ArrayList(systemUsersInRolesList);
            BindSystemUsers();
            _GenericBaseEntityPermissionsGridView.DataSource = genericBaseEntityPermissionDTOList;
            _ExecutableObjectPermissionsGridView.DataSource = executableObjectPermissionsDTOList;
            _ActionPermissionsGridView.DataSource = actionPermissionsDTOList;
            _WebActionPermissionsGridView.DataSource = webActionPermissionsDTOList;
        }

        public void AppendSystemUsers(IList systemUsersInRolesList)
        {
            _SystemUsersInRole.AddRange(systemUsersInRolesList);
            BindSystemUsers();
        }

        private void BindSystemUsers()
        {
            _UsersGridView.DataSource = null;
            _UsersGridView.DataSource = _SystemUsersInRole;
        }

        public Boolean ValidateInput()
        {
            return ValidatorUtils.ValidateInput(Controls);
        }

        public SystemRolesContextData ExtractSystemRolesContextData()
        {
            EndEdit();
            IList systemUserIds = new ArrayList();
            foreach (GenericBaseDTO systemUser in _SystemUsersInRole)
            {
                systemUserIds.Add(systemUser.Id);
            }
            return new SystemRolesContextData(_NameTextEdit.Text, systemUserIds,
                                              (IList)_GenericBaseEntityPermissionsGridView.DataSource,
                                              (IList)_ExecutableObjectPermissionsGridView.DataSource,
                                              (IList)_ActionPermissionsGridView.DataSource,
                                              (IList)_WebActionPermissionsGridView.DataSource);
        }

        /// <summary>
        /// Commits the tick box being edited, so it reaches the data transfer objects.
        /// </summary>
        private void EndEdit()
        {
            foreach (DataGridView gridView in new[] { _GenericBaseEntityPermissionsGridView, _ExecutableObjectPermissionsGridView,
                                                      _ActionPermissionsGridView, _WebActionPermissionsGridView })
            {
                gridView.EndEdit();
            }
        }

        public IList GetSystemUsersInRolesList()
        {
            return _SystemUsersInRole;
        }

        public void OpenSelectionForm(SelectionInputContextData selectionInputContextData)
        {
            ISelectionForm selectionForm = ANcFactory.Instance().CreateSelectionForm(selectionInputContextData);
            selectionForm.RaiseUpdateParentOfSelectionForm += AppendSystemUsers;
            selectionForm.ShowDialog();
        }

        /// <summary>
        /// The id of the user selected in the users list, or null.
        /// </summary>
        public Object GetSelectedSystemUserId()
        {
            if (_UsersGridView.CurrentRow == null)
            {
                return null;
            }
            GenericBaseDTO systemUser = _UsersGridView.CurrentRow.DataBoundItem as GenericBaseDTO;
            return systemUser == null ? null : systemUser.Id;
        }

        public void RefreshData()
        {
            if (RaiseRefreshData != null)
            {
                RaiseRefreshData(this, EventArgs.Empty);
            }
        }

        #endregion

        #region View commands

        private void OnAddUserButtonClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseAddUser, sender, e);
        }

        private void OnRemoveUserButtonClick(object sender, EventArgs e)
        {
            object id = GetSelectedSystemUserId();
            if (id == null)
            {
                return;
            }
            foreach (GenericBaseDTO systemUser in _SystemUsersInRole)
            {
                if (id.Equals(systemUser.Id))
                {
                    _SystemUsersInRole.Remove(systemUser);
                    break;
                }
            }
            BindSystemUsers();
        }

        private void OnConfirmButtonClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSave, sender, e);
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnRoleFormClosing(object sender, FormClosingEventArgs e)
        {
            ExceptionEventHandler.Run(RaiseFormClosing, sender, e);
        }

        #endregion
    }
}
