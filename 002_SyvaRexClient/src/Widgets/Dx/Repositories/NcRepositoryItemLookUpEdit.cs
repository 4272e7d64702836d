using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraVerticalGrid.Rows;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    /// <summary>
    /// Repository item for the lookup editor registered under NcComboBoxLookUpEditName; it carries
    /// the required flag, default value and selected entity ID alongside the usual lookup settings.
    /// </summary>
    public class NcRepositoryItemLookUpEdit : RepositoryItemLookUpEdit
    {
        public const string NcComboBoxLookUpEditName = "NcComboBoxLookUpEdit";
        bool _IsRequired;
        object _SelectedEntityId;
        object _DefaultSelectedValue;

        #region Register

        /// <summary>
        /// The static constructor registers the editor once per type load, so the name resolves
        /// before any instance is created or deserialized.
        /// </summary>
        static NcRepositoryItemLookUpEdit()
        {
            Register();
           
        }
        #endregion  //Register

        #region Constructors and Initialization

        public NcRepositoryItemLookUpEdit()
            : base()
        {
            RegisterEventHandlers();
            Init();
        }


        //-------------------------------------------------------
        void Init()
        {
            NullText = "[NULL]";
        }

        //------------------------------------------------------------------------------------
        private void RegisterEventHandlers()
        {
        }

        #endregion  // Constructors and Initialization

        #region Properties

        public override string EditorTypeName
        {
            get { return NcComboBoxLookUpEditName; }
        }

        public object SelectedEntityId
        {
            get
            {
                return _SelectedEntityId;
            }
            set
            {
                _SelectedEntityId = value;                
            }
        }

        public object DefaultSelectedValue
        {
            get
            {
                return _DefaultSelectedValue;
            }
            set
            {
                _DefaultSelectedValue = value;
            }
        }

        public bool IsRequired
        {
            get { return _IsRequired; }
            set { _IsRequired = value; }
        }
        #endregion  //Properties

        #region Event Handlers

        public static void Register()
        {
            Image img = null;
            try
            {
                img = null;
            }
            catch { }



            // Ties the editor name to the control type, this repository type, a combo box view
            // info and a button-edit painter; EditorTypeName on both classes must return this same
            // name.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                NcComboBoxLookUpEditName,
                typeof(NcComboBoxLookUpEdit),
                typeof(NcRepositoryItemLookUpEdit),
                typeof(ComboBoxViewInfo),
                new ButtonEditPainter(),
                true, img));
        }

        #endregion  //Event Handlers

        #region Public Methods

        /// <summary>
        /// Copies the custom fields as well as the base settings, because cloned in-place editors
        /// are built through Assign and would otherwise lose IsRequired and the default value.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is NcRepositoryItemLookUpEdit)
            {
                _IsRequired                 = (item as NcRepositoryItemLookUpEdit).IsRequired;
                _DefaultSelectedValue       = (item as NcRepositoryItemLookUpEdit).DefaultSelectedValue;
                _SelectedEntityId         = (item as NcRepositoryItemLookUpEdit).SelectedEntityId;
                DisplayMember             = (item as NcRepositoryItemLookUpEdit).DisplayMember;
            }
        }

        //------------------------------------------------------------------------------------
        public void SetValue(EditorRow editor, IGenericBaseEntity entity)
        {
            // A name like "_CustomerControl" maps to the property "Customer": the leading
            // underscore and the "Control" suffix are dropped, and any other name is used
            // unchanged.
            String propertyName = this.Name.StartsWith("_") && this.Name.EndsWith("Control") ? this.Name.Substring(1, this.Name.Length - "Control".Length - 1) : Name;
            Object manyToOneEntity = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
            SetValueId(editor, manyToOneEntity);
        }
        
        //------------------------------------------------------------------------------------
        public void SetValueId(EditorRow editor, Object value)
        {
            if (value == null)
            {
                editor.Properties.Value = null;
                return;
            }

            editor.Properties.Value = value;
        }
        /// <summary>
        /// Stores the entity's Id rather than the entity, so the value matches the lookup's value
        /// member; a null entity clears the row.
        /// </summary>
        public void SetValueId(EditorRow editor, IGenericBaseEntity manyToOneEntity)
        {
            if (manyToOneEntity == null)
            {
                editor.Properties.Value = null;
                return;
            }

            editor.Properties.Value = manyToOneEntity.Id;
        }

        //------------------------------------------------------------------------------------
        public void SetSortedDataSource(IList dataSource)
        {
            // An empty or null list clears the data source; sorting is decided only from the type
            // of the first element, so the list is assumed to hold one type.
            if (dataSource != null && dataSource.Count > 0)
            {
                Object item = dataSource[0];
                if (item.GetType().GetInterface("IComparable") != null)
                {
                    // Sorts the caller's list in place through the adapter, so the caller sees the
                    // new order.
                    ArrayList.Adapter(dataSource).Sort(new CaseInsensitiveComparer());
                }

                this.DataSource = dataSource;
                AddLookUpColumnInfo();
            }
            else
            {
                this.DataSource = null;
            }
        }

        //------------------------------------------------------------------------------------
        private void AddLookUpColumnInfo()
        {
            // Adds the display column only when no columns exist, so columns set up earlier are
            // kept and repeated calls do not add duplicates.
            LookUpColumnInfoCollection _Columns = this.Columns;
            if (_Columns.Count == 0)
            {
                _Columns.Add(new LookUpColumnInfo(this.DisplayMember, "", 0));
            }
        }

        #endregion  //Public Methods
    }
}
