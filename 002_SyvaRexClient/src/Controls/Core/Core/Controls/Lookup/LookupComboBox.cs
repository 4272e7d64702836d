using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SyvaRex.Server.Data.Core.Entity;
using System.Reflection;
using SyvaRex.Client.Common;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Attributes.Validation;


namespace SyvaRex.Client.Controls.Core.Core.Controls.Lookup {
    /// <summary>
    /// A look-up combo box component which allow user to explore lookups for a given entity type.
    /// Based on user selection, a new identifier will be assigned to the 'SelectedEntityId' property.
    /// </summary>
    /// <para>Component is usefull for selecting an entity that have a many-to-one relationship with another entity.
    /// It it often used in forms involving Add or Edit or <c>IEntityManageableComponent</c></para>
    public partial class LookupComboBox : System.Windows.Forms.UserControl, IValidatable {
        private object _SelectedEntityId;
        private System.Type _ManyToOneDtoType;
        private System.Type _ManyToOneEntityType;
        private PropertyInfo _AssociatedProperty;
        private object _DefaultSelectedValue;

        #region CompositeEvent
        public event EventHandler AddItemEvent;
        public event EventHandler EditItemEvent;
        public event EventHandler LookUpForItemEvent;
        #endregion

        public LookupComboBox()
            : this( null ) {
        }

        /// <summary>
        /// Create a new look-up combo instance based on a given property <c>PropertyInfo</c></summary>
        /// <param name="associatedProperty">The property information about the property associated with</param>
        public LookupComboBox( PropertyInfo associatedProperty )
            : this( associatedProperty, true ) {
        }

        public LookupComboBox( PropertyInfo associatedProperty, bool manageEntityEnabled ) {
            InitializeComponent();
            this.SetLocalization();
            _AssociatedProperty = associatedProperty;
            _AddItemButton.Enabled = manageEntityEnabled;
            _EditItemButton.Enabled = manageEntityEnabled;
        }

        private void SetLocalization() {
            this._ToolTip.SetToolTip( _LookupButton, LocalizationManager.GetLocalizedText( "LookupButtonToolTip" ) );
            this._ToolTip.SetToolTip( _EditItemButton, LocalizationManager.GetLocalizedText( "EditItem" ) );
            this._ToolTip.SetToolTip( _AddItemButton, LocalizationManager.GetLocalizedText( "AddItem" ) );
        }

        public bool IsRequiredField {
            get {
                return this._LookupTextEdit.IsRequiredField;
            }
            set {
                this._LookupTextEdit.IsRequiredField = value;
            }
        }

        /// <summary>
        /// Setting an id reads the entity remotely, so ManyToOneEntityType and
        /// ManyToOnePropertyName must be set first. Tag then holds the whole entity, not the id. A
        /// null value only resets the stored id; text and Tag keep what they had.
        /// </summary>
        public object SelectedEntityId {
            set {
                _SelectedEntityId = value;
                if ( _SelectedEntityId != null ) {
                    GenericBaseEntity entity = ( GenericBaseEntity ) Remote.GetInstance().Read( _ManyToOneEntityType, _SelectedEntityId );
                    PropertyInfo property = entity.GetType().GetProperty( ManyToOnePropertyName );
                    object v = property.GetValue( entity, null );
                    _LookupTextEdit.Text = v == null ? "" : v.ToString();
                    this.Tag = entity;
                }
            }
            get {
                // The displayed text decides whether a selection exists. Emptied text clears the
                // id and Tag on read, so this getter has a side effect.
                if ( string.IsNullOrEmpty( this._LookupTextEdit.Text ) ) {
                    this.Clear();
                }
                return _SelectedEntityId;
            }
        }

        public object DefaultSelectedValue {
            set {
                // Tag is set as well, so right after a default is given IsModified returns false.
                _DefaultSelectedValue = value;
                this.Tag = value;
            }
            get {
                // Empty text clears the id, Tag and text but keeps the default itself.
                if ( string.IsNullOrEmpty( _LookupTextEdit.Text ) ) {
                    this.Clear();
                }
                return _DefaultSelectedValue;
            }
        }

        /// <summary>
        /// Reading DefaultSelectedValue may first clear Tag, so a control whose text was emptied
        /// counts as modified when a default exists. Equality depends on the entity type's Equals.
        /// </summary>
        public bool IsModified() {
            if ( this.DefaultSelectedValue != null ) {
                return !this.DefaultSelectedValue.Equals( this.Tag );
            } else {
                return this.Tag != null;
            }
        }

        public void Clear() {
            this._SelectedEntityId = null;
            this.Tag = null;
            this._LookupTextEdit.Text = "";
        }

        public PropertyInfo AssociatedProperty {
            set {
                _AssociatedProperty = value;
            }
            get {
                return _AssociatedProperty;
            }
        }

        public System.Type ManyToOneDtoType {
            set {
                _ManyToOneDtoType = value;
            }
            get {
                return _ManyToOneDtoType;
            }
        }

        public String ManyToOnePropertyName {
            get;
            set;
        }

        public System.Type ManyToOneEntityType {
            set {
                _ManyToOneEntityType = value;
            }
            get {
                return _ManyToOneEntityType;
            }
        }

        public bool EnableEditAndAdd {
            set {
                this._AddItemButton.Enabled = value;
                this._EditItemButton.Enabled = value;
            }
            get {
                return this._AddItemButton.Enabled && this._EditItemButton.Enabled;
            }
        }

        private void OnLookupClick( object sender, EventArgs e ) {
            // A LookUpForItemEvent subscriber fully replaces the built-in lookup dialog.
            if ( this.LookUpForItemEvent == null ) {
                ILookupForm lookupForm = ANcFactory.Instance().CreateLookupForm( this, _ManyToOneDtoType, _SelectedEntityId );
                // The splash screen is stopped before the modal dialog, which blocks this thread
                // until closed.
                NcSplashScreen.Stop();
                SubcribeToChildFormEvents( lookupForm );
                lookupForm.ShowDialog();
            } else {
                this.LookUpForItemEvent( sender, e );
            }
        }

        protected virtual void SubcribeToChildFormEvents( ILookupForm form ) {
            form.RaiseEntitySelected += this.OnRaiseEntitySelected;
        }

        /// <summary>
        /// Empty hook; subclasses override it to apply the entity picked in the lookup form.
        /// </summary>
        protected virtual void OnRaiseEntitySelected( object sender, EventArgs e ) {
        }

        public void SetError( string messages ) {
            this._LookupTextEdit.SetError( messages );
        }

        /// <summary>
        /// Add button click event listener
        /// </summary>
        private void _AddItemButton_Click( object sender, EventArgs e )
        {
            // Without an AddItemEvent subscriber, AssociatedProperty must be set. The
            // parameterless constructor leaves it null.
            if( this.AddItemEvent == null )
            {
                this.OpenGenericEntityComponent( _AssociatedProperty.PropertyType, null, true, sender, e );
            }
            else
            {
                AddItemEvent( sender, e );
            }
        }

        /// <summary>
        /// Edit button click event listener
        /// </summary>
        private void _EditItemButton_Click( object sender, EventArgs e )
        {
            if( this.EditItemEvent == null )
            {
                // Opens the form for the current id, which may be null when nothing is selected.
                this.OpenGenericEntityComponent( _AssociatedProperty.PropertyType, _SelectedEntityId, false, sender, e );
            }
            else
            {
                this.EditItemEvent( sender, e );
            }
        }

        /// <summary>
        /// Open form for managing entity eather in add or edit mode. This form will be considered as a generic form
        /// since has no project specific component and is build to support entity edition.
        /// </summary>
        /// <param name="entityType">The type of the entity</param>
        /// <param name="idEntity">The identifier of the entity to fetch</param>
        /// <param name="addMode">True in order to open form in ADD modem False for EDIT mode</param>
        public virtual void OpenGenericEntityComponent( System.Type entityType, object idEntity, bool addMode, object sender, EventArgs e )
        {
            // Exceptions from opening the form go through ExceptionEventHandler with the original
            // sender and args.
            ExceptionEventHandler.Run( (c, f ) =>
            {
                OnOpenGenericEditForm( entityType, idEntity, addMode );
            }, sender, e );
        }

        private void OnOpenGenericEditForm( System.Type entityType, object idEntity, bool addMode )
        {

            IEntityManageableWindowsComponent editFom = ( IEntityManageableWindowsComponent ) ANcFactory.Instance().CreateGenericEntityForm( entityType, idEntity, addMode, false );
            // Subscribing before ShowDialog lets a refresh raised while the dialog is open update
            // this control's selection.
            this.SubcribeToChildFormEvents( editFom );
            NcSplashScreen.Stop();
            editFom.ShowDialog();
        }

        private void SubcribeToChildFormEvents( IEntityManageableComponent editForm ) {
            ( ( IEntityManageableWindowsComponent ) editForm ).RaiseRefreshData += this.OnGenericEntityFormRaiseRefreshData;
        }

        private void OnGenericEntityFormRaiseRefreshData( object sender, EventArgs e ) {
            // The event args must be ContextData whose Value is an EntityContext, otherwise the
            // casts throw.
            ContextData ctx = ( ContextData ) e;
            EntityContext ectx = ( EntityContext ) ctx.Value;
            // A null entity leaves the current selection unchanged.
            if( ectx.Entity != null ) {
                this.SelectedEntityId = ectx.Entity.Id;
            }
        }

        /// <summary>
        /// Generic method for checking if the data associated with the component was changed by the user
        /// </summary>
        /// <param name="clazz">the entity Class</param>
        /// <param name="entity">the entity</param>
        /// <param name="isModified">boolean value specifing if the entity is modified, actualy is a recurssive call</param>
        /// <returns>True if data has been modified</returns>
        public bool IsDataModified( System.Type clazz, IGenericBaseEntity entity, bool isModified ) {
            // A new entity (null Id) is compared against the default value. A stored one is
            // compared against its property named like this control, so the control's Name must
            // match an entity property.
            if( entity.Id == null ) {
                // The flag only accumulates, so a true passed in is never reset.
                isModified |= IsModified();
            } else {
                string propName = this.Name;
                IGenericBaseEntity tagValue = ( IGenericBaseEntity ) this.Tag;
                PropertyInfo p = clazz.GetProperty( propName );
                object val = p.GetValue( entity, null );
                isModified |= ObjectUtils.IsDifferent( tagValue, val );
            }
            return isModified;
        }

        /// <summary>
        /// Set the value of the selected entity
        /// </summary>
        /// <param name="manyToOneEntity">the value of the entity</param>
        public void SetValueId( IGenericBaseEntity manyToOneEntity ) {
            if( manyToOneEntity == null )
            {
                this.Clear();
            }
            else
            {
                this.SelectedEntityId = manyToOneEntity.Id;
            }
        }

        /// <summary>
        /// Generic method for stracting data from this component to entity
        /// </summary>
        /// <param name="map">the map where the data will be loaded</param>
        public void ExtractData( DictionaryMap<string, object> map ) {
            // The control's Name is the map key. Tag is null once cleared, and a default that is
            // not an IGenericBaseEntity makes this cast throw.
            IGenericBaseEntity manyToOneValue = ( IGenericBaseEntity ) this.Tag;
            map.Put( this.Name, manyToOneValue );
        }

        /// <summary>
        /// Forwards to the inherited Control Validate.
        /// </summary>
        bool IValidatable.Validate() {
            return this.Validate();
        }

        string IValidatable.Name {
            get {
                return this.Name;
            }
        }
    }
}
