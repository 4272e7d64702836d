#region Imports

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

#endregion

namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// The module forms that show a list of data transfer objects, and the child forms of a
    /// one-to-many relation.
    /// </summary>
    public partial class ModuleControllerManager
    {
        /// <summary>
        /// Shows the table module of the DTO type, building it on first use and reusing it while
        /// it stays open. The module type gets the richest constructor it has of (dtoType,
        /// registerActions, recordsPerPage[, editFormType]) when paging is on, (dtoType[,
        /// editFormType]) otherwise, and (dtoType) as the last resort. The filter of the module
        /// is shown for the entity the DTO type stands for.
        /// </summary>
        public IModuleForm ShowDtoDockingForm(Control control, IModuleForm moduleForm, Type dtoType, Type moduleType,
                                              Image image, Type editFormType)
        {
            NcSplashScreen.Start(true);
            try
            {
                moduleForm = (IModuleForm)_LoadedModulesMapByDtoType[dtoType];

                if (moduleForm == null)
                {
                    moduleForm = CreateDtoModuleForm(dtoType, moduleType, editFormType);
                    moduleForm.Text = moduleForm.Title;

                    Type entityType = EntityUtils.GetInstance().GetOwnerType(dtoType);
                    if (entityType != null)
                    {
                        moduleForm.ShowFilter(entityType, LocalizationManager.GetLocalizedText(dtoType.Name));
                    }

                    moduleForm.RaiseModuleActivated += ModuleActivatedEventReceived;
                    moduleForm.ShowForm((Form)control, image);

                    _LoadedModulesMapByDtoType.Put(dtoType, moduleForm);
                }
                else
                {
                    moduleForm.RaiseModuleActivated += ModuleActivatedEventReceived;
                    moduleForm.ShowForm((Form)control, image);
                }
            }
            finally
            {
                NcSplashScreen.Stop();
            }
            return moduleForm;
        }

        private IModuleForm CreateDtoModuleForm(Type dtoType, Type moduleType, Type editFormType)
        {
            ConstructorInfo ci = null;
            object[] arguments = null;

            if (_RecordsPerPage > 0)
            {
                if (editFormType != null)
                {
                    ci = moduleType.GetConstructor(new[] { typeof(Type), typeof(bool), typeof(int), typeof(Type) });
                    arguments = new object[] { dtoType, true, _RecordsPerPage, editFormType };
                }
                else
                {
                    ci = moduleType.GetConstructor(new[] { typeof(Type), typeof(bool), typeof(int) });
                    arguments = new object[] { dtoType, true, _RecordsPerPage };
                }
            }
            else if (editFormType != null)
            {
                ci = moduleType.GetConstructor(new[] { typeof(Type), typeof(Type) });
                arguments = new object[] { dtoType, editFormType };
            }

            if (ci == null)
            {
                ci = moduleType.GetConstructor(new[] { typeof(Type) });
                arguments = new object[] { dtoType };
            }

            if (ci == null)
            {
                throw new ApplicationException(moduleType.FullName +
                                               " doesn't have public constructor with the data transfer object type parameter");
            }

            IModuleForm moduleForm = ci.Invoke(arguments) as IModuleForm;
            if (moduleForm == null)
            {
                throw new NullReferenceException("The call to NcModuleForm constructor failed.");
            }
            return moduleForm;
        }

        /// <summary>
        /// Shows a new module form, built from the module type's (OneToManyContext) constructor,
        /// for the children of one parent record. Child forms are not cached.
        /// </summary>
        public IModuleForm ShowChildForm(Control control, OneToManyContext data)
        {
            NcSplashScreen.Start(true);
            try
            {
                ConstructorInfo ci = _ModuleType.GetConstructor(new[] { typeof(OneToManyContext) });
                if (ci == null)
                {
                    throw new ApplicationException(_ModuleType.FullName +
                                                   " doesn't have public constructor with the one-to-many context parameter");
                }

                IModuleForm moduleForm = ci.Invoke(new object[] { data }) as IModuleForm;
                if (moduleForm == null)
                {
                    throw new NullReferenceException("The call to NcModuleForm constructor failed.");
                }

                moduleForm.Text = moduleForm.Title;
                moduleForm.RaiseModuleActivated += ModuleActivatedEventReceived;
                moduleForm.ShowForm((Form)control, null);
                return moduleForm;
            }
            finally
            {
                NcSplashScreen.Stop();
            }
        }
    }
}
