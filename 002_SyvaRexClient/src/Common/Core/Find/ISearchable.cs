/*
 * Lets a caller walk a component item by item, with first, last, current, previous and next
 * positions, read each item's searchable texts, compare items and select a match.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Core.Find
{
    public interface ISearchable
    {
        Form GetComponent();       
        object CurrentItem();
        object PreviousItem(object item);
        object NextItem(object item);
        bool IsSameItem(object item1,object item2);
        Collection<string> GetTextsToSearch(object item);
        void SelectItem(object item, string searchedText,bool caseSensitive);     
        object FirstItem();
        object LastItem();     
    }
}
