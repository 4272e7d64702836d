using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Core.Forms;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// Builds the forms, dialogs, grids and message boxes of one UI suite; ANcFactory hands every
    /// Create call on to the factory of the configured suite.
    /// </summary>
    public interface IControlsFactory
    {
        ILoginForm CreateLoginForm(Image headerImage);

        IMainForm CreateMainForm();

        ISetPasswordForm CreateSetPasswordForm(object idSystemUser);

        IEntityManageableComponent CreateGenericEntityForm(Type entityType, object idEntity, bool addMode, bool copyMode,
                                                           DictionaryMap<string, object> additionalBuildData);

        /// <summary>
        /// The edit form of a child record: a null selectedId adds a record to the parent's
        /// collection.
        /// </summary>
        IEntityManageableComponent CreateGenericEntityForm(Type ownerEntity, object selectedId, string collectionName,
                                                           IGenericBaseEntity parent);

        IEntityManageableComponent CreateAddFilterForm(Type entityType, object idEntity, bool addMode, bool copyMode,
                                                       DictionaryMap<string, object> searchContext);

        ITextEditForm CreateMemoForm(string text);

        ITextEditForm CreateRichTextEditForm(string rtfText);

        ISystemUserForm CreateSystemUserForm(object idEntity);

        ISystemObjectForm CreateSystemObjectForm(object idEntity);

        ISystemRoleForm CreateSystemRoleForm(object idEntity);

        ISelectionForm CreateSelectionForm(SelectionInputContextData selectionInputContextData);

        ISearchDialog CreateSearchDialog();

        IPropertyGridForm CreatePropertyGridForm(object objectInstance);

        ILookupForm CreateLookupForm(Component parentControl, Type manyToOneDtoType, object id);

        ILookupForm CreateLookupForm(Control parentControl);

        ITableComponent CreateTable();

        IComboBox CreateComboBox();

        Control CreateLabel();

        void CreateMessageBox(string message);

        void CreateSuperMessageBox(string message, Exception ex);

        void CreateInfoMessageBox(string message);
    }
}
