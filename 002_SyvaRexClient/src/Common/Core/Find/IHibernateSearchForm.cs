/*
 * Contract for a search form that holds the search text, raises a search event, and keeps its
 * module combo in step with a given module controller, including when a module deactivates.
 */
using System;
using SyvaRex.Client.Common.Presentation.Actions;

namespace SyvaRex.Client.Common.Core.Find
{
    public interface IHibernateSearchForm
    {
        event EventHandler RaiseHibernateSearch;
        string TestToSearch { get; set; }
        bool IsCurrentModuleInSearchFormSelected(IModuleController moduleController);
        event EventHandler SearchModuleComboChanged;        
        void ChangeComboModule(IModuleController moduleController);
        void ChangeComboModuleWhenDeactivate(IModuleController moduleController);
    }     
}
