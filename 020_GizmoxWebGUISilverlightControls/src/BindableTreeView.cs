/*
 * Shows a tree of items bound to the state's "Components" collection. Each item is wrapped in a
 * BindableTreeViewItem at level 0 and tracked in a list of root items. A single selected item is
 * kept. SetSelected moves the selection and sends an "Action" event to the server when an item
 * becomes newly selected. Keyboard handling goes through that selected item: Enter or Space
 * toggles its check state, and arrow, NumPad, Home, End and page keys call its Move methods on key
 * up. Focus changes are passed to the selected item, and a left click focuses the tree.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Collections.Generic;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Bindable TreeView.
    /// </summary>
    [TemplateTheme("TreeViewStyle")]
    public class BindableTreeView
        : BindableItemsControl, ITabableControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the BindableTreeView class.
        /// </summary>
        public BindableTreeView()
        {
            this.DefaultStyleKey = typeof(BindableTreeView);
            ThemeManager.ApplyTheme(this);
            RTLSupport.SetIsLayout(this);
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// The one selected item, or null. Only SetSelected writes it.
        /// </summary>
        private BindableTreeViewItem mobjSelectedTreeViewItem = null;
        /// <summary>
        /// Root-level containers only. They are added when prepared and removed when cleared, so
        /// the list follows the generated containers.
        /// </summary>
        private List<BindableTreeViewItem> mobjLogicalChildren = new List<BindableTreeViewItem>();
        #endregion
        static BindableTreeView()
        {
            // Registered with FrameworkElement as the owner type and no metadata, so its default
            // value is 0.
            IndentWidthProperty = DependencyProperty.Register("IndentWidth", typeof(Double), typeof(FrameworkElement), null);
        }
        #region Overriden Methods

        /// <summary>
        /// Tells the selected item that the tree lost focus, so it can change how it shows its
        /// selection.
        /// </summary>
        protected override void OnLostFocus(object sender, RoutedEventArgs e)
        {
            base.OnLostFocus(sender, e);
            if (this.mobjSelectedTreeViewItem != null)
                this.mobjSelectedTreeViewItem.SetUnfocused();
        }

        protected override void OnGotFocus(object sender, RoutedEventArgs e)
        {
            base.OnGotFocus(sender, e);
            if (this.mobjSelectedTreeViewItem != null)
                this.mobjSelectedTreeViewItem.SetFocused();
        }
        /// <summary>
        /// Instructs the framework to the Apply template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Border and background are applied only when the template supplies "BorderElement";
            // the font always goes on the tree itself.
            Border objBorderElement = GetTemplateChild("BorderElement") as Border;
            if (objBorderElement != null)
            {
                BindingManager.ApplyBorder(objBorderElement);
                BindingManager.ApplyBackground(objBorderElement);
            }

            BindingManager.ApplyFont(this);
        }
        /// <summary>
        /// Applies the bindings to the control.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            
            // The roots come from the "Components" path of the bound state.
            Binding objBinding = new Binding();
            objBinding.Path = new PropertyPath("Components");
            this.SetBinding(ItemsControl.ItemsSourceProperty, objBinding);
        }
        /// <summary>
        /// Creates a new TreeViewItem container.
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableTreeViewItem();
        }
        /// <summary>
        /// Prepares the element for the TreeViewItem.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="item"></param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            BindableTreeViewItem objTreeViewItem = element as BindableTreeViewItem;
            if (objTreeViewItem != null)
            {
                // Containers prepared here are roots, so the level is 0 and the parent is this
                // tree.
                objTreeViewItem.TreeParent = this;
                objTreeViewItem.TreeLevel = 0;
                objTreeViewItem.Bind();

                // An item that arrives already selected becomes the tree's selection. SetSelected
                // raises no event in that case, because the item's IsSelected is already true.
                if (objTreeViewItem.IsSelected)
                    this.SetSelected(objTreeViewItem);

                this.mobjLogicalChildren.Add(objTreeViewItem);
            }
        }
        /// <summary>
        /// Clears the ContainerForItem.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="item"></param>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            // Without this removal, recycled or removed containers would stay in LogicalChildren.
            base.ClearContainerForItemOverride(element, item);
            BindableTreeViewItem objTreeViewItem = element as BindableTreeViewItem;
            if (objTreeViewItem != null)
                this.mobjLogicalChildren.Remove(objTreeViewItem);
        }

        protected virtual void OnSelectedItemChanged()
        {
            // No event is sent before the control is bound.
            if (!BindingManager.IsBinded(this))
                return;

            bool blnKeyDown = false;
            bool blnDblClick = false;

            Event objEvent = BindingManager.CreateEvent(this.mobjSelectedTreeViewItem, "Action");
            // Both flags are false here, so the Action property is always "Click".
            objEvent.SetProperty("Action", blnKeyDown ? "Keyboard" : blnDblClick ? "DoubleClick" : "Click");
            BindingManager.RaiseEvents();
        }
        /// <summary>
        /// Handles key down events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            // Enter and Space toggle the check state of the selected item, and only on key down.
            if (e.Key == Key.Enter || e.Key == Key.Space)
            {
                if (this.mobjSelectedTreeViewItem != null)
                {
                    this.mobjSelectedTreeViewItem.IsChecked = !this.mobjSelectedTreeViewItem.IsChecked;
                }
            }
        }
        /// <summary>
        /// Handles key up events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnKeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(sender, e);

            // Navigation keys act only when an item is selected; other keys are ignored.
            if (this.mobjSelectedTreeViewItem != null)
            {
                if (e.Key == Key.Left || e.Key == Key.NumPad4)
                {
                    this.mobjSelectedTreeViewItem.MoveLeft();
                }
                else if (e.Key == Key.Right || e.Key == Key.NumPad6)
                {
                    this.mobjSelectedTreeViewItem.MoveRight();
                }
                else if (e.Key == Key.Up || e.Key == Key.NumPad8)
                {
                    this.mobjSelectedTreeViewItem.MoveUp();
                }
                else if (e.Key == Key.Down || e.Key == Key.NumPad2)
                {
                    this.mobjSelectedTreeViewItem.MoveDown();
                }
                else if (e.Key == Key.Home)
                {
                    this.mobjSelectedTreeViewItem.MoveHome();
                }
                else if (e.Key == Key.End)
                {
                    this.mobjSelectedTreeViewItem.MoveEnd();
                }
                else if (e.Key == Key.PageUp)
                {
                    this.mobjSelectedTreeViewItem.MovePageUp();
                }
                else if (e.Key == Key.PageDown)
                {
                    this.mobjSelectedTreeViewItem.MovePageDown();
                }
            }
        }

        protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(sender, e);

            // Focuses the tree so that later key events reach OnKeyDown and OnKeyUp.
            this.Focus();
        }

        #endregion

        /// <summary>
        /// Does nothing when the same item is selected again. Otherwise it clears the previous
        /// item's selection and stores the new one. It then sets the flag and raises the event only
        /// if the new item is not already selected.
        /// </summary>
        internal void SetSelected(BindableTreeViewItem objTreeViewItem)
        {
            if (this.mobjSelectedTreeViewItem != objTreeViewItem)
            {
                if (this.mobjSelectedTreeViewItem != null)
                    this.mobjSelectedTreeViewItem.IsSelectedInternal = false;

                this.mobjSelectedTreeViewItem = objTreeViewItem;

                if (!mobjSelectedTreeViewItem.IsSelected)
                {
                    objTreeViewItem.IsSelectedInternal = true;
                    this.OnSelectedItemChanged();
                }
            }
        }
        #region Public Properties

        /// <summary>
        /// Exposed inside the assembly; the returned list is the live field, not a copy.
        /// </summary>
        internal List<BindableTreeViewItem> LogicalChildren
        {
            get { return this.mobjLogicalChildren; }
        }
        /// <summary>
        /// Get the selected item.
        /// </summary>
        public object SelectedItem
        {
            get { return this.mobjSelectedTreeViewItem; }
        }
        /// <summary>
        /// Gets or sets the indent width.
        /// </summary>
        public Double IndentWidth
        {
            get { return (Double)this.GetValue(IndentWidthProperty); }
            set { this.SetValue(IndentWidthProperty, value); }
        }
        /// <summary>
        /// The token dependency property to determine the indent width.
        /// </summary>
        public static readonly DependencyProperty IndentWidthProperty;
        #endregion
        // ITabableControl Members

        bool ITabableControl.Enabled()
        {
            // Always reports the tree as available for tabbing.
            return true;
        }

        void ITabableControl.Focus()
        {
            base.Focus();
        }
    }
}
