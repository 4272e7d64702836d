using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using log4net;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common;
using NCheckBox = ComponentFactory.Krypton.Toolkit.KryptonCheckBox;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// Check box that remembers a default value so it can report whether the user changed it,
    /// either from the default or from a saved entity.
    /// </summary>
    public class NcCheckBox : NCheckBox
    {
        #region Fields
        private bool _CheckedDefault;
        #endregion Fields

        #region Contructors
        public NcCheckBox()
        {            
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public NcCheckBox(IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        #endregion Contructors
        #region Methods

        /// <summary>
        /// Checks whether the value differs from the default one
        /// </summary>
        /// <returns>True if entered</returns>
        public bool IsEntered()
        {
            // Compares against the default, not against any saved value.
            return !Checked.Equals(_CheckedDefault);
        }

        /// <summary>
        /// isModified is combined with OR, so a true passed in stays true. This lets callers
        /// accumulate the result across several controls.
        /// </summary>
        public bool IsDataModified(Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            // An entity with no Id has never been saved, so the only comparison available is
            // against the default.
            if (entity.Id == null)
            {
                // new object so if editing the same data as the defaults then the data is not modified
                isModified = isModified || IsEntered();
            }
            else
            {                
                // "_ActiveControl" becomes "Active": Substring(1, 14 - 7 - 1 = 6). Any other name
                // is used unchanged as the property name.
                var name = (Name.StartsWith("_") && Name.EndsWith("Control") ? Name.Substring(1, Name.Length - "Control".Length - 1) : Name);
                object value = Checked;
                // If the entity type has no property with that name, GetProperty returns null and
                // the next line throws NullReferenceException.
                var property = clazz.GetProperty(name);
                object objectValue = property.GetValue(entity, null);
                isModified = isModified || ObjectUtils.IsDifferent(value, objectValue);
            }
            return isModified;
        }

        public void SetValue(IGenericBaseEntity entity)
        {
            var name = (Name.StartsWith("_") && Name.EndsWith("Control") ? Name.Substring(1, Name.Length - "Control".Length - 1) : Name);
            // The cast throws if the entity value is null or not a bool.
            var value = (bool)EntityUtils.GetInstance().GetEntityValueByReflection(entity, name);
            Checked = value;
        }

        public void ExtractData(DictionaryMap<string, object> map)
        {
            // Uses the raw control name as the key, e.g. "_ActiveControl", not the stripped
            // property name.
            map.Put(Name, Checked);
        }
        #endregion Methods

        #region Properties

        public bool CheckedDefault
        {
            get { return _CheckedDefault; }
            // Setting the default also checks or unchecks the box, so IsEntered is false right
            // after assignment.
            set
            {
                _CheckedDefault = value;
                Checked = _CheckedDefault;
            }
        }
        #endregion Properties

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoSize = false;
            this.Cursor = Cursors.Arrow;
        }

        #endregion
        #endregion
    }
}
