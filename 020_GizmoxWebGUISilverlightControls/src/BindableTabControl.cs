using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Silverlight tab control that works with BindableStates.
    /// </summary>
    [TemplateTheme("TabControlStyle")]
	public partial class BindableTabControl : TabControl, IBindableControl, ITabableControl
	{
		//SelectedIndex general binding isn't working for TabControl, therefor using separate binding. 

        /// <summary>
        /// The TabItemsSource and SelectedIndexInternal dependency properties
        /// </summary>
        private static readonly DependencyProperty TabItemsSourceProperty = DependencyProperty.Register(
			"TabItemsSource", typeof(object), typeof(BindableTabControl), new PropertyMetadata(OnTabItemsSourcePropertyChanged));
		/// <summary>
		/// Selection is bound through this private property, whose change callback writes
		/// SelectedIndex.
		/// </summary>
		private static readonly DependencyProperty SelectedIndexInternalProperty = DependencyProperty.Register(
			"SelectedIndexInternal", typeof(int), typeof(BindableTabControl), new PropertyMetadata(OnSelectedIndexInternalPropertyChanged));
		
        /// <summary>
        /// OnSelectedIndexInternalPropertyChanged
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSelectedIndexInternalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableTabControl objThis = d as BindableTabControl;
			
            if (objThis != null)
			{
				objThis.OnSelectedIndexInternalChanged((int)e.OldValue, (int)e.NewValue);
			}
		}

        /// <summary>
        /// OnSelectedIndexInternalChanged
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSelectedIndexInternalChanged(int oldValue, int newValue)
		{
			// A change from the state is pushed into the base SelectedIndex.
			base.SelectedIndex = newValue;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableTabControl"/> class.
        /// </summary>
        public BindableTabControl()
		{
			ThemeManager.ApplyTheme(this);
		}

		/// <summary>
		/// OnApplyTemplate method
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

            //Apply theme.
			BindingManager.ApplyFont(this);
			BindingManager.ApplyCursor(this);
		}

        #region IBindableControl Members

        void IBindableControl.Bind()
        {
            ApplyBindings();
        }

        #endregion

        #region Protected

        protected virtual void ApplyBindings()
        {
            BindingManager.SetDelegate(this, typeof(BindableTabControlDelegate));
            // Tabs are built by hand from Controls rather than through ItemsSource.
            SetBinding(TabItemsSourceProperty, new Binding("Controls"));
            // The index comes from the delegate, which turns the "SE" id into a position.
            SetBinding(SelectedIndexInternalProperty, new Binding("Delegate.SelectedIndex"));
        }
		
        #endregion

        #region TabItems

        /// <summary>
        /// OnTabItemsSourcePropertyChanged
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTabItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableTabControl objThis = d as BindableTabControl;
			
            if (objThis != null)
			{
				objThis.OnTabItemsSourceChanged(e.OldValue, e.NewValue);
			}
		}

        /// <summary>
        /// OnTabItemsSourceChanged
        /// </summary>
        /// <param name="objOldSource">The obj old source.</param>
        /// <param name="objNewSource">The obj new source.</param>
        protected virtual void OnTabItemsSourceChanged(Object objOldSource, Object objNewSource)
		{
            //Take off event from old model
            INotifyCollectionChanged objOldCollection = objOldSource as INotifyCollectionChanged;

            if (objOldCollection != null)
			{
				// Detaches from the old collection so that it can no longer add or remove tabs
				// here.
				objOldCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnTabItemsSourceCollectionChanged);
			}

			// All tabs are rebuilt from scratch; a null or non-enumerable source leaves the
			// control with no tabs.
			Items.Clear();
			IEnumerable objNewCollection = objNewSource as IEnumerable;

            //add items from new model
            if (objNewCollection != null)
			{
				foreach (Object objItem in objNewCollection)
				{
					CreateTabFromItem(objItem);
				}
			}

            //bind notify collection
            objOldCollection = objNewSource as INotifyCollectionChanged;

            // This variable is reused to hold the new collection so that its changes can be
            // tracked.
            if (objOldCollection != null)
			{
				objOldCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnTabItemsSourceCollectionChanged);
			}
		}

        /// <summary>
        /// CreateTabFromItem
        /// </summary>
        /// <param name="objItem">The obj item.</param>
        private void CreateTabFromItem(Object objItem)
		{
            //Create new tab item and bind to the item from model
			BindableTabItem objTabItem = CreateTabItem();
			// DataContext is set before Add and Bind so that the tab's bindings resolve against
			// its item.
			objTabItem.DataContext = objItem;
			Items.Add(objTabItem);
			((IBindableControl)objTabItem).Bind();
		}

        /// <summary>
        /// RemoveTabFromItem
        /// </summary>
        /// <param name="objItem">The obj item.</param>
        private void RemoveTabFromItem(Object objItem)
		{
			//Remove tab from item from Model
            System.Windows.Controls.TabItem tabitem = null;
			
            // Finds the tab by reference equality of DataContext and removes only the first match.
            foreach(System.Windows.Controls.TabItem objTabItem in this.Items)
			{
				if (objTabItem.DataContext == objItem)
				{
					tabitem = objTabItem;
					break;
				}
			}

			if (tabitem != null)
			{
				Items.Remove(tabitem);
			}
		}

        /// <summary>
        /// Called when [tab items source collection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnTabItemsSourceCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add, Remove and Reset are handled; Replace and Move leave the tabs as they are.
			switch (e.Action)
			{
                //Listen to events from model
                case NotifyCollectionChangedAction.Add:
					// New tabs are appended at the end, whatever index the event reports.
					foreach (Object objItem in e.NewItems)
					{
						CreateTabFromItem(objItem);
					}
					break;

                case NotifyCollectionChangedAction.Remove:
					foreach (Object objItem in e.OldItems)
					{
						RemoveTabFromItem(objItem);
					}
					break;

                case NotifyCollectionChangedAction.Reset:
					// A reset rebuilds every tab from the sender.
					Items.Clear();
					IEnumerable objNewCollection = sender as IEnumerable;
					if (objNewCollection != null)
					{
						foreach (Object objItem in objNewCollection)
						{
							CreateTabFromItem(objItem);
						}
					}
					break;
			}
		}

        /// <summary>
        /// Creates the tab item.
        /// </summary>
        /// <returns></returns>
        protected virtual BindableTabItem CreateTabItem()
        {
            return new BindableTabItem();
        } 

        #endregion

        #region OnTabSelected

        /// <summary>
        /// Called when the selection changed
        /// </summary>
        /// <param name="e">Parameter of the function.</param>
        /// <remarks>Generate event only if it is not a TAB that we create programmatically and being added for the first time  otherwise new tabs with same selected index as before causes the event to fire twice (one listened and one did not).</remarks>
        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// The base update runs before any event is reported.
			base.OnSelectionChanged(e);
			//Create the OnSelectedChanged event
			if (!mblnIgnoreSelection)
			{
				// This cast throws if the selected item is not a BindableTabItem.
				BindableTabItem objSelectedItem = (BindableTabItem)base.SelectedItem;
				
                // A selection with no previous item, such as the first one, is not reported.
                if (e.RemovedItems.Count > 0)
				{
					//Listen all of the ValueChange event types. The RaiseEvents will be execute only if the updated property of the
					//event in the comm is correspond to the event name.
					//Only ONE TabPage can be selected a time.
					if (objSelectedItem != null && !BindingManager.IsSuspended)
					{
						Event objEvent = BindingManager.CreateEvent(this,
							"ValueChange", true);
						objEvent.SetProperty("Value", objSelectedItem);
						
                        //If no question has caused the ruling of this event, then it is time to raise it.
                        if (!objSelectedItem.IsLoaded || BindingManager.IsCriticalEvent(this, EventTypes.Selection))
                        {
                            BindingManager.RaiseEvents();
                        }
					}
				}
			}
			else
			{
				// Only the first selection change, the one that happens while tabs are first
				// added, is swallowed.
				mblnIgnoreSelection = false;
			}
		}

        /// <summary>
        /// The private mblnIgnoreSelection flag
        /// </summary>
        private bool mblnIgnoreSelection = true;

        #endregion

        #region ITabableControl Members

        bool ITabableControl.Enabled()
        {
            return true;
        }

        void ITabableControl.Focus()
        {
            base.Focus();
        }

        #endregion

        #region Nested Types

        /// <summary>
		/// BindableTabControlDelegate Class.
		/// </summary>
		public class BindableTabControlDelegate : BindingDelegate
		{
			
            /// <summary>
            /// Gets the State Selected Index.
            /// </summary>
            /// <value>The State Selected Index.</value>
			public int SelectedIndex
			{
				get
				{
					// "SE" holds the id of the selected child; this works out its position among
					// Controls.
					string strValue = GetValue("SE", "");
					int intSelectedIndex = 0;
					if (this.State is ControlState)
					{
						int intCounter = 0;
						foreach (ControlState objChildState in ((ControlState)this.State).Controls)
						{
							if (objChildState.Id == strValue)
							{
								//Setting intSelectedIndex to the Counter value.
                                intSelectedIndex = intCounter;
								break;
							}
							intCounter++;
						}
					}
					// An id that is missing or unmatched gives 0, the first tab.
					return intSelectedIndex;
				}
			}

            /// <summary>
            /// Raise property change notification after an attribute has changed.
            /// </summary>
            /// <param name="strAttribute">The Attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				if (strAttribute == "SE")
				{
					OnPropertyChanged("SelectedIndex");
				}
			}
		} 

        #endregion
    }
}
