/*
 * Provides one process-wide factory, chosen by configuration, that hands out forms, controls,
 * generators and presenters for the selected UI component suite. Register must run first: it reads
 * the DefaultClientApplicationProjectFactory app setting and builds that type by reflection, and
 * Instance throws until it has. The ComponentsProvider setting, read once per instance, decides
 * whether DevExpress or Krypton implementations are used. Each of the four sub-factory getters
 * builds its implementation by type name on first use and caches it. The Create methods only
 * forward to the matching sub-factory, so switching suites changes configuration rather than
 * callers.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Builders;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Core.Forms;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Common
{
    /// <summary>
    /// Abstract class that represents a general Abstract Factory.
    /// _BuildersFactory is the concerte factory to manager the builders.
    /// _ControlsFactory is the concerte factory to manager the ui controls.
    /// </summary>
    public abstract class ANcFactory
    {
        /// <summary>
        /// App settings key whose value, "DevExpress" or "Krypton", selects the suite; any other
        /// value matches no branch in the getters below.
        /// </summary>
        public const string ComponentsProvider = "ComponentsProvider";

        /// <summary>
        /// App settings key holding the type name of the concrete ANcFactory that Register
        /// constructs.
        /// </summary>
        protected const string DefaultClientApplicationProjectFactory = "DefaultClientApplicationProjectFactory";

        /// <summary>
        /// The DevExpress suite has its own builders, controls, generators and presenter
        /// factories.
        /// </summary>
        private const string BuildersFactoryDx = "SyvaRex.Client.Controls.Dx.Core.DxBuildersFactory, SyvaRex.Client";
        /// <summary>
        /// Protected, unlike its sibling type names, so subclasses can refer to the DevExpress
        /// control factory type name.
        /// </summary>
        protected const string ControlsFactoryDx = "SyvaRex.Client.Controls.Dx.Core.DxControlFactory, SyvaRex.Client";
        private const string GeneratorsFactoryDx = "SyvaRex.Client.Controls.Dx.Core.DxGeneratorsFactory, SyvaRex.Client";
        private const string PresentersFactoryDx = "SyvaRex.Client.Presenters.Core.Presenters.DxPresenterFactory, SyvaRex.Client";

        /// <summary>
        /// For Krypton only the control factory is suite-specific; builders, generators and
        /// presenters come from the Ms-named types.
        /// </summary>
        private const string BuildersFactoryKr = "SyvaRex.Client.Controls.Core.Core.MsBuildersFactory, SyvaRex.Client";
        private const string ControlsFactoryKr = "SyvaRex.Client.Controls.Kr.Core.KrControlFactory, SyvaRex.Client";
        private const string GeneratorsFactoryKr = "SyvaRex.Client.Controls.Core.Core.MsGeneratorsFactory, SyvaRex.Client";
        private const string PresentersFactoryKr = "SyvaRex.Client.Presenters.Core.Presenters.MsPresenterFactory, SyvaRex.Client";

        /// <summary>
        /// Set only by Register; a second Register call replaces the previous instance.
        /// </summary>
        private static ANcFactory _Instance;

        /// <summary>
        /// Each is filled on first call of its Get method and then reused; being protected, a
        /// subclass may assign its own before first use.
        /// </summary>
        protected IBuildersFactory _BuildersFactory;
        protected IControlsFactory _ControlsFactory;
        protected IGeneratorsFactory _GeneratorsFactory;
        protected IPresentersFactory _PresentersFactory;

        /// <summary>
        /// Compared with _Provider by string.Equals, which is ordinal and case-sensitive, so
        /// "devexpress" selects nothing.
        /// </summary>
        protected const string _Microsoft = "Microsoft";
        protected const string _DevExpress = "DevExpress";
        protected const string _Krypton = "Krypton";

        /// <summary>
        /// Read during construction; if the key is missing this is null, every provider check fails
        /// and all sub-factories stay null.
        /// </summary>
        protected readonly string _Provider = ConfigurationManager.AppSettings.Get(ComponentsProvider);
        
        /// <summary>
        /// Protected, so instances come only from subclasses, normally built by Register through
        /// reflection.
        /// </summary>
        protected ANcFactory() { }

        /// <summary>
        /// Returns the registered singleton, failing fast with InvalidOperationException instead of
        /// returning null when Register has not run.
        /// </summary>
        public static ANcFactory Instance()
        {
            if (_Instance == null)
            {
                throw new InvalidOperationException(
                    "ANcFactory is not yet registered. The Register() method should be called before " + "this call.");
            }

            return _Instance;
        }

        /// <summary>
        /// Looks up the configured factory type name and constructs it through ReflectionManager;
        /// the cast fails if the constructed object is not an ANcFactory.
        /// </summary>
        public static void Register()
        {
            _Instance = (ANcFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(
                ConfigurationManager.AppSettings.Get(DefaultClientApplicationProjectFactory));
        }

        /// <summary>
        /// DevExpress is tested before Krypton. With ComponentsProvider = "Krypton" the first call
        /// constructs MsBuildersFactory, and later calls return that same object. With any other
        /// value the method returns null and the field stays null, so the next call checks again.
        /// </summary>
        public virtual IBuildersFactory GetBuildersFactory()
        {
            if (_BuildersFactory == null)
            {
                if (_DevExpress.Equals(_Provider))
                {
                    _BuildersFactory = (IBuildersFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(BuildersFactoryDx);
                }
                else if (_Krypton.Equals(_Provider))
                {
                    _BuildersFactory = (IBuildersFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(BuildersFactoryKr);
                }
            }

            return _BuildersFactory;
        }

        /// <summary>
        /// Every control and form method below goes through this getter, so the first such call
        /// pays for the reflection and the rest share one controls factory.
        /// </summary>
        public virtual IControlsFactory GetControlsFactory()
        {
            if (_ControlsFactory == null)
            {
                if (_DevExpress.Equals(_Provider))
                {
                    _ControlsFactory = (IControlsFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(ControlsFactoryDx);
                }
                else if (_Krypton.Equals(_Provider))
                {
                    _ControlsFactory = (IControlsFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(ControlsFactoryKr);
                }
            }

            return _ControlsFactory;
        }

        /// <summary>
        /// The header image is passed straight to the suite's login form.
        /// </summary>
        public virtual ILoginForm CreateLoginForm(Image headerImage)
        {
            return GetControlsFactory().CreateLoginForm(headerImage);
        }

        public virtual IMainForm CreateMainForm()
        {
            return GetControlsFactory().CreateMainForm();
        }

        /// <summary>
        /// Each suite maps to its own generators type; the provider has to be one of the two for
        /// anything to be created.
        /// </summary>
        public virtual IGeneratorsFactory GetGeneratorsFactory()
        {
            if (_GeneratorsFactory == null)
            {
                if (_DevExpress.Equals(_Provider))
                {
                    _GeneratorsFactory =
                        (IGeneratorsFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(GeneratorsFactoryDx);
                }
                else if (_Krypton.Equals(_Provider))
                {
                    _GeneratorsFactory =
                        (IGeneratorsFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(GeneratorsFactoryKr);
                }
            }

            return _GeneratorsFactory;
        }

        /// <summary>
        /// The menu and navigation bar generators both come from the cached generators factory; the
        /// navigation bar one also receives the main form.
        /// </summary>
        public virtual IGenerator CreateMenuGenerator()
        {
            return GetGeneratorsFactory().CreateMenuGenerator();
        }

        public virtual IGenerator CreateNavigationBarGenerator(IMainForm form)
        {
            return GetGeneratorsFactory().CreateNavigationBarGenerator(form);
        }

        /// <summary>
        /// Created lazily, for the presenter factory type of the suite.
        /// </summary>
        public virtual IPresentersFactory GetPresentersFactory()
        {
            if (_PresentersFactory == null)
            {
                if (_DevExpress.Equals(_Provider))
                {
                    _PresentersFactory =
                        (IPresentersFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(PresentersFactoryDx);
                }
                else if (_Krypton.Equals(_Provider))
                {
                    _PresentersFactory =
                        (IPresentersFactory)ReflectionManager.GetInstance().InvokeObjectConstructor(PresentersFactoryKr);
                }
            }

            return _PresentersFactory;
        }

        /// <summary>
        /// Presenters take an already created form, so the caller must build the form through the
        /// controls factory first and pass it in.
        /// </summary>
        public virtual IMainPresenter CreateMainPresenter(IMainForm mainForm)
        {
            return GetPresentersFactory().CreateMainPresenter(mainForm);
        }

        public virtual ILoginPresenter CreateLoginPresenter(ILoginForm loginForm)
        {
            return GetPresentersFactory().CreateLoginPresenter((loginForm));
        }

        public virtual ISetPasswordForm CreateSetPasswordForm(object idSystemUser)
        {
            return GetControlsFactory().CreateSetPasswordForm(idSystemUser);
        }

        public virtual IPropertyGridForm CreatePropertyGridForm(object objectInstance)
        {
            return GetControlsFactory().CreatePropertyGridForm(objectInstance);
        }

        /// <summary>
        /// Forwards to the five-argument controls overload with null as the last argument; addMode
        /// and copyMode are passed unchanged.
        /// </summary>
        public virtual IEntityManageableComponent CreateGenericEntityForm(Type entityType, object idEntity, bool addMode,
                                                                          bool copyMode)
        {
            return GetControlsFactory().CreateGenericEntityForm(entityType, idEntity, addMode, copyMode, null);
        }

        /// <summary>
        /// Uses the four-argument CreateGenericEntityForm overload, passing the collection name and
        /// parent entity instead of the add and copy flags.
        /// </summary>
        public virtual IEntityManageableComponent CreateChildEntityForm(Type ownerEntity, object selectedId,
                                                                        string collectionName,
                                                                        IGenericBaseEntity parentEntity)
        {
            return GetControlsFactory().CreateGenericEntityForm(ownerEntity, selectedId, collectionName, parentEntity);
        }

        /// <summary>
        /// Plain text editing maps to the controls factory's memo form.
        /// </summary>
        public virtual ITextEditForm CreateTextEditForm(string text)
        {
            return GetControlsFactory().CreateMemoForm(text);
        }

        public virtual ISystemUserForm CreateSystemUserForm(object idEntity)
        {
            return GetControlsFactory().CreateSystemUserForm((idEntity));
        }

        public virtual ISystemObjectForm CreateSystemObjectForm(object idEntity)
        {
            return GetControlsFactory().CreateSystemObjectForm((idEntity));
        }

        public virtual ISystemRoleForm CreateSystemRoleForm(object idEntity)
        {
            return GetControlsFactory().CreateSystemRoleForm((idEntity));
        }

        public virtual ISelectionForm CreateSelectionForm(
            SelectionInputContextData selectionInputContextData)
        {
            return GetControlsFactory().CreateSelectionForm((selectionInputContextData));
        }

        public virtual ISearchDialog CreateSearchDialog()
        {
            return GetControlsFactory().CreateSearchDialog();
        }

        public virtual ILookupForm CreateLookupForm(Component parentControl, Type manyToOneDtoType,
                                                    object id)
        {
            return GetControlsFactory().CreateLookupForm(parentControl, manyToOneDtoType, id);
        }

        /// <summary>
        /// Not virtual, unlike most members here, so subclasses cannot replace how tables, combo
        /// boxes, labels, rich text forms, parent-only lookups and message boxes are created.
        /// </summary>
        public ITableComponent CreateTable()
        {
            return GetControlsFactory().CreateTable();
        }

        /// <summary>
        /// Like CreateGenericEntityForm, but it also forwards the search context map to the filter
        /// form.
        /// </summary>
        public virtual IEntityManageableComponent CreateAddFilterForm(Type entityType, object idEntity, bool addMode,
                                                                      bool copyMode,
                                                                      DictionaryMap<string, object> searchContext)
        {
            return GetControlsFactory().CreateAddFilterForm(entityType, idEntity, addMode, copyMode,
                                                            searchContext);
        }
        
        public IComboBox CreateComboBox()
        {
            return GetControlsFactory().CreateComboBox();
        }

        /// <summary>
        /// Supplies no tree builder and returns null; a subclass has to override it to provide one.
        /// </summary>
        public virtual ITreeBuilder CreateTreeBuilder()
        {
            return null;
        }

        public Control CreateLabel()
        {
            return GetControlsFactory().CreateLabel();
        }

        public ITextEditForm CreateRichTextEditForm(string rtfText)
        {
            return GetControlsFactory().CreateRichTextEditForm(rtfText);
        }

        /// <summary>
        /// Overload taking only the parent control, unlike the virtual one above, which also takes
        /// a DTO type and an id.
        /// </summary>
        public ILookupForm CreateLookupForm(Control parentControl)
        {
           return GetControlsFactory().CreateLookupForm(parentControl);
        }

        /// <summary>
        /// Returns nothing; showing the message is left entirely to the controls factory.
        /// </summary>
        public void CreateMessageBox(string message)
        {
           GetControlsFactory().CreateMessageBox(message);
        }

        /// <summary>
        /// The exception is passed along with the message to the suite's message box.
        /// </summary>
        public void CreateSuperMessageBox(string message, Exception exception)
        {
            GetControlsFactory().CreateSuperMessageBox(message, exception);
        }

        public void CreateInfoMessageBox(string message)
        {
            GetControlsFactory().CreateInfoMessageBox(message);
        }
    }
}
