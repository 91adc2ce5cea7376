/*
 * A status bar that shows one item per text string produced by its binding delegate. ApplyBindings
 * installs BindableStatusBarDelegate and binds ItemsSource to that delegate's Controls property.
 * Each item is wrapped in a BindableStatusBarItem unless it already is one. Controls yields the TX
 * text of each child control state, or the bar's own TX text when it has no children, and it is
 * re-read when TX or Controls changes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Data;
using Gizmox.WebGUI.Silverlight.State;
using System.Collections;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateThemeAttribute(new string[] { "StatusBarStyle" })]
    public class BindableStatusBar : BindableItemsControl
    {

        #region Constructors
        public BindableStatusBar()
        {

            this.DefaultStyleKey = typeof(BindableStatusBar);
            ThemeManager.ApplyTheme(this);   

        }
        #endregion

        #region Methods

        /// <summary>
        /// Override this method in order to apply the template on this element.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BindingManager.ApplyFont(this);
        }
        /// <summary>
        /// Apply bindings to this controller.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Set the delegate
            BindingManager.SetDelegate(this, typeof(BindableStatusBarDelegate));
            this.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Delegate.Controls"));

        }


        #endregion

        #region Properties
        #endregion

        #region Methods

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableStatusBarItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BindableStatusBarItem;
        }
        #endregion

        public class BindableStatusBarDelegate : BindingDelegate
        {
            #region Private Members
            #endregion

            #region Properties
            /// <summary>
            /// A new collection is built on every read. For example, two child states with TX
            /// values Ready and missing give a two-item list of Ready and an empty string. A bar
            /// with no children gives a one-item array holding its own TX, and a state that is not
            /// a ControlState gives an empty array.
            /// </summary>
            public IEnumerable Controls
            {
                get
                {
                    string strText = string.Empty;
                    List<string> lstStrings = new List<string>();
                    ControlState objControlState = this.State as ControlState;
                    if (objControlState != null)
                    {

                        if (objControlState.Controls.Count > 0)
                        {

                            foreach (ControlState objChildControl in objControlState.Controls)
                            {

                                // Get text.
                                strText = objChildControl.GetAttribute("TX", "");
                                lstStrings.Add(strText);
                            }

                            return lstStrings;
                        }
                        else
                        {
                            // With no child panels, the bar's own text becomes its single item, so
                            // a plain status bar still shows its text.
                            return new object[] { objControlState.GetAttribute("TX", "") };
                        }
                    }

                    return new object[0];
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Attribute change event handler
            /// </summary>
            /// <param name="strAttribute"></param>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                // Controls is recomputed as a whole, so a change to the bar's text or to its child
                // list raises a change for the entire collection and the items source is read
                // again.
                if (strAttribute == "TX" || strAttribute == "Controls")
                {
                    OnPropertyChanged("Controls");
                }
            }
            #endregion
        }
    }
}
