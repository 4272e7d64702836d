/*
 * Maps each interface of the client's controls factory to one concrete form, dialog or control,
 * mostly DevExpress-based or from the Controls.Core namespaces, so callers work only with the
 * interface types. The factory keeps no state of its own, and every call returns a new instance or
 * shows a dialog at once. Both generic-entity-form overloads read
 * NcApplication.UseRibbonAndVerticalGrid on each call to choose between a ribbon form and a plain
 * form, so changing that flag affects only forms created afterwards. Most create methods are
 * virtual, so a subclass can swap in other forms, but the label, rich-text, Control-based lookup
 * and message-box methods are not.
 */
using System;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Core.Forms;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Client.Common;
using System.Windows.Forms;


namespace SyvaRex.Client.Controls.Dx.Core
{
    public class DxControlFactory : global::SyvaRex.Client.Common.Core.Controls.IControlsFactory
    {
        public virtual ILoginForm CreateLoginForm(System.Drawing.Image headerImage)
        {
            // The header image goes unchanged to the LoginForm from the Controls.Core security
            // namespace, not a Dx-specific form.
            return new SyvaRex.Client.Controls.Core.Security.Authorization.LoginForm(headerImage);            
        }

        public virtual IMainForm CreateMainForm()
        {
            return new MainForm();
        }

        /// <summary>
        /// Creates set password form
        /// </summary>
        /// <param name="idSystemUser">Id system user</param>
        public virtual ISetPasswordForm CreateSetPasswordForm(object idSystemUser)
        {
            // The form that comes back as ISetPasswordForm is ResetPasswordForm, and the user id
            // goes to it as given.
            return new SyvaRex.Client.Controls.Core.Security.Forms.ResetPasswordForm(idSystemUser);
        }

        /// <summary>
        /// Creates generic entity form
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="idEntity">Entity id</param>
        /// <param name="addMode">Add mode</param>
        /// <param name="copyMode">Copy mode</param>
        public virtual IEntityManageableComponent CreateGenericEntityForm(Type entityType, object idEntity, bool addMode, bool copyMode, DictionaryMap<string, object> additionalBuildData)
        {
            // Only the form class depends on the flag: both branches pass the same five arguments
            // in the same order.
            if (NcApplication.UseRibbonAndVerticalGrid)
            {
                return new Core.Forms.GenericEntityRibbonForm(entityType, idEntity, addMode, copyMode, additionalBuildData);
            }
            else
            {
                return new Core.Forms.GenericEntityForm(entityType, idEntity, addMode, copyMode, additionalBuildData);
            }
        }

        /// <summary>
        /// Creates add filter form
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="idEntity">Entity id</param>
        /// <param name="addMode">Add mode</param>
        /// <param name="copyMode">Copy mode</param>
        /// <param name="searchContext">Search context</param>
        public virtual IEntityManageableComponent CreateAddFilterForm(Type entityType, object idEntity, bool addMode, bool copyMode, DictionaryMap<string, object> searchContext)
        {
            // searchContext goes to AddFilterForm in the same place that additionalBuildData takes
            // in CreateGenericEntityForm.
            return new SyvaRex.Client.Controls.Core.Core.Forms.AddFilterForm(entityType, idEntity, addMode, copyMode, searchContext);            
        }

        /// <summary>
        /// Creates memo form
        /// </summary>
        /// <param name="text">Edit text</param>
        public virtual ITextEditForm CreateMemoForm(string text)
        {
            return new TextEditForm(text);
        }

        /// <summary>
        /// Creates system user form
        /// </summary>
        /// <param name="idEntity">Selected id</param>
        public virtual ISystemUserForm CreateSystemUserForm(object idEntity)
        {
            return new SyvaRex.Client.Controls.Core.Security.Forms.SysUserForm(idEntity);
        }

        /// <summary>
        /// Creates system object form
        /// </summary>
        /// <param name="idEntity">Selected id</param>
        public virtual ISystemObjectForm CreateSystemObjectForm(object idEntity)
        {
            return new SyvaRex.Client.Controls.Core.Security.Forms.SysObjectForm(idEntity);
        }

        /// <summary>
        /// Creates system role form
        /// </summary>
        /// <param name="idEntity">Selected id</param>
        public virtual ISystemRoleForm CreateSystemRoleForm(object idEntity)
        {
            return new SyvaRex.Client.Controls.Core.Security.Forms.RoleForm(idEntity);
        }

        /// <summary>
        /// Creates selection form
        /// </summary>
        /// <param name="selectionInputContextData">Input context data</param>
        public virtual ISelectionForm CreateSelectionForm(SelectionInputContextData selectionInputContextData)
        {
            // This selection form comes from the Dx forms namespace, while the search dialog and
            // the security forms come from Controls.Core.
            return new SyvaRex.Client.Controls.Dx.Core.Forms.SelectionForm(selectionInputContextData);
        }
        

        /// <summary>
        /// Creates search dialog
        /// </summary>
        public virtual ISearchDialog CreateSearchDialog()
        {
            // Each call returns a new SimpleFindDialogForm and takes no arguments, so the search
            // setup is left to the caller.
            return new SyvaRex.Client.Controls.Core.Core.Forms.SimpleFindDialogForm();            
        }

        /// <summary>
        /// Creates property grid form
        /// </summary>
        public virtual IPropertyGridForm CreatePropertyGridForm(object objectInstance)
        {
            return new PropertyGridForm(objectInstance);
        }

        /// <summary>
        /// Creates lookup form
        /// </summary>
        /// <param name="parentControl">Parent control</param>
        /// <param name="manyToOneDtoType">Many to one type</param>
        public virtual ILookupForm CreateLookupForm(System.ComponentModel.Component parentControl, Type manyToOneDtoType, object id)
        {
            // This overload passes the parent component, the many-to-one DTO type and the id to
            // DxLookupForm; the later overload passes only a Control.
            return new SyvaRex.Client.Controls.Dx.Core.Forms.DxLookupForm(parentControl, manyToOneDtoType, id);
        }

        /// <summary>
        /// Creates Table control
        /// </summary>
        public virtual ITableComponent CreateTable()
        {
            // NcXtraGrid is the concrete ITableComponent that every caller gets here.
            return new SyvaRex.Client.Controls.Dx.Core.Controls.NcXtraGrid();            
        }

        public virtual IEntityManageableComponent CreateGenericEntityForm(Type ownerEntity, object selectedId, string collectionName, IGenericBaseEntity parent)
        {
            // Add mode comes from the id: a null selectedId opens the form in add mode, and any
            // other value opens it for edit. Copy mode is always false and the last argument is
            // always null. For example, selectedId = 42 gives addMode false, and selectedId = null
            // gives addMode true.
            if (NcApplication.UseRibbonAndVerticalGrid)
            {
                return new Core.Forms.GenericEntityRibbonForm(ownerEntity, selectedId, selectedId == null, false, collectionName, parent, null);
            }
            else
            {
                return new Core.Forms.GenericEntityForm(ownerEntity, selectedId, selectedId == null, false, collectionName, parent, null);
            }
        }

        /// <summary>
        /// Creates combox
        /// </summary>
        public virtual IComboBox CreateComboBox()
        {
            return new NcComboBox();
        }

        public System.Windows.Forms.Control CreateLabel()
        {
            // The DevExpress LabelControl is returned typed only as Control, so a caller needs a
            // cast to reach any label-specific member.
            return new DevExpress.XtraEditors.LabelControl();
        }

        /// <summary>
        /// Creates RTF text edit form
        /// </summary>
        public global::SyvaRex.Client.Common.Presentation.Forms.ITextEditForm CreateRichTextEditForm(string rtfText)
        {
            // The RTF text is set through the RichText property right after construction; it is
            // not passed to the constructor.
            return new SyvaRex.Client.Widgets.Dx.DxTextEditForm() { RichText = rtfText };            
        }

        /// <summary>
        /// Creates lookup form
        /// </summary>
        /// <param name="parentControl">Parent control</param>
        public global::SyvaRex.Client.Common.Presentation.Forms.ILookupForm CreateLookupForm(System.Windows.Forms.Control parentControl)
        {
            // This overload leaves the DTO type and the id unset on DxLookupForm; only the parent
            // control is given.
            return new SyvaRex.Client.Controls.Dx.Core.Forms.DxLookupForm(parentControl);
        }

        public void CreateMessageBox(string message)
        {
            // Nothing is returned to the caller: the DevExpress message box is shown at once, and
            // control comes back only after the box is closed.
            DevExpress.XtraEditors.XtraMessageBox.Show(message);           
        }

        public void CreateSuperMessageBox(string message, Exception ex)
        {
            // Both the message and the exception go to DxSuperMessageBox.ShowMessage, which is
            // left to decide how the exception is shown.
            Core.Forms.DxSuperMessageBox.ShowMessage(message, ex);
        }

        public void CreateInfoMessageBox(string message)
        {
           // The splash screen is stopped before the info box is built and shown.
           global::SyvaRex.Client.Common.Presentation.Forms.NcSplashScreen.Stop();
            Core.Forms.DxInfoMessageBox messageBox = new Core.Forms.DxInfoMessageBox(message);
            // ShowDialog is modal, so this method does not return until the user closes the info
            // box.
            messageBox.ShowDialog();
        }
    }
}
