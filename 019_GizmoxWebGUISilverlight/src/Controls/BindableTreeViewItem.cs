namespace Gizmox.WebGUI.Silverlight.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using System.Windows.Input;

    #region Class :: BindableTreeViewItem 

    /// <summary>
    /// Represents a treeview item.
    /// </summary>
    public class BindableTreeViewItem : BindableHeaderedItemsControl
    {
        #region C'Tor :: Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableTreeViewItem"/> class.
        /// </summary>
        public BindableTreeViewItem()
        {
            Gizmox.WebGUI.Silverlight.ThemeManager.ApplyTheme(this);
            // The data context is cleared before the delegate is attached, so no context inherited
            // from the parent tree is used for the bindings that follow.
            this.DataContext = null;
            // The delegate wraps this item's server state, and the bindings below read it through
            // the "Delegate" path.
            BindingManager.SetDelegate(this, typeof(BindableTreeViewItemDelegate));
            // Child items come from the component list of the server state, so each child becomes
            // another container from GetContainerForItemOverride.
            this.SetBinding(ItemsSourceProperty, new System.Windows.Data.Binding("Components"));
            this.SetBinding(ToolTipService.ToolTipProperty, new System.Windows.Data.Binding("ToolTip"));
            // The header is bound to the delegate itself, so the header template can reach Text,
            // Image and the other delegate properties directly.
            this.SetBinding(HeaderProperty, new System.Windows.Data.Binding("Delegate"));
            // These bindings mirror server state into the dependency properties below, and their
            // change callbacks drive the visual states and the events sent back.
            this.SetBinding(HasItemsProperty, new System.Windows.Data.Binding("Delegate.HasItems"));
            this.SetBinding(IsSelectedProperty, new System.Windows.Data.Binding("Delegate.IsSelected"));
            this.SetBinding(IsExpandedProperty, new System.Windows.Data.Binding("Delegate.IsExpanded"));
            // IsLoaded is bound even though it is private, so a node the server already filled is
            // not asked to load again on first expand.
            this.SetBinding(IsLoadedProperty, new System.Windows.Data.Binding("Delegate.IsLoaded"));
            this.SetBinding(IsCheckedProperty, new System.Windows.Data.Binding("Delegate.IsChecked"));
            this.SetBinding(HasCheckBoxProperty, new System.Windows.Data.Binding("Delegate.HasCheckBox"));
        }

        #endregion Ctor

        #region Properties :: Public

        /// <summary>
        /// Gets HasCheckBox.
        /// </summary>
        /// <value>HasCheckBox.</value>
        public bool HasCheckBox
        {
            get
            {
                return (bool)GetValue(HasCheckBoxProperty);
            }
        }

        /// <summary>
        /// Gets HasItems.
        /// </summary>
        /// <value>HasItems.</value>
        public bool HasItems
        {
            get
            {
                return (bool)GetValue(HasItemsProperty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BindableTreeViewItem"/> is checked.
        /// </summary>
        /// <value>Is checked </value>
        public bool? IsChecked
        {
            get
            {
                return (bool?)GetValue(IsCheckedProperty);
            }

            set
            {
                this.SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets IsExpanded.
        /// </summary>
        /// <value>IsExpanded.</value>
        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }

            set
            {
                this.SetValue(IsExpandedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets IsLoaded.
        /// </summary>
        /// <value>IsLoaded.</value>
        private bool IsLoaded
        {
            get
            {
                return (bool)GetValue(IsLoadedProperty);
            }

            set
            {
                this.SetValue(IsLoadedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets IsSelected.
        /// </summary>
        /// <value>IsSelected.</value>
        public bool IsSelected
        {
            // Reading returns the bound selection state.
            get
            {
                return this.IsSelectedInternal;
            }

            // Setting false does nothing; an item loses selection only when the tree view selects
            // another item. Setting true goes through the tree view so that only one item is
            // selected at a time.
            set
            {
                if (value)
                {
                    this.SetSelected();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this treeview is selected internal.
        /// </summary>
        /// <value>Is selected internal.</value>
        internal bool IsSelectedInternal
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }

            set
            {
                this.SetValue(IsSelectedProperty, value);
            }
        }

        #endregion Properties

        #region Methods :: Public

        /// <summary>
        /// Creates or identifies the element used to display the specified item.
        /// </summary>
        /// <returns>The element that is used to display the specified item.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableTreeViewItem();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application 
        /// code or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, 
        /// this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each template part is optional, so a theme without a part only loses that behaviour.
            // Every handler and storyboard use below checks for null.
            this.mobjHeader = this.GetTemplateChild("ELEMENT_ItemHeader") as ContentPresenter;
            if (this.mobjHeader != null)
            {
                this.mobjHeader.MouseLeftButtonDown += this.OnHeaderMouseButtonDown;
                this.mobjHeader.MouseEnter += this.OnMouseEnter;
                this.mobjHeader.MouseLeave += this.OnMouseLeave;
                // The header is marked as content for right-to-left layout support.
                RTLSupport.SetIsContent(this.mobjHeader);
            }

            FrameworkElement objExpanderHit = this.GetTemplateChild("ELEMENT_ExpanderHit") as FrameworkElement;
            if (objExpanderHit != null)
            {
                objExpanderHit.MouseLeftButtonDown += this.OnExpanderMouseLeftButtonDown;
            }

            Panel objRoot = this.GetTemplateChild("ELEMENT_Root") as Panel;
            if (objRoot != null)
            {
                // The storyboards are looked up by key in the root panel resources of the theme
                // template. A missing key leaves the field null and the matching state change is
                // skipped.
                this.mobjExpandedState = objRoot.Resources["Expanded State"] as Storyboard;
                this.mobjCollapsedState = objRoot.Resources["Collapsed State"] as Storyboard;
                this.mobjVisibleExpanderState = objRoot.Resources["Visible Expander State"] as Storyboard;
                this.mobjHiddenExpanderState = objRoot.Resources["Hidden Expander State"] as Storyboard;
                this.mobjSelectedState = objRoot.Resources["Selected State"] as Storyboard;
                this.mobjUnselectedState = objRoot.Resources["Unselected State"] as Storyboard;
                this.mobjMouseOverState = objRoot.Resources["MouseOver State"] as Storyboard;
                this.mobjNormalState = objRoot.Resources["Normal State"] as Storyboard;
                // The visuals are brought in line with the current bound values, because those
                // values may have arrived before the template existed.
                this.OnUpdateExpander(this.HasItems);
                this.UpdateSelectedVisual(this.IsSelected);
            }

            // This panel hosts the child containers. FirstChild and LastChild return null while it
            // is missing, which stops keyboard navigation into children.
            this.mobjItems = this.GetTemplateChild("ELEMENT_ItemsRoot") as Panel;
            this.mobjCheckbox = this.GetTemplateChild("ELEMENT_ItemCheckBox") as CheckBox;
            if (this.mobjCheckbox != null)
            {
                this.mobjCheckbox.Checked += this.mobjCheckbox_Checked;
                this.mobjCheckbox.Unchecked += this.mobjCheckbox_Unchecked;
            }

            // The check box is synced last, after its handlers are attached, so setting its
            // initial state here raises Checked/Unchecked and writes IsChecked back to the same
            // value.
            this.UpdateCheckBoxStatus();
        }

        /// <summary>
        /// Called when the check box changes its state.
        /// </summary>
        /// <param name="bitOldValue">If set to<c>true</c> [bit old value].</param>
        /// <param name="bitNewValue">If set to <c>true</c> [bit new value].</param>
        protected virtual void OnHasCheckBoxChanged(bool bitOldValue, bool bitNewValue)
        {
            this.UpdateCheckBoxStatus();
        }

        /// <summary>
        /// Called when the items changes its state.
        /// </summary>
        /// <param name="objOldValue">The obj old value.</param>
        /// <param name="objNewValue">The obj new value.</param>
        protected virtual void OnHasItemsChanged(object objOldValue, object objNewValue)
        {
            this.OnUpdateExpander((bool)objNewValue);
        }

        /// <summary>
        /// Called when the checked change the IsChecded state.
        /// </summary>
        /// <param name="objOldValue">The obj old value.</param>
        /// <param name="objNewValue">The obj new value.</param>
        protected virtual void OnIsCheckedChanged(bool? objOldValue, bool? objNewValue)
        {
            this.UpdateCheckBoxStatus();

            // Nothing is sent to the server while binding is suspended, for example while server
            // values are being applied. This keeps server-driven changes from echoing back as
            // events.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                // The event is sent only when the value differs from the stored "C" attribute, so
                // a change that came from the server is not reported back.
                if (BindingManager.GetAttribute(this, "C", false) != objNewValue.Value)
                {
                    // The attribute is stored before the event is created, so a second change
                    // notification with the same value finds nothing new.
                    BindingManager.SetAttribute(this, "C", objNewValue.Value);
                    // The server receives "1" for checked and "0" otherwise.
                    State.Event objEvent = BindingManager.CreateEvent(this, "CheckedChange", true);

                    if (objNewValue == true)
                    {
                        objEvent.SetProperty("Value", "1");
                    }
                    else
                    {
                        objEvent.SetProperty("Value", "0");
                    }

                    // The event is flushed right away only when the item treats LinkClick as
                    // critical. Otherwise it stays queued until the next raise.
                    if (BindingManager.IsCriticalEvent(this, State.EventTypes.LinkClick))
                    {
                        BindingManager.RaiseEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Called when the items changes its state.
        /// </summary>
        /// <param name="objOldValue">The obj old value.</param>
        /// <param name="objNewValue">The obj new value.</param>
        protected virtual void OnIsExpandedChanged(object objOldValue, object objNewValue)
        {
            // Children are only shown or hidden; their containers stay in LogicalChildren, so
            // navigation still depends on IsExpanded.
            if ((bool)objNewValue)
            {
                if (this.mobjItems != null)
                {
                    this.mobjItems.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (this.mobjItems != null)
                {
                    this.mobjItems.Visibility = Visibility.Collapsed;
                }
            }

            // The expander glyph depends on both HasItems and IsExpanded, so it is refreshed after
            // either one changes.
            this.OnUpdateExpander(this.HasItems);
        }

        /// <summary>
        /// Called when IsSelected changes its state.
        /// </summary>
        /// <param name="objOldValue">The obj old value.</param>
        /// <param name="objNewValue">The obj new value.</param>
        protected virtual void OnIsSelectedChanged(object objOldValue, object objNewValue)
        {
            this.UpdateSelectedVisual((bool)objNewValue);
        }

        /// <summary>
        /// Called when the item is loaded
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnLoad(EventArgs e)
        {
            // Asks the server to fill the children on the first expand. RaiseEvents sends it at
            // once, because the expanded node has nothing to show until the reply arrives.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                BindingManager.CreateEvent(this, "FirstExpand");
                BindingManager.RaiseEvents();
            }
        }

        /// <summary>
        /// Called when the mouse enters.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        protected virtual void OnMouseEnter(object objSender, MouseEventArgs objEventArgs)
        {
            // Hover visuals are skipped for the selected item, so they never override the selected
            // state.
            if (!this.IsSelected)
            {
                if (this.mobjMouseOverState != null)
                {
                    this.mobjMouseOverState.Begin();
                }
            }
        }

        /// <summary>
        /// Called when the mouse leaves.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        protected virtual void OnMouseLeave(object objSender, MouseEventArgs objEventArgs)
        {
            if (!this.IsSelected)
            {
                if (this.mobjNormalState != null)
                {
                    this.mobjNormalState.Begin();
                }
            }
        }

        /// <summary>
        /// Prepares the specified element to display the specified item.
        /// </summary>
        /// <param name="objElement">Element used to display the specified item.</param>
        /// <param name="objItem">Specified item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject objElement, object objItem)
        {
            base.PrepareContainerForItemOverride(objElement, objItem);

            BindableTreeViewItem objTreeViewItem = objElement as BindableTreeViewItem;
            if (objTreeViewItem != null)
            {
                // The parent link is set here, when the container is prepared. TreeView, Siblings
                // and navigation all walk this link, so a container not yet prepared has no tree.
                objTreeViewItem.TreeParent = this;

                if (this.TreeView != null)
                {
                    // A child that arrives already selected from server state is registered with
                    // the tree view, so the view tracks it as the single selection.
                    if (objTreeViewItem.IsSelected)
                    {
                        this.TreeView.SetSelected(objTreeViewItem);
                    }
                }

                // LogicalChildren follows container order as prepared. Keyboard navigation relies
                // on this list, not on visual order.
                this.mobjLogicalChildren.Add(objTreeViewItem);
            }
        }
        
        /// <summary>
        /// Undoes the effects of the <see cref="M:System.Windows.Controls.ItemsControl.PrepareContainerForItemOverride(System.Windows.DependencyObject,System.Object)"/> method.
        /// </summary>
        /// <param name="objElement">Element used to display the specified item.</param>
        /// <param name="objItem">Specified item.</param>
        protected override void ClearContainerForItemOverride(DependencyObject objElement, object objItem)
        {
            base.ClearContainerForItemOverride(objElement, objItem);

            BindableTreeViewItem objTreeViewItem = objElement as BindableTreeViewItem;
            if (objTreeViewItem != null)
            {
                // Removing the cleared container keeps sibling and child lookups from returning
                // containers that are no longer shown.
                this.mobjLogicalChildren.Remove(objTreeViewItem);
            }
        }

        #endregion Methods

        #region Methods :: Private

        /// <summary>
        /// Handles the Checked event of the mobjCheckbox control.
        /// </summary>
        /// <param name="objSender">The source of the event.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void mobjCheckbox_Checked(object objSender, RoutedEventArgs objEventArgs)
        {
            this.IsChecked = true;
        }
         
        /// <summary>
        /// Handles the Unchecked event of the mobjCheckbox control.
        /// </summary>
        /// <param name="objSender">The source of the event.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void mobjCheckbox_Unchecked(object objSender, RoutedEventArgs objEventArgs)
        {
            this.IsChecked = false;
        }

        /// <summary>
        /// Called when expanding by mouse left button.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnExpanderMouseLeftButtonDown(object objSender, MouseButtonEventArgs objEventArgs)
        {
            // On the first click the node asks the server for its children and is marked loaded,
            // so the load event goes out only once. Later clicks only toggle.
            if (this.IsLoaded == false)
            {
                this.OnLoad(EventArgs.Empty);
                this.IsLoaded = true;
                this.IsExpanded = true;
            }
            else
            {
                this.IsExpanded = !this.IsExpanded;
            }
        }

        /// <summary>
        /// Called when the HasCheckBox changes its state.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnHasCheckBoxPropertyChanged(DependencyObject objSender, DependencyPropertyChangedEventArgs objEventArgs)
        {
            BindableTreeViewItem objBindableTreeViewItem = objSender as BindableTreeViewItem;
            if (objBindableTreeViewItem != null)
            {
                objBindableTreeViewItem.OnHasCheckBoxChanged((bool)objEventArgs.OldValue, (bool)objEventArgs.NewValue);
            }
        }

        /// <summary>
        /// Called when the HasItems changes its state.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnHasItemsPropertyChanged(DependencyObject objSender, DependencyPropertyChangedEventArgs objEventArgs)
        {
            BindableTreeViewItem objBindableTreeViewItem = objSender as BindableTreeViewItem;
            if (objBindableTreeViewItem != null)
            {
                objBindableTreeViewItem.OnHasItemsChanged(objEventArgs.OldValue, objEventArgs.NewValue);
            }
        }
        
        /// <summary>
        /// Called when the mouse button pressed.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnHeaderMouseButtonDown(object objSender, MouseButtonEventArgs objEventArgs)
        {
            // Clicking an item that is already selected does not select it again.
            if (this.IsSelectedInternal == false)
            {
                this.SetSelected();
            }
        }

        /// <summary>
        /// Called when the IsChecked changes its state.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsCheckedPropertyChanged(DependencyObject objSender, DependencyPropertyChangedEventArgs objEventArgs)
        {
            BindableTreeViewItem objBindableTreeViewItem = objSender as BindableTreeViewItem;
            if (objBindableTreeViewItem != null)
            {
                objBindableTreeViewItem.OnIsCheckedChanged((bool?)objEventArgs.OldValue, (bool?)objEventArgs.NewValue);
            }
        }

        /// <summary>
        /// Called when the IsExpanded changes its state.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsExpandedPropertyChanged(DependencyObject objSender, DependencyPropertyChangedEventArgs objEventArgs)
        {
            BindableTreeViewItem objBindableTreeViewItem = objSender as BindableTreeViewItem;
            if (objBindableTreeViewItem != null)
            {
                objBindableTreeViewItem.OnIsExpandedChanged(objEventArgs.OldValue, objEventArgs.NewValue);
            }
        }

        /// <summary>
        /// Called when the IsSelected changes its state.
        /// </summary>
        /// <param name="objSender">The obj sender.</param>
        /// <param name="objEventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsSelectedPropertyChanged(DependencyObject objSender, DependencyPropertyChangedEventArgs objEventArgs)
        {
            BindableTreeViewItem objBindableTreeViewItem = objSender as BindableTreeViewItem;
            if (objBindableTreeViewItem != null)
            {
                objBindableTreeViewItem.OnIsSelectedChanged(objEventArgs.OldValue, objEventArgs.NewValue);
            }
        }
        
        /// <summary>
        /// Called when HasItems changed.
        /// </summary>
        /// <param name="bitHasItems">if set to <c>true</c> then has items.</param>
        private void OnUpdateExpander(bool bitHasItems)
        {
            // With no items the expander is hidden and the expanded or collapsed states are not
            // played, whatever IsExpanded holds.
            if (bitHasItems)
            {
                if (this.mobjVisibleExpanderState != null)
                {
                    this.mobjVisibleExpanderState.Begin();
                }

                if (this.IsExpanded)
                {
                    if (this.mobjExpandedState != null)
                    {
                        this.mobjExpandedState.Begin();
                    }
                }
                else
                {
                    if (this.mobjCollapsedState != null)
                    {
                        this.mobjCollapsedState.Begin();
                    }
                }
            }
            else
            {
                if (this.mobjHiddenExpanderState != null)
                {
                    this.mobjHiddenExpanderState.Begin();
                }
            }
        }

        /// <summary>
        /// Updates the check box status.
        /// </summary>
        private void UpdateCheckBoxStatus()
        {
            if (this.mobjCheckbox != null)
            {
                // IsChecked is pushed to the check box even while it is hidden, so showing it
                // later shows the current value.
                this.mobjCheckbox.Visibility = this.HasCheckBox ? Visibility.Visible : Visibility.Collapsed;
                this.mobjCheckbox.IsChecked = this.IsChecked;
            }
        }

        /// <summary>
        /// Updates the selected visual.
        /// </summary>
        /// <param name="blnSelected">if set to <c>true</c> then selected.</param>
        private void UpdateSelectedVisual(bool blnSelected)
        {
            if (blnSelected)
            {
                if (this.mobjSelectedState != null)
                {
                    this.mobjSelectedState.Begin();
                }
            }
            else
            {
                if (this.mobjUnselectedState != null)
                {
                    this.mobjUnselectedState.Begin();
                }
            }
        }
        
        #endregion Methods

        #region Methods :: Internal

        /// <summary>
        /// Selects this tree view item.
        /// </summary>
        internal void SetSelected()
        {
            // An item with no tree view ancestor cannot be selected, and the call does nothing.
            BindableTreeView objTreeView = this.TreeView;
            if (objTreeView != null)
            {
                objTreeView.SetSelected(this);
            }
        }
        
        /// <summary>
        /// Collapses this instance.
        /// </summary>
        internal void Collapse()
        {
            this.IsExpanded = false;
        }

        /// <summary>
        /// Expands this instance.
        /// </summary>
        internal void Expand()
        {
            // Same loading rule as an expander click. The difference is that an already loaded
            // node is only expanded, never collapsed.
            if (this.IsLoaded == false)
            {
                this.OnLoad(EventArgs.Empty);
                this.IsLoaded = true;
                this.IsExpanded = true;
            }
            else
            {
                this.IsExpanded = true;
            }
        }

        /// <summary>
        /// Moves to the left.
        /// </summary>
        internal void MoveLeft()
        {
            // Left collapses an expanded node. On a collapsed node it moves to the parent item,
            // and it does nothing at a root item whose parent is the tree view.
            if (this.IsExpanded)
            {
                this.Collapse();
            }
            else
            {
                if (this.TreeParent != null && this.TreeParent is BindableTreeViewItem)
                {
                    (this.TreeParent as BindableTreeViewItem).SetSelected();
                }
            }
        }

        /// <summary>
        /// Moves to the right.
        /// </summary>
        internal void MoveRight()
        {
            // Right expands a collapsed node. On an expanded node it moves to the first child, if
            // there is one.
            if (!this.IsExpanded)
            {
                this.Expand();
            }
            else
            {
                if (this.FirstChild != null)
                {
                    this.FirstChild.SetSelected();
                }
            }
        }

        /// <summary>
        /// Moves up and returns the selctor item.
        /// </summary>
        /// <returns>BindableTreeViewItem.</returns>
        internal BindableTreeViewItem MoveUp()
        {
            // Up lands on the deepest visible descendant of the previous sibling, or on the
            // sibling itself when that is collapsed. With no previous sibling it moves to the
            // parent item. It returns null at the first root item.
            if (this.PreviousSibling != null)
            {
                this.PreviousSibling.LastVisibleChild.SetSelected();
                return this.PreviousSibling.LastVisibleChild;
            }
            else
            {
                if (this.TreeParent != null && this.TreeParent is BindableTreeViewItem)
                {
                    (this.TreeParent as BindableTreeViewItem).SetSelected();
                    return this.TreeParent as BindableTreeViewItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Moves down and returns the selcted item.
        /// </summary>
        /// <returns>BindableTreeViewItem.</returns>
        internal BindableTreeViewItem MoveDown()
        {
            // Down enters the first child only when the node is expanded. Otherwise it goes to the
            // next sibling, or climbs to the nearest ancestor that has a next sibling. It returns
            // null at the last visible item.
            if (this.FirstChild != null && this.IsExpanded)
            {
                this.FirstChild.SetSelected();
                return this.FirstChild;
            }
            else if (this.NextSibling != null)
            {
                this.NextSibling.SetSelected();
                return this.NextSibling;
            }
            else
            {
                BindableTreeViewItem current = this;
                BindableTreeViewItem next = null;

                // The climb stops at a root item, because its TreeParent is the tree view rather
                // than an item.
                while (current.TreeParent != null && current.TreeParent is BindableTreeViewItem && next == null)
                {
                    if ((current.TreeParent as BindableTreeViewItem).NextSibling != null)
                    {
                        next = (current.TreeParent as BindableTreeViewItem).NextSibling;
                        if (next != null)
                        {
                            next.SetSelected();
                            return next;
                        }
                    }
                    else
                    {
                        current = current.TreeParent as BindableTreeViewItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Moves to the home.
        /// </summary>
        internal void MoveHome()
        {
            // Moves to the first root item of the tree view.
            this.TreeView.LogicalChildren[0].SetSelected();
        }

        /// <summary>
        /// Moves to the end.
        /// </summary>
        internal void MoveEnd()
        {
            int iCount = this.TreeView.LogicalChildren.Count;
            if (iCount > 0)
            {
                // Moves to the deepest visible descendant of the last root item.
                this.TreeView.LogicalChildren[iCount - 1].LastVisibleChild.SetSelected();
            }
        }

        /// <summary>
        /// Moves the page down.
        /// </summary>
        internal void MovePageDown()
        {
            BindableTreeViewItem current = this;
            // One page is ten steps. It stops early when a move returns null at either end of the
            // tree. For example, three items from the end, only three moves happen.
            for (int iCounter = 0; current != null && iCounter < 10; iCounter++)
            {
                 current = current.MoveDown();
            }
        }

        /// <summary>
        /// Moves the page up.
        /// </summary>
        internal void MovePageUp()
        {
            BindableTreeViewItem current = this;
            for (int iCounter = 0; current != null && iCounter < 10; iCounter++)
            {
                current = current.MoveUp();
            }
        }
        #endregion Methods

        #region Consts

        /// <summary>
        /// Identifies the HasItems dependency property.
        /// </summary>
        public static readonly DependencyProperty HasItemsProperty =
            DependencyProperty.Register("HasItems", typeof(bool), typeof(BindableTreeViewItem), new PropertyChangedCallback(OnHasItemsPropertyChanged));

        /// <summary>
        /// Identifies the IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(BindableTreeViewItem), new PropertyChangedCallback(OnIsSelectedPropertyChanged));

        /// <summary>
        /// Identifies the IsExpanded dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(BindableTreeViewItem), new PropertyChangedCallback(OnIsExpandedPropertyChanged));

        /// <summary>
        /// Identifies the IsLoaded dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLoadedProperty =
            DependencyProperty.Register("IsLoaded", typeof(bool), typeof(BindableTreeViewItem), null);

        /// <summary>
        /// Identifies the HasCheckBox dependency property.
        /// </summary>
        public static readonly DependencyProperty HasCheckBoxProperty =
           DependencyProperty.Register("HasCheckBox", typeof(bool), typeof(BindableTreeViewItem), new PropertyChangedCallback(OnHasCheckBoxPropertyChanged));

        /// <summary>
        /// Identifies the IsChecked dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
           DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BindableTreeViewItem), new PropertyChangedCallback(OnIsCheckedPropertyChanged));
        
        #endregion Consts

        #region Members

        /// <summary>
        /// Holds either a BindableTreeViewItem or, for root items, a BindableTreeView.
        /// </summary>
        private object mobjParent;
        private ContentPresenter mobjHeader;
        private Panel mobjItems;
        private CheckBox mobjCheckbox;
        List<BindableTreeViewItem> mobjLogicalChildren = new List<BindableTreeViewItem>();

        private Storyboard mobjExpandedState;
        private Storyboard mobjCollapsedState;
        private Storyboard mobjVisibleExpanderState;
        private Storyboard mobjHiddenExpanderState;
        private Storyboard mobjSelectedState;
        private Storyboard mobjMouseOverState;
        private Storyboard mobjNormalState;
        private Storyboard mobjUnselectedState;
        #endregion Members

        #region Tree Properties

        internal object TreeParent
        {
            get { return this.mobjParent; }
            set { this.mobjParent = value; }
        }

        internal List<BindableTreeViewItem> LogicalChildren
        {
            get { return this.mobjLogicalChildren; }
        }

        internal BindableTreeViewItem FirstChild
        {
            get 
            {
                if (this.mobjItems != null && this.LogicalChildren.Count > 0)
                {
                    return this.LogicalChildren[0];
                }

                return null;
            }
        }
        
        internal BindableTreeViewItem LastChild
        {
            get
            {
                if (this.mobjItems != null && this.LogicalChildren.Count > 0)
                {
                    return this.LogicalChildren[this.LogicalChildren.Count - 1];
                }

                return null;
            }
        }

        internal List<BindableTreeViewItem> Siblings
        {
            get
            {
                if (this.TreeParent != null)
                {
                    if (this.TreeParent is BindableTreeViewItem)
                    {
                        return (this.TreeParent as BindableTreeViewItem).LogicalChildren;
                    }
                    else
                    {
                        // When the parent is not an item, it is taken to be the tree view, so root
                        // items are siblings within the tree view's LogicalChildren.
                        return (this.TreeParent as BindableTreeView).LogicalChildren;
                    }
                }

                return null;
            }
        }

        internal BindableTreeViewItem NextSibling
        {
            get
            {
                if (this.Siblings != null)
                {
                    int iIndex = this.Siblings.IndexOf(this);
                    // IndexOf returns -1 when this item is not in the list. In that case
                    // NextSibling returns the first sibling and PreviousSibling returns null.
                    if (iIndex < this.Siblings.Count - 1)
                    {
                        return this.Siblings[iIndex + 1];
                    }

                    return null;
                }

                return null;
            }
        }

        internal BindableTreeViewItem PreviousSibling
        {
            get
            {
                if (this.Siblings != null)
                {
                    int iIndex = this.Siblings.IndexOf(this);
                    if (iIndex > 0)
                    {
                        return this.Siblings[iIndex - 1];
                    }

                    return null;
                }

                return null;
            }
        }

        internal BindableTreeViewItem LastVisibleChild
        {
            get
            {
                BindableTreeViewItem objCurrent = this;

                // Follows the last child down through expanded nodes only. A collapsed node, or
                // one with no children, is returned as it is.
                while (objCurrent.IsExpanded && objCurrent.LastChild != null)
                {
                    objCurrent = objCurrent.LastChild;
                }

                return objCurrent;
            }
        }

        internal BindableTreeView TreeView
        {
            get
            {
                // Recurses up through parent items until it reaches a tree view parent. It returns
                // null when the chain ends before reaching one.
                BindableTreeViewItem objItem = this.mobjParent as BindableTreeViewItem;
                if (objItem != null)
                {
                    return objItem.TreeView;
                }
                else
                {
                    BindableTreeView objBindableTreeView = this.mobjParent as BindableTreeView;
                    if (objBindableTreeView != null)
                    {
                        return objBindableTreeView;
                    }
                }

                return null;
            }
        }
  
        #endregion Properties

        #region class BindableTreeViewItemDelegate
        
        /// <summary>
        /// BindingDelegate
        /// </summary>
        public class BindableTreeViewItemDelegate : BindingDelegate
        {
            #region Properties :: Public

            /// <summary>
            /// Gets a value indicating whether this instance is loaded.
            /// </summary>
            /// <value><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</value>
            public bool IsLoaded
            {
                get
                {
                    // Treated as loaded when "LO" is missing, because the default is true, or when
                    // the server already sent child components.
                    return this.GetValue("LO", true) || ((State.ComponentState)this.State).Components.Count > 0;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this view is expanded.
            /// </summary>
            /// <value><c>true</c> if this  view is expanded; otherwise, <c>false</c>.</value>
            public bool IsExpanded
            {
                get
                {
                    // The node counts as expanded when "EX" is set and it is loaded, or when it is
                    // loaded and has children. So a node that holds children always reports
                    // expanded.
                    return (this.GetValue("EX", false) && this.IsLoaded) || (this.IsLoaded && ((State.ComponentState)this.State).Components.Count > 0);
                }

                set
                {
                    this.SetValue("EX", true);
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this instance is selected.
            /// </summary>
            /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
            public bool IsSelected
            {
                get
                {
                    return this.GetValue("SE", false);
                }

                set
                {
                    this.SetValue("SE", true);
                }
            }

            /// <summary>
            /// Gets a value indicating whether this item has items.
            /// </summary>
            /// <value><c>true</c> if this instance has items; otherwise, <c>false</c>.</value>
            public bool HasItems
            {
                get
                {
                    // Until loaded, "HN" (defaulting to true) decides whether the expander shows.
                    // After loading, only the actual component count does. For example, a loaded
                    // node with 0 components has no expander.
                    return (this.IsLoaded == false && this.GetValue("HN", true)) || ((State.ComponentState)this.State).Components.Count > 0;
                }
            }

            /// <summary>
            /// Gets the header.
            /// </summary>
            /// <value>The header.</value>
            public object Header
            {
                get
                {
                    return this.GetValue("TX", "");
                }
            }

            /// <summary>
            /// Gets the text.
            /// </summary>
            /// <value>The text.</value>
            public string Text
            {
                get
                {
                    return this.State.Text;
                }
            }

            /// <summary>
            /// Gets the image.
            /// </summary>
            /// <value>The image.</value>
            public System.Windows.Media.Imaging.BitmapImage Image
            {
                get
                {
                    return this.State.Image;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="BindableTreeViewItem"/> is checked.
            /// </summary>
            /// <value>Is checked </value>
            public bool? IsChecked
            {
                get
                {
                    // A missing "C" attribute reads as unchecked.
                    return this.GetValue("C", false);
                }

                set
                {
                    this.SetValue("C", value.Value);
                }
            }

            /// <summary>
            /// Gets a value indicating whether this instance has check box.
            /// </summary>
            /// <value><c>true</c> if this instance has check box; otherwise, <c>false</c>.</value>
            public bool HasCheckBox
            {
                get
                {
                    return this.GetValue("CB", false);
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

                // Maps each server attribute key to the delegate property that bindings observe.
                // Keys not listed raise no notification from this method.
                if (strAttribute == "EX")
                {
                    this.OnPropertyChanged("IsExpanded");
                }
                else if (strAttribute == "SE")
                {
                    this.OnPropertyChanged("IsSelected");
                }
                else if (strAttribute == "LO")
                {
                    this.OnPropertyChanged("IsLoaded");
                }
                else if (strAttribute == "TX")
                {
                    this.OnPropertyChanged("Text");
                }
                else if (strAttribute == "IM")
                {
                    this.OnPropertyChanged("Image");
                }
                else if (strAttribute == "CB")
                {
                    this.OnPropertyChanged("HasCheckBox");
                }
                else if (strAttribute == "C")
                {
                    this.OnPropertyChanged("IsChecked");
                }

                // HasItems depends on the loaded flag, "HN" and the component list, so a change to
                // any of them re-evaluates it.
                if (strAttribute == "LO" || strAttribute == "HN" || strAttribute == "Components")
                {
                    this.OnPropertyChanged("HasItems");
                }
            }

            #endregion Methods
        }
        #endregion Class :: BindableTreeViewItemDelegate
    }
    #endregion Class :: BindableTreeViewItem 
}
