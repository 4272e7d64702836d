using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Reflection;


namespace SyvaRex.Client.Common.Presentation.Actions.Custom
{
    /// <summary>
    /// Special AAction object that implements custom actions with 
    /// AModuleController behavior in action execution.
    /// </summary>
    public abstract class AModuleAction : AAction
    {
        #region Methods

        /// <summary>
        /// Method executes special module action for AModuleController.
        /// Creates controller bound module and loads controls
        /// </summary>
        public override void Execute(object sender, EventArgs e)
        {
            // Component must be an IModuleController by the time Execute runs; any other non-null
            // type makes this cast throw before the null check.
            IModuleController controller = (IModuleController)Component;
            // A missing controller or controller action raises an error to the caller, unlike the
            // failures caught below.
            if (controller == null || controller.Action == null)
            {
                throw new ApplicationException("Module or action on that module is undefined. " +
                                    Environment.NewLine + "Please contact a program provider and create a list of actions that you have taken to reproduce an event.");
            }

            // Errors while showing the module are shown to the user in a message box and do not
            // reach the caller.
            try
            {
                // Without an edit form type, the overload that takes no edit form is used.
                if (EditFormType == null)
                {
                    // MainForm must be set before Execute; a null MainForm throws inside the try
                    // and is reported through the message box.
                    ModuleManager.ShowModule(controller, MainForm.ContainerPanel,ShowDocking, 
                                             controller.Action.Image);
                }
                else
                {
                    ModuleManager.ShowModule(controller, MainForm.ContainerPanel, ShowDocking,
                                             controller.Action.Image,
                                             EditFormType);
                }
            }
            catch (Exception ex)
            {
                ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);
            }
        }

        #endregion

        /// <summary>
        /// Constructor initializes action object for AModuleController call
        /// </summary>
        public AModuleAction(AActionsManager actionsManager, Type parent, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation, int sort,
                             Type dtoType) : this(actionsManager,parent, isVisibleInMenu, isEnabledInMenu,isVisibleInNavigation,
                             isEnabledInNavigation, sort,null, dtoType)
        {

        }
        /// <summary>
        /// A null moduleType falls back to the generic table form resolved by name, so subclasses
        /// passing their own form type skip the lookup.
        /// </summary>
        protected AModuleAction(AActionsManager actionsManager, Type parent, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation, int sort,
                             Type moduleType, Type dtoType)
            : base(actionsManager, parent, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, sort)
        {
            DtoType = dtoType;

            // The type name string must match the assembly-qualified name of the generic table
            // form, or the lookup cannot resolve it.
            ModuleType = moduleType ?? ReflectionManager.GetInstance().ClassForName("SyvaRex.Client.Controls.Dx.Core.Forms.DxGenericTableForm, SyvaRex.Client");
        }

        #region Properties
        /// <summary>Get or set module type DTO</summary>
        public Type DtoType { get; set; }

        /// <summary>Get or set module Panel type</summary>
        public Type ModuleType { get; set; }

        /// <summary>Get or set set records per page for module panel</summary>
        public int RecordsPerPage { get; set; }

        /// <summary>Get or set edit form for module.</summary>
        protected Type EditFormType { get; set; }
        #endregion
    }
}
