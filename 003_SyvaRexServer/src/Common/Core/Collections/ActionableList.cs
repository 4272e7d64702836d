using System;
using System.Collections.ObjectModel;

namespace SyvaRex.Server.Common.Core.Collections
{
    /// <summary>
    /// List that runs an action on every item added to it (through IList.Add too), e.g. to handle
    /// each result row while a query fills the list.
    /// </summary>
    public class ActionableList<T> : Collection<T>
    {
        private readonly Action<T> _Action;

        public ActionableList(Action<T> action)
        {
            _Action = action;
        }

        /// <summary>
        /// The action runs before the item is stored; if it throws, the item is not added.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            _Action(item);
            base.InsertItem(index, item);
        }
    }
}
