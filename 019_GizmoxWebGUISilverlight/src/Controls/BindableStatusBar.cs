namespace Gizmox.WebGUI.Silverlight.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using Gizmox.WebGUI.Silverlight.State;

    #region Class :: BindableStatusBar 

    /// <summary>
    /// Represents a status bar control.
    /// </summary>
    public class BindableStatusBar : ItemsControl
    {
        #region C'Tor :: Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableStatusBar"/> class.
        /// </summary>
        public BindableStatusBar()
        {
            Gizmox.WebGUI.Silverlight.ThemeManager.ApplyTheme(this);
            BindingManager.SetDelegate(this, typeof(BindableStatusBarDelegate));
            // Panels come from the delegate. A bar with no child controls shows its own state as a
            // single item.
            this.SetBinding(ItemsSourceProperty, new Binding("Delegate.Controls"));
        }

        #endregion Methods

        #region Methods :: Public

        /// <summary>
        /// Creates or identifies the element used to display the specified item.
        /// </summary>
        /// <returns>The element that is used to display the specified item.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableStatusBarItem();
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="objItem">The item (Object) to check.</param>
        /// <returns>True if the specified item is (or is eligible to be) its own container; otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object objItem)
        {
            // Items that are already status bar items are used as they are, without a wrapper
            // container.
            return (objItem is BindableStatusBarItem);
        }
        #endregion Methods

        #region class BindableStatusBarDelegate
        
        /// <summary>
        /// BindableStatusBarDelegate
        /// </summary>
        public class BindableStatusBarDelegate : BindingDelegate
        {
            #region Properties :: Public

            /// <summary>
            /// Gets the controls.
            /// </summary>
            /// <value>The controls.</value>
            public IEnumerable Controls
            {
                get
                {
                    ControlState objState = this.State as ControlState;
                    if (objState != null)
                    {
                        // With no child panels, the bar's own state is listed, so the bar still
                        // shows its text as one panel.
                        if (objState.Controls.Count > 0)
                        {
                            return objState.Controls;
                        }
                        else
                        {
                            return new object[] { objState };
                        }
                    }

                    // A state that is not a ControlState yields an empty list, never null, for the
                    // items source.
                    return new object[0];
                }
            }
            
            #endregion Properties
            #region Methods :: Protected

            /// <summary>
            /// Called when [attribute change].
            /// </summary>
            /// <param name="strAttribute">The attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);

                // A "TX" change re-evaluates Controls, because the single-panel case shows the
                // bar's own text.
                if (strAttribute == "TX" || strAttribute == "Controls")
                {
                    this.OnPropertyChanged("Controls");
                }
            }

            #endregion Methods
        }

        #endregion Class :: BindableStatusBarDelegate
    }

    #endregion Class :: BindableStatusBar 
}
