using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;


namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Collection level usage
    /// </summary>
    /// <typeparam name="StateType">The element state type</typeparam>
    public class ObjectStateCollection<StateType> : ObservableCollection<StateType>
    {



        #region Members

        /// <summary>
        /// True only while Commit runs; at that time InsertItem inserts directly instead of
        /// queuing.
        /// </summary>
        private bool mblnCommiting = false;
        private object mobjOwner = null;
        private Queue<StateType> mobjAddedQueue = new Queue<StateType>();

        #endregion


        #region Ctor

        /// <summary>
        /// A new instance of the class.
        /// </summary>
        /// <param name="objOwner">The collection owner</param>
        public ObjectStateCollection(object objOwner)
        {
            mobjOwner = objOwner;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Commit changes
        /// </summary>
        internal void Commit()
        {
            // The queued items are committed before the existing items and are added to the
            // collection only afterward, so they do not show up in the snapshot taken below.
            mblnCommiting = true;
            //The following writing method has to be used under compact compatibility so do not remove the following loops.
            //Commit any new elements
            foreach (StateType objState in mobjAddedQueue)
            {

                ElementState objCommitedState = objState as ElementState;
                if (objCommitedState != null)
                {
                    objCommitedState.Commit();
                }
            }

            //Loop in a safe way in order to commit any element that was added to the collection and wait for comitting
            List<StateType> arrElements = new List<StateType>(this);
            foreach (StateType objState in arrElements)
            {
                ElementState objCommitedState = objState as ElementState;
                if (objCommitedState != null)
                {
                    objCommitedState.Commit();
                }
            }

            //Only after all comitting happened we can insert the items
            while (mobjAddedQueue.Count > 0)
            {
                StateType objState = mobjAddedQueue.Dequeue();
                // Inserts through base.Add while the commit flag is set, so the item is inserted
                // at once instead of queued again.
                base.Add(objState);

            }

            mblnCommiting = false;
        }
        #endregion


        #region Protected Methods

        /// <summary>
        /// Called when the collection changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            WriteDebug("CollectionChanged", e.Action.ToString());
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Called when property changed
        /// </summary>
        /// <param name="e">The event args</param>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            WriteDebug("PropertyChanged", e.PropertyName);
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Writes a debug information
        /// </summary>
        /// <param name="strAction">The debug action</param>
        /// <param name="strParam">The debug parameter</param>
        private void WriteDebug(string strAction, string strParam)
        {

        }


        private string GetTypeIdentifier()
        {
            return String.Format("{0}_{1}", base.GetType().Name, GetOwnerIdentifier());
        }

        private string GetOwnerIdentifier()
        {
            ElementState objElementState = mobjOwner as ElementState;
            if (objElementState != null)
            {
                return String.Format("{0}({1})", objElementState.Name, objElementState.Id);
            }
            else if (mobjOwner != null)
            {
                return mobjOwner.GetType().Name;
            }
            else return "None";
        }

        /// <summary>
        /// Outside Commit, adds are only queued: Count and CollectionChanged do not reflect them
        /// until the next Commit.
        /// </summary>
        protected override void InsertItem(int index, StateType item)
        {
            if (mblnCommiting)
            {
                base.InsertItem(index, item);
            }
            else
            {
                mobjAddedQueue.Enqueue(item);
            }
        }

        protected override void RemoveItem(int index)
        {
            // The component is unregistered from the current session before it leaves the
            // collection.
            ComponentState objComponentState = this[index] as ComponentState;
            if (objComponentState != null)
            {
                Session.Current.UnregisterComponent(objComponentState);
            }
            base.RemoveItem(index);
        }

        protected bool IsCommiting
        {
            get
            {
                return mblnCommiting;
            }
        }

        protected virtual object Owner
        {
            get
            {
                return mobjOwner;
            }
        }

        #endregion


    }
}
