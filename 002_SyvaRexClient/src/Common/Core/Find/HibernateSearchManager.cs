using System;
using System.Collections;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Exceptions;

namespace SyvaRex.Client.Common.Core.Find
{
    /// <summary>
    /// Drives the full-text search toolbar of the main form: the toolbar's module list follows the
    /// module the user works in, and a search loads the matching records of the chosen module
    /// from the server's full-text index into that module's table.
    /// </summary>
    public class HibernateSearchManager
    {
        private readonly IHibernateSearchForm _SearchForm;

        /// <summary>
        /// The module activated last, searched when the toolbar names none of the searchable
        /// modules.
        /// </summary>
        private IModuleController _ActiveModule;

        public HibernateSearchManager(IHibernateSearchForm searchForm)
        {
            _SearchForm = searchForm;
            _SearchForm.RaiseHibernateSearch += OnHibernateSearch;
        }

        public void ModuleActivated(IModuleController moduleController)
        {
            _ActiveModule = moduleController;
            _SearchForm.ChangeComboModule(moduleController);
        }

        public void ModuleDeactivated(IModuleController moduleController)
        {
            if (_ActiveModule == moduleController)
            {
                _ActiveModule = null;
            }
            _SearchForm.ChangeComboModuleWhenDeactivate(moduleController);
        }

        private IModuleController GetModuleToSearch()
        {
            foreach (IModuleController module in NcApplication.SearchableApplicationModules.Values)
            {
                if (_SearchForm.IsCurrentModuleInSearchFormSelected(module))
                {
                    return module;
                }
            }
            return _ActiveModule;
        }

        private void OnHibernateSearch(object sender, EventArgs e)
        {
            ExceptionEventHandler.RunWithSplash(delegate
            {
                IModuleController module = GetModuleToSearch();
                if (module == null || module.DtoType == null)
                {
                    return;
                }

                IList results = Remote.GetInstance().LoadDtosByRelevance(module.DtoType, _SearchForm.TestToSearch);

                IHibernateSearchable searchable = module.ModuleForm as IHibernateSearchable;
                if (searchable != null)
                {
                    searchable.ShowGenericByRelevanceSearchData(module.DtoType, results);
                    searchable.GetComponent().Activate();
                }
            });
        }
    }
}
