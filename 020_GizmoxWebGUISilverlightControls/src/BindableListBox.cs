using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{

    /// <summary>
    /// Holds an instance of <see cref="BindableListBox"/> 
    /// </summary>
    [TemplateTheme("ListBoxStyle")]
    public partial class BindableListBox : BindableListBoxBase, IBindableControl, ITabableControl
    {
        /// <summary>
        /// Whether the first selection should be ignored on initialization
        /// </summary>
        private bool mblnIgnoreSelection = true;

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableListBox"/> class.
        /// </summary>
        public BindableListBox()
        {
            //set the control style
            ThemeManager.ApplyTheme(this);

            //override selection changed handling
            SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
        }

        #endregion

        #region IBindableControl Members

        /// <summary>
        /// Binds this instance.
        /// </summary>
        void IBindableControl.Bind()
        {
            //apply the bindings
            ApplyBindings();
        }

        /// <summary>
        /// Applies the bindings between the control's dependency properties and the control state.
        /// </summary>
        protected virtual void ApplyBindings()
        {
            // Set control binding delegate
            BindingManager.SetDelegate(this, typeof(BindableListBoxDelegate));

            //bind to the selection mode
            this.SetBinding(BindableListBoxBase.SelectionModeProperty, new Binding("Delegate.SelectionMode"));

            //bind to the items
            this.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Delegate.Items"));

            //bind to the selected items
            this.SetBinding(BindableListBoxBase.SelectionSourceProperty, new Binding("Delegate.SelectedItems"));
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Determines whether the item is a bindable list box item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already BindableListBoxItem instances are used directly; any other
            // item gets a generated container.
            return item is BindableListBoxItem;
        }

        /// <summary>
        /// Always creates a bindable list box item container
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableListBoxItem();
        }

      

        /// <summary>
        /// Each item which is a <see cref="BindableListBoxItem"/> is prepared with its state
        /// </summary>
        /// <param name="element"></param>
        /// <param name="item"></param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base call must run first so the container already has its item and data context
            // when it is bound.
            base.PrepareContainerForItemOverride(element, item);

            //gets the bindable item
            BindableListBoxItem objBindableListBoxItem = (element as BindableListBoxItem);

            if (objBindableListBoxItem != null)
                //binds the item
                ((IBindableControl)objBindableListBoxItem).Bind();
        }

        #endregion


        #region Event Handling
        /// <summary>
        /// When Template is applied, apply all visual indications
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Border objBorder = this.GetTemplateChild("BorderElement") as Border;
            if (objBorder != null)
            {
                BindingManager.ApplyBorder(objBorder);
                BindingManager.ApplyBackground(objBorder);
            }
            // Apply the font
            BindingManager.ApplyFont(this);
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Handles the SelectionChanged event of the BindableListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //ignores the first selection.
            //the reason is that the first time, a selection change is triggered
            //after the initial binding and before the whole form is loaded.
            //this will cause a select event to be fired. by ignoring the first
            //selection change event we can overcome this issue.
            //this is also why the prepare container was not used
            if (mblnIgnoreSelection)
            {
                // Only the very first SelectionChanged is dropped, whatever caused it; every later
                // change is reported.
                this.mblnIgnoreSelection = false;
                return;
            }

            // Validate binding state
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                // Initialize indexes value
                string strIndexes = "";

                // Iterate selected items
                foreach (ElementState objElementState in SelectedItems)
                {
                    // Append index
                    strIndexes += "," + Items.IndexOf(objElementState);
                }

                // Check if something was selected
                if (strIndexes != String.Empty)
                {
                    // The leading comma is removed, so selected indexes 2 and 5 produce ",2,5",
                    // which is sent as "2,5".
                    strIndexes = strIndexes.Substring(1, strIndexes.Length - 1);

                    // The event is created in every case, but it is sent straight away only when
                    // the selection change is critical; otherwise it waits in the pending events.
                    Event objEvent = BindingManager.CreateEvent(this, "SelectionChange", true);
                    objEvent.SetProperty("Indexes", strIndexes);

                    // Check if event is of critical type
                    if (BindingManager.IsCriticalEvent(this, EventTypes.SelectionChange))
                        //raises the pending events
                        BindingManager.RaiseEvents();
                }
            }
        }
        #endregion

        #region ITabableControl Members

        /// <summary>
        /// Gets data indicating whether the element is enabled in the user interface (UI).
        /// </summary>
        /// <returns>
        /// true if the element is enabled; otherwise, false.
        /// </returns>
        bool ITabableControl.Enabled()
        {
            // This always reports true, so tab navigation treats the list as enabled even when
            // IsEnabled is false.
            return true;
        }

        /// <summary>
        /// Sets input focus to a <see cref="T:System.Windows.Controls.Control"/>.
        /// </summary>
        void ITabableControl.Focus()
        {
            this.Focus();
        }

        #endregion

        #region Internal Classes

        /// <summary>
        /// Holds an instance of <see cref="BindableListBoxDelegate"/> 
        /// </summary>
        public class BindableListBoxDelegate : BindingDelegate
        {
            /// <summary>
            /// Gets the state item collection.
            /// </summary>
            public ICollection<ElementState> Items
            {
                get
                {
                    // The list shows every element in the state, but SelectedItems keeps only
                    // those named "O" with attribute SE equal to "1".
                    return State.Elements;
                }
            }

            /// <summary>
            /// Gets the selected items.
            /// </summary>
            /// <value>
            /// The selected items.
            /// </value>
            public IEnumerable<ElementState> SelectedItems
            {
                get
                {
                    // Initialize selection list
                    List<ElementState> objSelectedElements = new List<ElementState>();

                    // Iterate elements
                    foreach (ElementState objElementState in State.Elements)
                    {
                        // Validate element name
                        if (objElementState.Name == "O")
                        {
                            // Validate selected state
                            if (objElementState.IsAttribute("SE", "1"))
                            {
                                // Add to selected
                                objSelectedElements.Add(objElementState);
                            }
                        }
                    }

                    // Return selection
                    return objSelectedElements;
                }
                // The setter is empty so the binding can be two-way without writing back to the
                // state; selection reaches the server only through the SelectionChange event.
                set
                {
                    // Nothing
                }
            }

            /// <summary>
            /// Gets the selection mode.
            /// </summary>
            public BindableSelectionMode SelectionMode
            {
                get
                {
                    //reads the value and maps it to a selection mode
                    switch (GetValue("SM", "3"))
                    {
                        // The codes 0 and 1 both map to multiple selection; 2, 3, the default "3"
                        // and any unknown code map to single.
                        case "0":
                        case "1":
                            return BindableSelectionMode.Multiple;
                        case "2":
                        case "3":
                            return BindableSelectionMode.Single;
                        default:
                            return BindableSelectionMode.Single;
                    }
                }
            }

            /// <summary>
            /// Called when [attribute change].
            /// </summary>
            /// <param name="strAttribute">The STR attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);

                // A change to the elements can change which of them are selected, so it also
                // refreshes SelectedItems.
                if (strAttribute == "SelectedItems" || strAttribute == "Elements")
                {
                    OnPropertyChanged("SelectedItems");
                }

                if (strAttribute == "SM")
                {
                    OnPropertyChanged("SelectionMode");
                }
            }

        }
        #endregion
    }
}
