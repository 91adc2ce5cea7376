/*
 * Hosts popups as items, wrapping each in a new BindablePopup container. A FormState item gets a
 * BindableDockPanel as content and is placed against the element that its "AT" attribute names; if
 * no such element is found, its size is bound instead. A mouse-down handler on the application
 * root visual clears every item when a click lands outside all popups, unless IgnoreClick was
 * called first. Preparing a container removes every BindablePopup item outside the new popup's
 * ParentPopup chain, and clearing a container fires FireClosed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Browser;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.App;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindablePopupsPanel : ItemsControl
    {
        #region Members

        /// <summary>
        /// Taken from the application's root visual in OnApplyTemplate; it is both the mouse event
        /// source and the reference point for hit testing.
        /// </summary>
        private FrameworkElement mobjRootElement;
        /// <summary>
        /// One-shot flag set by IgnoreClick; every root mouse-down resets it, so it spares the
        /// items from at most one clearing.
        /// </summary>
        private bool mblnIgnoreClick;

        #endregion

        #region Ctor...

        /// <summary>
        /// Initializes a new instance of the <see cref="BindablePopupsPanel"/> class.
        /// </summary>
        public BindablePopupsPanel()
        {
            ThemeManager.ApplyTheme(this);
        }

        #endregion

        #region Methods...

        #region Overrides...

        /// <summary>
        /// Each item gets a fresh BindablePopup, so the prepare and clear overrides below receive
        /// BindablePopup elements.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindablePopup();
        }

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mobjRootElement = (FrameworkElement)Application.Current.RootVisual;
            // Listening on the root visual lets clicks anywhere in the application reach
            // OnEveryMouseDown, not only clicks on this panel.
            mobjRootElement.MouseLeftButtonDown += OnEveryMouseDown;
        }

        /// <summary>
        /// Raises the event for Every mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="objArgs">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnEveryMouseDown(object sender, MouseButtonEventArgs objArgs)
        {
            // The position is taken relative to the root, so HitTest reports every element under
            // the click; hitting any BindablePopup counts as an inside click, which resets the
            // flag and returns without clearing.
            foreach (UIElement objElement in mobjRootElement.HitTest(objArgs.GetPosition(mobjRootElement)))
            {
                if (objElement is BindablePopup)
                {
                    this.mblnIgnoreClick = false;
                    return;
                }
            }

            //if hit was outside of popup and outside the state machine (which will raise OutsideClick) clear items
            if (!mblnIgnoreClick)
            {
                this.Items.Clear();
            }

            // Resetting here limits the effect of IgnoreClick to a single click.
            this.mblnIgnoreClick = false;
        }

        #endregion


        #region Implementation...

        internal void IgnoreClick()
        {
            this.mblnIgnoreClick = true;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            BindablePopup objPopup = element as BindablePopup;
            if (objPopup != null)
            {
                // Opened fires before the content and placement are set up.
                objPopup.FireOpened();
                FormState objState = item as FormState;
                if (objState != null)
                {
                   

                    BindableDockPanel objContent = new BindableDockPanel();
                    
                    objContent.DataContext = item;

                    FrameworkElement objParentControl;
                    string strAlignTo;
                    // The "AT" value is looked up as a state id in the session and then mapped to
                    // its live element.
                    strAlignTo = objState.GetAttribute("AT");
                    ElementState objParentState = App.Session.GetStateById(strAlignTo);
                    objParentControl = Gizmox.WebGUI.Silverlight.State.Session.GetElementByState(objParentState);
                    if (objParentControl != null)
                    {
                        string strAlignToPoint = objState.GetAttribute("ATP");
                        
                        // The position is left as NaN and only the state's Width and Height are
                        // passed; the mode is Bottom|Right whatever "ATP" holds.
                        objPopup.SetParameters(objParentControl, GetPlacementMode(strAlignToPoint), new Rect(double.NaN, double.NaN, objState.Width, objState.Height));
                    }
                    else
                    {
                        // With no element to align to, the popup's Height and Width follow the
                        // "Height" and "Width" binding paths instead.
                        objPopup.SetBinding(FrameworkElement.HeightProperty, new Binding("Height"));
                        objPopup.SetBinding(FrameworkElement.WidthProperty, new Binding("Width"));
                    }
                    objPopup.Content = objContent;
                }

                // Runs for every prepared popup, whether or not its item was a FormState.
                ClearInvalidPopups(objPopup);
            }
        }

        private BindablePlacementMode GetPlacementMode(string strAlignTo)
        {            
            // The argument is not read, so every popup gets the same placement.
            return BindablePlacementMode.Bottom | BindablePlacementMode.Right;
        }

        /// <summary>
        /// Example: if C.ParentPopup is B and B.ParentPopup is A, then A, B and C are kept and any
        /// other item that is itself a BindablePopup is removed; items of other types, such as
        /// FormState, are never removed here.
        /// </summary>
        public void ClearInvalidPopups(BindablePopup objPopup)
        {
            List<BindablePopup> objPopupsToSave = new List<BindablePopup>();
            BindablePopup objCurrPopup = objPopup;
            while (objCurrPopup != null)
            {
                objPopupsToSave.Add(objCurrPopup);
                objCurrPopup = objCurrPopup.ParentPopup;
            }
            List<BindablePopup> objPopupsToRemove = new List<BindablePopup>();
            foreach (object item in Items)
            {
                if (item is BindablePopup)
                {
                    BindablePopup objToRemove = item as BindablePopup;
                    if (!objPopupsToSave.Contains(objToRemove))
                    {
                        objPopupsToRemove.Add(objToRemove);
                    }                    
                }
            }

            // Removal is done in a separate loop so that Items is not changed while it is being
            // enumerated.
            foreach (BindablePopup itm in objPopupsToRemove)
            {
                Items.Remove(itm);
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            BindablePopup objPopup = element as BindablePopup;
            if (objPopup != null)
            {
                // Pairs with FireOpened in PrepareContainerForItemOverride, so each cleared popup
                // reports closing.
                objPopup.FireClosed();
            }
        }

        #endregion

        /// <summary>
        /// Compares PlacementTarget by reference and stops at the first match.
        /// </summary>
        public bool HasActivePopup(FrameworkElement objTarget)
        {   

            // Only BindablePopup items are considered; other items are skipped.
            foreach (BindablePopup objPopup in Items.OfType<BindablePopup>()) 
            {
                if (objPopup.PlacementTarget == objTarget)
                {
                    return true;
                
                }

            }
            return false;
        }
        /// <summary>
        /// Returns the first BindablePopup item whose PlacementTarget is this exact element, or
        /// null if there is none.
        /// </summary>
        internal BindablePopup GetActivePopup(FrameworkElement objPlacementTarget)
        {
            foreach (BindablePopup objPopup in Items.OfType<BindablePopup>()) 
            {
                if (objPopup.PlacementTarget == objPlacementTarget)
                { 
                    return objPopup;                
                }

            }
            return null;
        }

        #endregion
    }
}
