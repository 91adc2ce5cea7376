using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// An observable collection that implements a subset of another observable collection.
    /// </summary>
    /// <typeparam name="StateType">Type of collection items</typeparam>
    internal class ObjectStateSubsetCollection<StateType> : ICollection<StateType>, INotifyCollectionChanged
    {
        /// <summary>
        /// Instantiate a filtered collection.
        /// </summary>
        /// <param name="objFullCollection"></param>
        /// <param name="objItemPredicate"></param>
        public ObjectStateSubsetCollection(ObjectStateCollection<StateType> objFullCollection, Func<StateType, bool> objItemPredicate)
        {
            this.mobjFullCollection = objFullCollection;
            this.mobjItemPredicate = objItemPredicate;

            // Subscribe to full collection changes
            this.mobjFullCollection.CollectionChanged += this.OnFullCollectionChanged;
        }
        
        /// <summary>
        /// Current collection changed event
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Upon an item change in the main collection, check if we should propagate the change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">New collection event args</param>
        private void OnFullCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The handler is copied first so a listener unsubscribing on another thread cannot
            // make the invoke below hit null. With no listeners nothing is filtered at all.
            NotifyCollectionChangedEventHandler objHandler = this.CollectionChanged;
            if (objHandler == null)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    NotifyCollectionChangedEventArgs objFilteredArgs = GetFilteredArgs(e);
                    if (objFilteredArgs != null)
                    {
                        objHandler(this, objFilteredArgs);
                    }
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // A Reset is always forwarded with fresh arguments, because the subset cannot
                    // tell what changed and listeners must re-read it.
                    objHandler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;

                // Move and other actions are not forwarded, since the item set seen through the
                // filter does not change.
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Given a full list of items, return the first item that matches the predicate.
        /// </summary>
        /// <param name="objItems"></param>
        /// <returns></returns>
        private StateType GetFirstItem(IList objItems)
        {
            if (objItems == null)
            {
                return default(StateType);
            }
            // Only the first matching item is taken, so of several items added or removed at once,
            // the rest are not reported.
            return objItems.Cast<StateType>().FirstOrDefault(this.mobjItemPredicate);
        }

        /// <summary>
        /// Given the collection changed event args of the full collection, return the event args for the subset collection.
        /// </summary>
        /// <param name="e">Event args</param>
        /// <returns>Event args</returns>
        private NotifyCollectionChangedEventArgs GetFilteredArgs(NotifyCollectionChangedEventArgs e)
        {
            StateType objNewItem = GetFirstItem(e.NewItems);
            StateType objOldItem = GetFirstItem(e.OldItems);

            // A change is forwarded only if at least one new or old item matches; changes touching
            // no matching item raise nothing here.
            if (objNewItem != null || objOldItem != null)
            {
                // The forwarded notice always carries index 0 and only one item per side, whatever
                // position or count the full collection reported. An item that fails the predicate
                // is passed as default, so a Replace can pair a matching item with null.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    return new NotifyCollectionChangedEventArgs(e.Action, objNewItem, 0);
                }
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    return new NotifyCollectionChangedEventArgs(e.Action, objOldItem, 0);
                }
                return new NotifyCollectionChangedEventArgs(e.Action, objNewItem, objOldItem, 0);
            }
            return null;
        }

        /// <summary>
        /// Collection is read only
        /// </summary>
        /// <param name="item"></param>
        void ICollection<StateType>.Add(StateType item)
        {}

        /// <summary>
        /// Collection is read only
        /// </summary>
        void ICollection<StateType>.Clear()
        {}

        /// <summary>
        /// Check if item exists in full collection AND check if it matches predicate
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool ICollection<StateType>.Contains(StateType item)
        {
            // The predicate runs first, so non-matching items never trigger a search of the full
            // collection.
            return this.mobjItemPredicate(item) && this.mobjFullCollection.Contains(item);
        }

        /// <summary>
        /// Copy list to array
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        void ICollection<StateType>.CopyTo(StateType[] array, int arrayIndex)
        {
            // Copying goes through the filtered enumerator, so the array receives only matching
            // items in full-collection order.
            List<StateType> objList = new List<StateType>(this);
            objList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Get number of items
        /// </summary>
        int ICollection<StateType>.Count
        {
            // Count enumerates the full collection and runs the predicate on each item, so each
            // read costs time in proportion to its size.
            get { return this.mobjFullCollection.Count(this.mobjItemPredicate); }
        }

        /// <summary>
        /// Collection is read only
        /// </summary>
        bool ICollection<StateType>.IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Collection is read only
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool ICollection<StateType>.Remove(StateType item)
        {
            return false;
        }

        /// <summary>
        /// Copmbines full collection with predicate enumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator<StateType> IEnumerable<StateType>.GetEnumerator()
        {
            // The filter is applied lazily on every enumeration, so items always reflect the
            // current full collection and the predicate's current result.
            return this.mobjFullCollection.Where(this.mobjItemPredicate).GetEnumerator();
        }

        /// <summary>
        /// Copmbines full collection with predicate enumerator
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.mobjFullCollection.Where(this.mobjItemPredicate).GetEnumerator();
        }

        /// <summary>
        /// Predicate to filter collection
        /// </summary>
        private Func<StateType, bool> mobjItemPredicate;

        /// <summary>
        /// Reference to the containing main collection
        /// </summary>
        private ObjectStateCollection<StateType> mobjFullCollection;
    }
}
