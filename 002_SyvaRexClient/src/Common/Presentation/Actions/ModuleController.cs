/*
 * Holds the settings for one module and lazily creates its form by reflection. The constructor
 * accepts only a type that implements IModuleForm or derives from Form. CreateModule builds the
 * instance from a public parameterless constructor and keeps it in _ModuleForm. ShowDockingForm
 * only calls CreateModule, and any caller can replace ModuleForm through its setter.
 */
#region Imports

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;

#endregion

namespace SyvaRex.Client.Common.Presentation.Actions
{
    public class ModuleController : IModuleController
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(ModuleController));

        #region Private properties

        private Type _ModuleType;
        protected IModuleForm _ModuleForm = null;
        protected AAction _Action = null;

        #endregion

        /// <summary>
        /// Throws ArgumentException unless moduleType implements IModuleForm or derives from Form;
        /// a null moduleType throws from IsAssignableFrom before this check completes.
        /// </summary>
        public ModuleController(string name, Type moduleType, bool showDialog)
        {
            if (!typeof(IModuleForm).IsAssignableFrom(moduleType) && !moduleType.IsSubclassOf(typeof(Form)))
            {
                throw new ArgumentException("ModuleClass has to be inherited from NcModuleForm");
            }

            // ShowDialog is stored only for Form subclasses; for other IModuleForm types it keeps
            // its default of false.
            if (moduleType.IsSubclassOf(typeof(Form)))
            {
                ShowDialog = showDialog ? true : false;
            }
            Name = name;
            _ModuleType = moduleType;
            _ModuleForm = null;
        }

        public IModuleForm ModuleForm
        {
            get { return _ModuleForm; }
            set { _ModuleForm = value; }
        }

        public int RecordsPerPage { get; set; }

        public string Name { get; set; }
        
        public Type ModuleType
        {
            get
            {
                return _ModuleType;
            }
            set
            {
                _ModuleType = value;
            }
        }
        
        public Type DtoType { get; set; }

        /// <summary>
        /// The control and image arguments are ignored; the call only makes sure the module
        /// instance exists.
        /// </summary>
        public void ShowDockingForm(Control control, Image image)
        {
            CreateModule();
        }

        /// <summary>
        /// Empty body, so this overload creates and shows nothing.
        /// </summary>
        public void ShowDockingForm(Control control, Image image, Type editFormType)
        {
       
        }

        /// <summary>
        /// Builds the instance only when none is held yet, so repeated calls reuse the same form
        /// once the cast has succeeded.
        /// </summary>
        public void CreateModule()
        {
            if (_ModuleForm == null)
            {
                // GetConstructor with Type.EmptyTypes finds only a public instance constructor
                // with no parameters, so a type with only parameterised or non-public constructors
                // fails here.
                ConstructorInfo ci = _ModuleType.GetConstructor(Type.EmptyTypes);

                if (ci == null)
                {
                    throw new ApplicationException(_ModuleType.FullName +
                                                   " doesn't have public constructor with empty parameters");
                }

                // If the type is a Form that does not implement IModuleForm, the cast yields null,
                // so the instance is disposed and a new one is built on every call.
                object instance = ci.Invoke(null);
                _ModuleForm = instance as IModuleForm;
                if (_ModuleForm == null && instance is IDisposable)
                {
                    ((IDisposable)instance).Dispose();
                }
            }
            
        }

        

        /// <summary>
        /// Identifikátor menu vyvolávajícího tento ovladač modulu
        /// </summary>
        public string MenuId { get; set; }

        public string ParentMenuId { get; set; }

        /// <summary>
        /// Stays false unless the constructor was given a Form subclass or a caller sets it later.
        /// </summary>
        public bool ShowDialog { get; set; }

        public AAction Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        public bool Enabled { get; set; }
    }
}
