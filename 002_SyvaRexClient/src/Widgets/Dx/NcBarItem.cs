/*
 * A DevExpress bar item whose Action property reads and writes straight through to a
 * ModuleControllerManager created in each constructor. It also owns a components container that is
 * disposed along with the item.
 */
using System.ComponentModel;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcBarItem: BarItem
    {
        #region Local variables

        private IContainer components;
        private readonly ModuleControllerManager _Manager;

        #endregion

        #region Constructors

        /// <summary>
        /// The container is disposed only on an explicit Dispose, not from a finalizer, and this
        /// happens before the base item releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) { 
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
        }

        public NcBarItem() {
            InitializeComponent();
            _Manager = new ModuleControllerManager();
        }

        public NcBarItem(IContainer container) {

            // Adding itself to the supplied container lets that container dispose the item.
            container.Add(this);

            InitializeComponent();
            _Manager = new ModuleControllerManager();
        }

        #endregion

        #region Properties

        public AAction Action {
            get {
                return _Manager.Action;
            }
            
            set {
                _Manager.Action = value;
            }
        }
        #endregion
    }
}
