using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// Opens the modules the actions name and keeps track of the module shown last and of the
    /// table forms that are open.
    /// </summary>
    public static class ModuleManager
    {
        private static readonly IList<IModuleForm> _OpenedGenericTableForms = new List<IModuleForm>();

        /// <summary>
        /// The controller of the module shown last; the module controllers set its form when one
        /// of their forms is activated.
        /// </summary>
        public static IModuleController CurrentModule { get; set; }

        public static void ShowModule(IModuleController controller, Control parentPanel, bool showDocking, Image image)
        {
            ShowModule(controller, parentPanel, showDocking, image, null);
        }

        /// <summary>
        /// A docking module is shown by its controller inside parentPanel, the main form that is
        /// the MDI parent. Any other module is a plain form built from its parameterless
        /// constructor: shown modally when the controller asks for a dialog, otherwise as a
        /// window of its own.
        /// </summary>
        public static void ShowModule(IModuleController controller, Control parentPanel, bool showDocking, Image image,
                                      Type editFormType)
        {
            if (showDocking)
            {
                CurrentModule = controller;
                if (editFormType == null)
                {
                    controller.ShowDockingForm(parentPanel, image);
                }
                else
                {
                    controller.ShowDockingForm(parentPanel, image, editFormType);
                }

                IModuleForm moduleForm = controller.ModuleForm;
                if (moduleForm != null && !_OpenedGenericTableForms.Contains(moduleForm))
                {
                    _OpenedGenericTableForms.Add(moduleForm);
                }
                return;
            }

            Form form = (Form)Activator.CreateInstance(controller.ModuleType);
            if (controller.ShowDialog)
            {
                using (form)
                {
                    form.ShowDialog();
                }
            }
            else
            {
                form.Show();
            }
        }

        /// <summary>
        /// Called when a module form closes.
        /// </summary>
        public static void RemoveOpenedGenericTableForm(IModuleForm moduleForm)
        {
            _OpenedGenericTableForms.Remove(moduleForm);
        }
    }
}
