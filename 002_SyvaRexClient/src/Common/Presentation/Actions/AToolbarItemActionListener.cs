/*
 * Defines the base for objects that tie one toolbar control to an action. The control is fixed at
 * construction and exposed read-only, and a Key can be attached later. Subclasses forward clicks,
 * visibility and enabled state to their concrete control. A second abstract layer adds a persisted
 * links collection and an integer offset for toolbars that need them.
 */
using System;
using System.Collections;
using SyvaRex.Client.Common.Presentation.Enumerations;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraVerticalGrid;
using System.Windows.Forms;    

namespace SyvaRex.Client.Common.Presentation.Actions
{
    public abstract class AToolbarItemActionListener
    {
        
        protected object _Control;
        /// <summary>
        /// Free-form identifier that callers set through Key; nothing in these classes reads it.
        /// </summary>
        protected object _Key;

        public AToolbarItemActionListener(object control)
        {
            this._Control = control;
        }

        public object Control
        {
            get
            {
                return this._Control;
            }
        }

        public object Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                this._Key = value;
            }
        }
                
        public abstract void DoItemClick(object sender, EventArgs e);

        public abstract bool Visible
        {
            get;
            set;
        }

        public abstract bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to not pressed; subclasses for toggle-style controls override it.
        /// </summary>
        public virtual bool IsDown
        {
            get
            {
                return false;
            }
            set
            {
                throw new global::System.NotImplementedException("The funcionality is not implemented yet.");
            }
        }
    }

    public abstract class ANcToolbarItemActionListener : AToolbarItemActionListener
    {        
        public ANcToolbarItemActionListener(object control) : base(control)
        {
        }
        
        public abstract CollectionBase LinksPersistInfo { get; }

        public abstract int Offset { get; set; }
    }
}
