/*
 * Opens module forms on request and caches them in one map, keyed by module type for forms without
 * a DTO type. The show methods return the form, remember it in _ModuleForm and attach the closing
 * and deactivation handlers. When a form is activated, its search and CRUD menu actions, toolbars
 * and actions are set up. When a form closes, its key is removed, and once no module is left the
 * menus go back to their defaults. Tag is the value passed to the search manager.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;

#endregion

namespace SyvaRex.Client.Common.Presentation.Actions
{
    public partial class ModuleControllerManager
    {
        /// <summary>
        /// Maps a DTO type or a module type to an opened IModuleForm; ShowNonDtoDockingForm adds
        /// entries and the closing handler removes them.
        /// </summary>
        private readonly HashMap _LoadedModulesMapByDtoType = new HashMap();
        private static readonly ILog _Log = LogManager.GetLogger(typeof(ModuleControllerManager));
        #region Private properties

        private Type _ModuleType;
        private Type _DTOType;
        protected IModuleForm _ModuleForm = null;
        private string _MenuId;
        private int _RecordsPerPage;
        #endregion

        #region Public methods

        /// <summary>
        /// _DTOType decides the path. The handlers are attached on every call, and += never checks
        /// for an earlier subscription.
        /// </summary>
        public void ShowDockingForm(Control control, Image image, Type editFormType)
        {
            _ModuleForm = ShowDockingForm(control, _ModuleForm, _DTOType, _ModuleType, image, editFormType);
            _ModuleForm.RaiseSyvaRexModuleControlClosing += SyvaRexModuleControlClosingEventReceived;
            _ModuleForm.RaiseOnDeactivate += this.RaiseOnDeactivate;
        }


        public void ShowDockingForm(Control control, Image image)
        {
            ShowDockingForm(control, image, null);
        }


        /// <summary>
        /// Reports the deactivation only while the search toolbar is shown, passing Tag and not the
        /// form.
        /// </summary>
        private void RaiseOnDeactivate(object sender, EventArgs e)
        {
            if(NcApplication.ShowSearchToolbar)
                NcApplicationContext.GetInstance().HibernateSearchManager.ModuleDeactivated(Tag);
        }


        /// <summary>
        /// Attaches the same two handlers as ShowDockingForm to the child form that is returned.
        /// </summary>
        public void ShowChildDockingForm(Control control, OneToManyContext data)
        {
            _ModuleForm = ShowChildForm(control, data);
            _ModuleForm.RaiseSyvaRexModuleControlClosing += SyvaRexModuleControlClosingEventReceived;
            _ModuleForm.RaiseOnDeactivate += this.RaiseOnDeactivate;
        }


        /// <summary>
        /// The sender must be an IModuleForm or the cast throws. It is stored before the null
        /// check, so it is kept even when there is no current module.
        /// </summary>
        private void ModuleActivatedEventReceived(object sender, EventArgs e)
        {
            _ModuleForm = (IModuleForm)sender;
            if (ModuleManager.CurrentModule == null)
            {
                return;
            }
            ModuleManager.CurrentModule.ModuleForm = _ModuleForm;

            // Only a form that implements ISearchable gets searchable and CRUD menu actions; any
            // other form has both turned off.
            if (typeof(ISearchable).IsAssignableFrom(ModuleManager.CurrentModule.ModuleForm.GetType()))
            {
                NcApplicationContext.MenuManager.RegisterSearchableMenuActions(true);
                NcApplicationContext.MenuManager.RegisterCrudMenuActions(true);
            }
            else
            {
                NcApplicationContext.MenuManager.RegisterSearchableMenuActions(false);
                NcApplicationContext.MenuManager.RegisterCrudMenuActions(false);
            }

            _ModuleForm.ToolbarsManager.UpdateEnability(true);

            _ModuleForm.ActionsManager.UpdateVisibility();

            _ModuleForm.UpdateActions();

            if (NcApplication.ShowSearchToolbar)
                NcApplicationContext.GetInstance().HibernateSearchManager.ModuleActivated(Tag);
        }

        

        /// <summary>
        /// Removes the entry by DTO type when one is set, otherwise by module type, matching the
        /// key used when the form was cached.
        /// </summary>
        private void SyvaRexModuleControlClosingEventReceived(object sender, EventArgs e)
        {
            if (_DTOType != null)
            {
                if (_LoadedModulesMapByDtoType.ContainsKey(_DTOType))
                {
                    _LoadedModulesMapByDtoType.Remove(_DTOType);
                }
            }
            else if (_ModuleType != null)
            {
                if (_LoadedModulesMapByDtoType.ContainsKey(_ModuleType))
                {
                    _LoadedModulesMapByDtoType.Remove(_ModuleType);
                }
            }

            // Menus are reset and toolbars disabled only after the last loaded module is gone. The
            // toolbar used is that of _ModuleForm, the form last shown or activated, which need
            // not be the sender.
            if (_LoadedModulesMapByDtoType.Count == 0)
            {
                //Sets up defaults MenuActionse
                NcApplicationContext.MenuManager.RegisterSearchableMenuActions(false);
                NcApplicationContext.MenuManager.RegisterCrudMenuActions(false);

                _ModuleForm.ToolbarsManager.UpdateEnability(false);
            }
            
            // Runs for every close, even when no map entry was removed.
            ModuleManager.RemoveOpenedGenericTableForm(_ModuleForm);
            if(NcApplication.ShowSearchToolbar)
                NcApplicationContext.GetInstance().HibernateSearchManager.ModuleDeactivated(Tag);
        }

        #endregion

        #region Public method

        

        /// <summary>
        /// A non-null dtoType selects the DTO path, which also gets editFormType; otherwise
        /// editFormType is dropped.
        /// </summary>
        public IModuleForm ShowDockingForm(Control control, IModuleForm moduleForm, Type dtoType, Type moduleType,
                                           Image image, Type editFormType)
        {
            if (dtoType != null)
            {
                return ShowDtoDockingForm(control, moduleForm, dtoType, moduleType, image, editFormType);
            }
            return ShowNonDtoDockingForm(control, moduleForm, moduleType, image);
        }

        public IModuleForm ShowNonDtoDockingForm(Control control, IModuleForm moduleForm, Type moduleType, Image image)
        {
            // The splash screen is stopped in the finally block, so it also closes when
            // construction or showing throws.
            NcSplashScreen.Start(true);
            try
            {
                // The incoming moduleForm argument is overwritten at once. The cached form for
                // moduleType is reused, and a null result means it must be created.
                moduleForm = (IModuleForm) _LoadedModulesMapByDtoType[moduleType];

                if (moduleForm == null)
                {

                    // Requires a public parameterless constructor; otherwise ApplicationException
                    // names the type.
                    ConstructorInfo ci = moduleType.GetConstructor(Type.EmptyTypes);

                    if (ci == null)
                    {
                        throw new ApplicationException(moduleType.FullName +
                                                       " doesn't have public constructor with empty parameters");
                    }
                    object instance = ci.Invoke(null);
                    moduleForm = instance as IModuleForm;

                    // An instance that is not an IModuleForm is disposed if possible, and then
                    // NullReferenceException is thrown.
                    if (moduleForm == null)
                    {
                        if (instance is IDisposable)
                        {
                            ((IDisposable)instance).Dispose();
                        }
                        throw new NullReferenceException("The call to NcModuleForm constructor failed.");
                    }
                    moduleForm.Text = moduleForm.Title;
                    moduleForm.RaiseModuleActivated += ModuleActivatedEventReceived;
                    // control must be a Form, or the cast throws InvalidCastException.
                    moduleForm.ShowForm((Form)control, null);


                    // Cached only after ShowForm returns, so a form whose show throws is not
                    // stored.
                    _LoadedModulesMapByDtoType.Put(moduleType, moduleForm);

                    
                
                }
                else
                {
                    // A reused form gets one more activation subscription each time it is shown
                    // again.
                    moduleForm.RaiseModuleActivated += ModuleActivatedEventReceived;
                    moduleForm.ShowForm((Form)control, null);
                }
            }
            finally
            {
                NcSplashScreen.Stop();
            }
            return moduleForm;
        }
        #endregion

        #region Protected properties

        /// <summary>
        /// Exposes the live map itself, so changes made by callers affect the lookups and the
        /// empty-map check on close.
        /// </summary>
        public HashMap ModulesMapByDtoType
        {
            get { return _LoadedModulesMapByDtoType; }
        }

        /// <summary>
        /// Identifikátor menu vyvolávajícího tento ovladač modulu
        /// </summary>
        public string MenuId
        {
            get { return _MenuId; }
            set { _MenuId = value; }
        }


        public Type ModuleType
        {
            get { return _ModuleType; }
            set { _ModuleType = value; }
        }

        public Type DTOType
        {
            get { return _DTOType; }
            set { _DTOType = value; }
        }

        public string ParentMenuId { get; set; }

        public bool ShowDialog { get; set; }

        /// <summary>
        /// Passed to the search manager on activation, deactivation and close.
        /// </summary>
        public IModuleController Tag { get; set; }

        public IModuleForm ModuleForm
        {
            get { return _ModuleForm; }
            set { _ModuleForm = value; }
        }


        public AAction Action { get; set; }

        /// <summary>
        /// Attaches the closing and activation handlers to a form made elsewhere; it does not
        /// attach the deactivation handler.
        /// </summary>
        public void SubscribeToViewEvents(IModuleForm form)
        {
            form.RaiseSyvaRexModuleControlClosing += SyvaRexModuleControlClosingEventReceived;
            form.RaiseModuleActivated += ModuleActivatedEventReceived;
        }

        public bool Enabled { get; set; }

        public int RecordsPerPage
        {
            get { return _RecordsPerPage; }
            set { _RecordsPerPage = value; }
        }
        #endregion
    }
}
