/*
 * Contract for a searchable module window: it exposes its Form, turns whether it is shown on or
 * off, displays result lists for a DTO type, and raises closing and activation events.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Core.Find
{
    public interface IHibernateSearchable
    {
        Form GetComponent();
        void DisableComponentShown();
        void EnableComponentShown();
        void ShowGenericByRelevanceSearchData(Type dtoType, IList dataList);
        event EventHandler RaiseSyvaRexModuleControlClosing;
        event EventHandler RaiseModuleActivated;
    }
}
