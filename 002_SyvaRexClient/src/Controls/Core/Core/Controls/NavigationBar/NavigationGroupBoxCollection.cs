using System;
using System.Collections;

namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar {
    /// <summary>
    /// A collection of <see cref="NavigationGroupBox"/> objects.
    /// </summary>
    /// <seealso cref="NavigationGroupBox"/>
    public class NavigationGroupBoxCollection : CollectionBase {
        /// <summary>
        /// Gets the <see cref="NavigationGroupBox"/> at the specified index.
        /// </summary>
        /// <param name="index">The index of <see cref="NavigationGroupBox"/> to be retrieved.</param>
        public NavigationGroupBox this[int index] {
            get { return (NavigationGroupBox) (List[index]);}
        }

        /// <summary>
        /// Add all NavGroup items from the <see cref="NavigationGroupBoxCollection"/>.
        /// </summary>
        /// <param name="items">An array of <see cref="NavigationGroupBox"/> items to add to the <see cref="NavigationGroupBoxCollection"/>.</param>
        public void AddRange(NavigationGroupBox[] items) {
            // Adds every item before raising the event once, so listeners see only the finished
            // range. A null array throws.
            foreach(NavigationGroupBox item in items) {
                List.Add(item);
            }
            OnCollectionUpdated(new EventArgs());
        }

        /// <summary>
        /// Adds a <see cref="NavigationGroupBox"/> object to this collection.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(NavigationGroupBox item) {
            List.Add(item);
            OnCollectionUpdated(new EventArgs());
        }

        /// <summary>
        /// Inserts an item into the collection at the specified index.
        /// </summary>
        /// <param name="index">The position to insert at.</param>
        /// <param name="item">The item to insert.</param>
        public void Insert(int index, NavigationGroupBox item) {
            // An index outside 0..Count throws before the event is raised.
            List.Insert(index, item);
            OnCollectionUpdated(new EventArgs());
        }

        /// <summary>
        /// Copies the items of this collection to an array, starting at the given index.
        /// </summary>
        /// <param name="array">A <see cref="NavigationGroupBox"/> array.</param>
        /// <param name="index">Index.</param>
        public void CopyTo(NavigationGroupBox[] array, int index) {
            // Copying and lookup leave the collection unchanged, so no event is raised.
            List.CopyTo(array, index);
        }

        /// <summary>
        /// Determines the index Of the Item inside the collection.
        /// </summary>
        /// <param name="item">The item to be found.</param>
        public int IndexOf(NavigationGroupBox item) {
            return List.IndexOf(item);
        }

        /// <summary>
        /// Remove a specific <see cref="NavigationGroupBox"/> from the <see cref="NavigationGroupBoxCollection"/>.
        /// </summary>
        /// <param name="value">The element to remove from the <see cref="NavigationGroupBoxCollection"/>.</param>
        public void Remove(NavigationGroupBox value) {
            // The event is raised even when value was not in the collection.
            List.Remove(value);
            OnCollectionUpdated(new EventArgs());
        }

        /// <summary>
        /// Determines whether a <see cref="NavigationGroupBox"/> is in the collection.
        /// </summary>
        /// <param name="value">The <see cref="NavigationGroupBox"/> to locate in the <see cref="NavigationGroupBoxCollection"/>.
        /// </param>
        /// <returns>
        /// true if item is found in the collection; otherwise, false.
        /// </returns>
        public bool Contains(NavigationGroupBox value) {
            return List.Contains(value);
        }

        /// <summary>
        /// Notifies the collection when it is updated.
        /// </summary>
        /// <param name="e">Collection event arguments.</param>
        protected virtual void OnCollectionUpdated(EventArgs e) {
            // Checking for null avoids an exception when nobody is subscribed.
            if (CollectionUpdated != null)
                CollectionUpdated(this, e);
        }

        /// <summary>
        /// Invoked when the collection changes.
        /// </summary>
        public event CollectionUpdatedEventHandler CollectionUpdated;
    }
}
