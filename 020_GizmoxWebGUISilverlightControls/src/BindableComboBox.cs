using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    ///     Bindable controls are used for loading state objects from the server into
    ///     the client and the overall control can be easily bound to the corresponded server control.
    ///     
    ///     Change Defaults:
    ///         -> Support "Text" property binding.
    ///         -> Support "SelectedItem" property binding.
    ///         -> Support "Items" property binding.
    ///         
    ///     Change Bindings:
    ///         -> Bind With SelectedItem Element.
    ///         
    ///     Change Events:
    ///         -> Support TextChange server event.
    ///         -> Support ValueChange server event.
    ///                        
    /// </summary>
    [TemplatePart(Name = "ELEMENT_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "ELEMENT_DropDownButton", Type = typeof(Button))]	
    [TemplateTheme("ComboBoxStyle")]
    public class BindableComboBox : BindableSelector, ITabableControl
    {
        /// <summary>
        /// Identifies the SelectionSource dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionSourceProperty =
            DependencyProperty.Register("SelectionSource", typeof(object), typeof(BindableComboBox), new PropertyMetadata(OnSelectionSourcePropertyChanged));
        /// <summary>
        /// Identifies the DropDownStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownStyleProperty =
            DependencyProperty.Register("DropDownStyle", typeof(BindableDropDownStyle), typeof(BindableComboBox), new PropertyMetadata(OnDropDownStyleChanged));
        /// <summary>
        /// Identifies the MaxDropDownItems dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxDropDownItemsProperty =
            DependencyProperty.Register("MaxDropDownItems", typeof(int), typeof(BindableComboBox), null);
        /// <summary>
        /// Identifies the AutoCompleteMode dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoCompleteModeProperty =
            DependencyProperty.Register("AutoCompleteMode", typeof(BindableAutoCompleteMode), typeof(BindableComboBox), null);
        /// <summary>
        /// The items popup.
        /// </summary>
        private BindablePopup mobjPopup = null;	 
        /// <summary>
        /// The items presentation list box.
        /// </summary>
        private ComboBoxList mobjListBox = null;
        /// <summary>
        /// Holds the edit section of the combo box.
        /// </summary>
        private TextBox mobjTextBox = null;		
        /// <summary>
        /// True means mouse is over the control.
        /// </summary>
        private bool mblnIsMouseOver = false;
        /// <summary>
        /// True mean the control is focused.
        /// </summary>
        private bool mblnIsFocused = false;
		
		/// <summary>
        /// Initializes a new instance of the BindableComboBox class.
        /// </summary>
        public BindableComboBox()
        {
            // The style key is set before the theme is applied.
            DefaultStyleKey = typeof(BindableComboBox);
			ThemeManager.ApplyTheme(this);	
        }
				
        /// <summary>
        /// Gets or sets the maximum drop down items.
        /// </summary>
        /// <value>The maximum drop down items.</value>
        public int MaxDropDownItems
        {
            get { return (int)GetValue(MaxDropDownItemsProperty); }
            set { SetValue(MaxDropDownItemsProperty, value); }
        }		
		
        /// <summary>
        /// Gets or sets the drop down style.
        /// </summary>
        /// <value>The drop down style.</value>
        public BindableDropDownStyle DropDownStyle
        {
            get { return (BindableDropDownStyle)GetValue(DropDownStyleProperty); }
            set { SetValue(DropDownStyleProperty, value); }
        }		
		
        /// <summary>
        /// Gets the auto complete mode.
        /// </summary>
        /// <value>The auto complete mode.</value>
        public BindableAutoCompleteMode AutoCompleteMode
        {
            // There is no setter; the value arrives only through the binding to the delegate.
            get { return (BindableAutoCompleteMode)GetValue(AutoCompleteModeProperty); }
        }

        /// <summary>
        /// Gets a value indicating whether the control can be tabbed to.
        /// </summary>
        bool ITabableControl.Enabled()
        {
            // The control is always reported as tabbable.
            return true;
        }

        /// <summary>
        /// Sets the focus on the control.
        /// </summary>
        void ITabableControl.Focus()
        {
            base.Focus();
        }
		
        #region Methods
        /// <summary>
        /// Called when control has been loaded and normalized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        protected override void OnLoadedNormalized(object sender, RoutedEventArgs eventArgs)
        {
            base.OnLoadedNormalized(sender, eventArgs);
            MouseEnter += new MouseEventHandler(BindableComboBox_MouseEnter);
            MouseLeave += new MouseEventHandler(BindableComboBox_MouseLeave);
        }
        /// <summary>
        /// Handles the MouseLeave event of the objCombobox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void BindableComboBox_MouseLeave(object sender, MouseEventArgs e)
        {
            mblnIsMouseOver = false;
            ChangeVisualStates();
        }
        /// <summary>
        /// Handles the MouseEnter event of the objCombobox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void BindableComboBox_MouseEnter(object sender, MouseEventArgs e)
        {
            mblnIsMouseOver = true;
            ChangeVisualStates();
        }
        /// <summary>
        /// Changes the visual states of the combobox.
        /// </summary>
        private void ChangeVisualStates()
        {
            ChangeVisualStates(true);
        }
        /// <summary>
        /// Changes the visual states of the combobox.
        /// </summary>
        /// <param name="blnUserTransitions">if set to <c>true</c> transitions are used for color changes.</param>
        private void ChangeVisualStates(bool blnUserTransitions)
        {
            //  set mouse state
            if (mblnIsMouseOver)
            {
                // One state is set in each of three groups: mouse, focus and style.
                VisualStates.GoToState(this, blnUserTransitions, "MouseOver");
            }
            else
            {
                VisualStates.GoToState(this, blnUserTransitions, "Normal");
            }
            //  set focus state
            if (mblnIsFocused)
            {
                VisualStates.GoToState(this, blnUserTransitions, "Focused");
            }   
            else
            {
                VisualStates.GoToState(this, blnUserTransitions, "Unfocused");
            }
            //  set drop down style
            if (DropDownStyle == BindableDropDownStyle.DropDown)
            {
                VisualStates.GoToState(this, blnUserTransitions, "DropDown");
            }
            else
            {
                // Every style other than DropDown, including Simple and CustomDropDown, uses the
                // "DropDownList" visual state.
                VisualStates.GoToState(this, blnUserTransitions, "DropDownList");
            }            
        }
        /// <summary>
        /// Applies the default bindings.
        /// </summary>
        protected virtual void SetBindings()
        {            			
            SetBinding(ItemsSourceProperty, new Binding("Delegate.Items"));
            SetBinding(DropDownStyleProperty, new Binding("Delegate.DropDownStyle"));
            SetBinding(MaxDropDownItemsProperty, new Binding("Delegate.MaxDropDownItems"));
            SetBinding(SelectionSourceProperty, new Binding("Delegate.SelectedItem"));
            SetBinding(AutoCompleteModeProperty, new Binding("Delegate.AutoCompleteMode"));
            // Background is bound directly, not through the delegate.
            SetBinding(Control.BackgroundProperty, new Binding("Background"));
        }
        /// <summary>
        /// Sets the delegate.
        /// </summary>
        protected virtual void SetDelegate()
        {
            BindingManager.SetDelegate(this, typeof(BindableComboBoxDelegate));
        }

        /// <summary>
        /// Applies the bindings.
        /// </summary>
        protected override void ApplyBindings()
        {
            // The default bindings read through "Delegate", so the delegate is set before them.
            base.ApplyBindings();
            SetDelegate();
            SetBindings();
        }

        #region Properties Events
        /// <summary>
        /// Called when SelectionSource Property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSelectionSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Ignores any owner that is not a BindableComboBox.
            if (d is BindableComboBox)
                ((BindableComboBox) d).OnSelectionSourceChanged(e.OldValue, e.NewValue);
        }       
		/// <summary>
        /// Called when DropDownStyle Property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnDropDownStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is BindableComboBox)
            {
                BindableComboBox objBindableComboBox = (d as BindableComboBox);
                objBindableComboBox.ChangeVisualStates();
            }            
        }
        #endregion		
        #region Events Handlers
        /// <summary>
        /// Called when SelectionSource Property changed.
        /// </summary>
        /// <param name="oldSelectionSource">The old selection source.</param>
        /// <param name="newSelectionSource">The new selection source.</param>
        protected virtual void OnSelectionSourceChanged(object oldSelectionSource, object newSelectionSource)
        {
            if (newSelectionSource != null)
            {
                if (newSelectionSource is ElementState)
                {
                    // A selection state without an IX attribute defaults to "0", so it selects the
                    // first item.
                    string strIndex = (newSelectionSource as ElementState).GetAttribute("IX", "0");
                    if (!string.IsNullOrEmpty(strIndex))
                    {
                        int intIndex = -1;
                        if (int.TryParse(strIndex, out intIndex))
                        {
                            // Negative, unparsable or empty IX values, a null source and a
                            // non-ElementState source all clear the selection.
                            if (intIndex > -1)
                            {
                                SelectedItem = Items[intIndex];
                            }
                            else
                            {
                                SelectedItem = null;
                            }
                        }
                        else
                        {
                            SelectedItem = null;
                        }
                    }
                    else
                    {
                        SelectedItem = null;
                    }
                }
                else
                {
                    SelectedItem = null;
                }
            }
            else
            {
                SelectedItem = null;
            }
        }
        /// <summary>
        /// Called when MouseLeftButtonDown event been fired.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(sender, e);            
            // In non-editable styles a click anywhere on the control focuses it and toggles the
            // popup. The click is marked handled so it does not bubble further.
            if (!HasEditableTextBox)
            {
                SetFocus();
                ShowPopupWindow();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sets the focus.
        /// </summary>
        protected virtual void SetFocus()
        {
            Focus();
        }		
		/// <summary>
		/// Called when the selection of an internal object has been changed.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (e.AddedItems.Count > 0)
            {
                // IndexOf gives -1 when the added item is not in Items, the same value written
                // below for an empty selection.
                int intIndex = Items.IndexOf(e.AddedItems[0]);
                // Items must be ElementState objects here; any other type makes this cast throw.
                string strText = ((ElementState)e.AddedItems[0]).Text;
                BindingManager.SetAttribute(this, "VLB", intIndex.ToString());
                BindingManager.SetAttribute(this, "TX", strText);
            }
            else
            {
                BindingManager.SetAttribute(this, "VLB", "-1");
                BindingManager.SetAttribute(this, "TX", string.Empty);
            }
            // Attributes VLB and TX are always updated. A server event is only created when the
            // control is bound and the binding manager is not suspended.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                Gizmox.WebGUI.Silverlight.State.Event objEvent = null;
                // DropDownList reports the selection as a ValueChange carrying the item index.
                // Other styles report a TextChange whose VLB property carries the item text.
                // Example: picking the third item sends VLB "2" as a ValueChange, or that item's
                // Text as a TextChange.
                if (DropDownStyle == BindableDropDownStyle.DropDownList)
                {
                    string strIndex = "-1";
                    if (e.AddedItems.Count > 0)
                    {
                        ElementState objElementState = (ElementState)e.AddedItems[0];
                        strIndex = Items.IndexOf(objElementState).ToString();
                    }
                    objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                    objEvent.SetProperty("VLB", strIndex);
                    // The event is sent right away only when this control's events count as
                    // critical; otherwise it is left for a later RaiseEvents call.
                    if (BindingManager.IsCriticalEvent(this, Gizmox.WebGUI.Silverlight.State.EventTypes.Critical))
                    {
                        BindingManager.RaiseEvents();
                    }
                }
                else
                {
                    objEvent = BindingManager.CreateEvent(this, "TextChange", true);
                    objEvent.SetProperty("VLB", e.AddedItems.Count > 0 ? ((ElementState)e.AddedItems[0]).Text : string.Empty);
                    if (BindingManager.IsCriticalEvent(this, Gizmox.WebGUI.Silverlight.State.EventTypes.Critical))
                    {
                        BindingManager.RaiseEvents();
                    }
                }
            }
        }

		/// <summary>
		/// Returns whether or not the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			// BindableComboBoxItem instances are used as containers directly; other items get a
			// generated container.
			return item is BindableComboBoxItem;
		}
        /// <summary>
        /// Called when a key down occure
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            // CustomDropDown ignores these keys; its list is handled through the server event.
            if (DropDownStyle != BindableDropDownStyle.CustomDropDown)
            {
                if (e.Key == Key.Enter)
                {
                    // Enter selects the item matching the typed text before closing the popup.
                    SetAutoComplete(Key.None);
                    if (mobjPopup != null)
                    {
                        mobjPopup.Close();
                        mobjPopup = null;
                    }
                    e.Handled = true;
                }
                else if (e.Key == Key.Up)
                {
                    SetAutoComplete(Key.Up);
                    e.Handled = true;
                }
                else if (e.Key == Key.Down)
                {
                    SetAutoComplete(Key.Down);
                    e.Handled = true;
                }
                else if (e.Key >= Key.A && e.Key <= Key.Z)
                {
                    // In editable styles letter keys are left to the text box for typing.
                    if (!HasEditableTextBox)
                    {
                        SetAutoComplete(e.Key);
                        e.Handled = true;
                    }
                }
            }
        }				
		
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mobjTextBox = GetTemplateChild("ELEMENT_TextBox") as TextBox;
            if (mobjTextBox != null)
            {
                // Read-only state and hit testing come from the delegate. Only DropDown and Simple
                // styles let the text box be edited or clicked.
                mobjTextBox.SetBinding(TextBox.TextProperty, new Binding("Text"));
                mobjTextBox.SetBinding(FrameworkElement.IsHitTestVisibleProperty, new Binding("Delegate.IsHitTestVisible"));
                mobjTextBox.SetBinding(TextBox.IsReadOnlyProperty, new Binding("Delegate.IsReadOnly"));
                mobjTextBox.MouseLeftButtonDown += new MouseButtonEventHandler(OnTextBoxMouseLeftButtonDown);
            }
            Button objButton = GetTemplateChild("ELEMENT_DropDownButton") as Button;
            if (objButton != null)
            {
                objButton.Click += new RoutedEventHandler(objDropDownButton_Click);
                ThemeManager.ApplyTheme(objButton);
            }
            // No transitions at template time, so the initial look appears without animation.
            ChangeVisualStates(false);
        }
        /// <summary>
        /// Called when the text box is pressed with the left mouse button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnTextBoxMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetSelectedText();
        }
        /// <summary>
        /// Called when ListBox selection is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void OnSelectionChangedInternal(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Setting the list's selection from SetListSelectedItem raises this handler again.
                // By then SelectedItem already equals the added item, so this check stops the
                // loop. Only a different pick from the popup closes it.
                if (SelectedItem != e.AddedItems[0])
                {
                    mobjPopup.Close();
					SelectedItem = e.AddedItems[0];
                    // The popup is dropped after closing so the next ShowPopupWindow builds a new
                    // list from the current Items instead of toggling.
                    mobjPopup = null;
                }
            }
        }
        /// <summary>
        /// Called when drop down button was clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void objDropDownButton_Click(object sender, RoutedEventArgs eventArgs)
        {
            // The popup is built before auto-complete runs, so the matching item is also
            // highlighted in the list.
            ShowPopupWindow();
            SetAutoComplete(Key.None);
        }
        /// <summary>
        /// Called when drop down button mouse left button down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnDropDownButtonClick(object sender, MouseButtonEventArgs e)
        {
            ShowPopupWindow();
            SetAutoComplete(Key.None);
        }		
        #endregion
        #region Private
        /// <summary>
        /// Gets a value indicating whether this instance has editable text box.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has editable text box; otherwise, <c>false</c>.
        /// </value>
        private bool HasEditableTextBox
        {
            get
            {
                // Must agree with the delegate's IsReadOnly: only DropDown and Simple are
                // editable.
                if (DropDownStyle == BindableDropDownStyle.DropDown || DropDownStyle == BindableDropDownStyle.Simple)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Ensure listbox control.
        /// </summary>
        private void EnsurePopup()
        {
            if (mobjPopup == null)
            {                
                mobjPopup = new BindablePopup();
                mobjListBox = CreateList();
                mobjListBox.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChangedInternal);
                mobjPopup.Content = mobjListBox;
                // Items are copied once when the popup is built. Later changes to Items appear
                // only after the popup is discarded and rebuilt.
                foreach (object objItem in Items)
                {
                    mobjListBox.Items.Add(objItem);
                }
            }
        }

        /// <summary>
        /// Creates the list.
        /// </summary>
        /// <returns></returns>
        protected virtual ComboBoxList CreateList()
        {
            return new ComboBoxList();
        }

        /// <summary>
        /// Sets auto complete.
        /// </summary>
        private void SetAutoComplete(Key objkey)
        {
            // Case-insensitive auto-complete over Items, in list order. The search text is the
            // pressed letter for A–Z keys, otherwise the text box text. The first item whose TX
            // starts with the search text decides the result. If that item is only a prefix match,
            // it is selected. If it matches exactly, the key decides: Down selects the next item,
            // Up the previous one, None the item itself. Example with "Apple", "Banana", "Cherry"
            // and text "Banana": Down selects "Cherry", Up selects "Apple", None selects "Banana".
            int intCount = 0;
            string strSearch = string.Empty;
            string strItemText = string.Empty;
            if (AutoCompleteMode != BindableAutoCompleteMode.None)
            {
                // Key.ToString() for A–Z is the single letter, so a letter key searches for items
                // starting with that letter. An exact match then needs an item whose whole text is
                // that letter, and no branch handles a letter key there, so the scan continues.
                if (objkey >= Key.A && objkey <= Key.Z)
                    strSearch = objkey.ToString();
                else
                    strSearch = mobjTextBox.Text;
                foreach (ElementState objElementState in Items)
                {
                    // intCount is the 1-based position of the current item, so Items[intCount] is
                    // the item after it.
                    intCount++;
                    strItemText = objElementState.GetAttribute("TX");
                    if (strItemText.ToUpper().StartsWith(strSearch.ToUpper()))
                    {
                        if (strItemText.ToUpper() == strSearch.ToUpper())
                        {
                            if (objkey == Key.Down)
                            {
                                // On the last item Down selects nothing, but still returns without
                                // reaching the fallback below.
                                if (intCount < Items.Count)
                                {
                                    SetListSelectedItem(intCount);
                                }
                                return;
                            }
                            else if (objkey == Key.Up)
                            {
                                // Converts to a 1-based position of the previous item. Then
                                // subtracting one more gives its 0-based index, so on the first
                                // item nothing is selected.
                                intCount--;
                                if (intCount >= 1)
                                {
                                    SetListSelectedItem(intCount = intCount - 1);
                                }
                                return;
                            }
                            else if (objkey == Key.None)
                            {
                                // Converts the 1-based position to the 0-based index of the
                                // matched item itself.
                                SetListSelectedItem(intCount = intCount - 1);
                                return;
                            }
                        }
                        else
                        {
                            SetListSelectedItem(objElementState);
                            return;
                        }
                    }
                }
            }
            // Reached when AutoCompleteMode is None or no return happened in the scan. Down then
            // selects the first item regardless of the current selection. With an empty Items
            // nothing changes.
            if (objkey == Key.Down && Items.Count > 0)
            {
                SelectedItem = Items[0];
            }
        }

        /// <summary>
        /// Sets the list selected item with element state.
        /// </summary>
        /// <param name="objElementStae">The element state.</param>
        private void SetListSelectedItem(ElementState objElementStae)
        {
            SetListSelectedItem(objElementStae, 0);
        }
        /// <summary>
        /// Sets the list selected item with intIndex.
        /// </summary>
        /// <param name="intIndex">The index.</param>		
        private void SetListSelectedItem(int intIndex)
        {
            SetListSelectedItem(null, intIndex);
        }
        /// <summary>
        /// Sets the list selected item.
        /// </summary>
        /// <param name="objElementStae">The element state.</param>
        /// <param name="intIndex">Index of the int.</param>
        private void SetListSelectedItem(ElementState objElementStae, int intIndex)
        {
            // An element takes priority; the index is used only when no element is given.
            if (objElementStae != null)
            {
                SelectedItem = objElementStae;
            }
            else
            {
                SelectedItem = (ElementState)Items[intIndex];
            }
            // In editable styles the whole text is selected, so typing replaces the chosen item's
            // text.
            SetSelectedText();
            // The popup list exists only after EnsurePopup, so its highlight is synced only then.
            if (mobjListBox != null)
            {
                mobjListBox.SelectedItem((ElementState)SelectedItem);
            }
        }
        /// <summary>
        /// Sets the selected text.
        /// </summary>
        private void SetSelectedText()
        {
            if (HasEditableTextBox)
            {
                mobjTextBox.Select(0, mobjTextBox.Text.Length);
            }
        }
        /// <summary>
        /// Shows the popup window.
        /// </summary>
		private void ShowPopupWindow()
        {
            // Toggles the drop-down. CustomDropDown shows no local list and raises the
            // "DropDownWindow" server event at once. An open popup is closed and discarded;
            // otherwise a new one is built and shown.
            if (DropDownStyle == BindableDropDownStyle.CustomDropDown)
            {
                BindingManager.CreateEvent(this, "DropDownWindow", true);
                BindingManager.RaiseEvents();
            }
            else if (mobjPopup != null)
            {
                mobjPopup.Close();
                mobjPopup = null;
            }
            else
            {
                EnsurePopup();
                double dblHeight = 0;
                // Each row is 20 pixels high, capped at MaxDropDownItems rows. Example: 4 items
                // with a maximum of 15 gives 80; 30 items gives 300.
                int intCount = Items.Count;                
                if (intCount < MaxDropDownItems)
                {
                    dblHeight = intCount * 20;
                }
                else
                {
                    dblHeight = MaxDropDownItems * 20;
                }
                // With no items (or a maximum of 0) the height is 0, so the popup is built but not
                // shown. The next call then only discards it.
                if(dblHeight > 0)
                {
                    mobjPopup.ShowByClick(this, BindablePlacementMode.BottomLeft, new Rect(0,0, ActualWidth, dblHeight));
                }
                if (mobjListBox != null)
                {
                    // Runs after the popup is shown, and also when it was built but not shown.
                    mobjListBox.ClearVisual();
                }
            }
        }
        #endregion
        #endregion

        #region BindableComboBoxDelegate
        /// <summary>
        /// Handles all binding and attribute changes of the combobox element.
        /// </summary>
        public class BindableComboBoxDelegate : BindingDelegate
        {
            /// <summary>
            /// Returns the state of the element that contains the collection of options.
            /// </summary>
            private ElementState OptionsElement
            {
                // The options are the first child element of the state; with no child, both this
                // and Items are null.
                get
                {
                    ElementState objOptionsElement = null;
                    foreach (ElementState objElementState in State.Elements)
                    {
                        objOptionsElement = objElementState;
                        break;
                    }
                    return objOptionsElement;
                }
            }
            /// <summary>
            /// Gets the collection of options that need to be added to the combobox.
            /// </summary>
            public virtual ICollection<ElementState> Items
            {
                get
                {
                    ElementState objOptionsElement = OptionsElement;
                    if (objOptionsElement != null)
                    {
                        return objOptionsElement.Elements;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Gets the drop down style.
            /// </summary>
            /// <value>The drop down style.</value>
            public virtual BindableDropDownStyle DropDownStyle
            {
                get
                {
                    // Server codes map to styles; a missing or unknown code falls back to
                    // DropDownList.
                    string strDropDownStyle = State.GetAttribute("S", "DDL");
                    switch (strDropDownStyle)
                    {
                        case "DDL":
                            return BindableDropDownStyle.DropDownList;
                        case "DDW":
                            return BindableDropDownStyle.CustomDropDown;
                        case "DD":
                            return BindableDropDownStyle.DropDown;
                        case "S":
                            return BindableDropDownStyle.Simple;
                    }
                    return BindableDropDownStyle.DropDownList;
                }
            }
            /// <summary>
            /// Gets a value indicating whether this instance is read only.
            /// </summary>
            /// <value>
            /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
            /// </value>
            public virtual bool IsReadOnly
            {
                get
                {
                    // Only DropDown and Simple have an editable text; every other style is
                    // read-only.
                    if (DropDownStyle == BindableDropDownStyle.DropDown || DropDownStyle == BindableDropDownStyle.Simple)
                    {
                        return false;
                    }
                    return true;
                }
            }
            /// <summary>
            /// Gets a value indicating whether this instance is hit test visible.
            /// </summary>
            /// <value>
            /// 	<c>true</c> if this instance is hit test visible; otherwise, <c>false</c>.
            /// </value>
            public virtual bool IsHitTestVisible
            {
                get
                {
                    // The text box takes clicks exactly when it is editable.
                    return !IsReadOnly;
                }
            }
            /// <summary>
            /// Gets the auto complete mode.
            /// </summary>
            public virtual BindableAutoCompleteMode AutoCompleteMode
            {
                get
                {
                    // Server codes map to modes; a missing or unknown code means None.
                    string strAutoComplete = GetValue("ACM", "N");
                    switch (strAutoComplete)
                    {
                        case "N":
                            return BindableAutoCompleteMode.None;
                        case "S":
                            return BindableAutoCompleteMode.Suggest;
                        case "A":
                            return BindableAutoCompleteMode.Append;
                        case "SA":
                            return BindableAutoCompleteMode.SuggestAppend;
                    }
                    return BindableAutoCompleteMode.None;
                }
            }
            /// <summary>
            /// Gets the currently selected element.
            /// </summary>
            public virtual ElementState SelectedItem
            {
                get
                {
                    // VLB is read as a double with default -1 and truncated to int, so a missing
                    // VLB means no selected item.
                    int intSelectedIndex = (int)State.GetAttribute("VLB", -1d);
                    if (intSelectedIndex > -1)
                    {
                        //  Get the options parent
                        ElementState objOptions = OptionsElement;
                        if (objOptions != null)
                        {
                            //  Get the Selected index
                            int i = 0;
                            // The options are walked by counting, since Elements is only
                            // enumerated here. An index past the last option returns null.
                            foreach (ElementState objElementState in objOptions.Elements)
                            {
                                if (i == intSelectedIndex)
                                {
                                    return objElementState;
                                }
                                i++;
                            }
                        }
                    }
                    return null;
                }
            }
            /// <summary>
            /// Gets the maximum drop down items.
            /// </summary>
            public virtual int MaxDropDownItems
            {
                get
                {
                    // The maximum is stored as a number and truncated to int; it defaults to 15
                    // rows when absent.
                    return (int) GetValue("MAX", 15d);
                }
            }

            /// <summary>
            /// Handles the state attribute change event.
            /// </summary>
            /// <param name="strAttribute">The attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                OnAttributeChangeInternal(strAttribute);
            }
            /// <summary>
            /// Raises the property change that matches the changed attribute.
            /// </summary>
            /// <param name="strAttribute">The changed attribute.</param>
            internal virtual void OnAttributeChangeInternal(string strAttribute)
            {
                // VLB refreshes "SelectedItem" and "Text"; TX refreshes only "Text". Attributes not listed here raise no
                // property change beyond the base handling.
                if (strAttribute == "Elements")
                {
                    //  Refresh the options
                    OnPropertyChanged("Items");
                }
                else if (strAttribute == "VLB")
                {
                    //  Raise the selection index change.
                    OnPropertyChanged("SelectedItem");
                    OnPropertyChanged("Text");
                }
                else if (strAttribute == "TX")
                {
                    OnPropertyChanged("Text");
                }
                else if (strAttribute == "SelectedItems")
                {
                    OnPropertyChanged("SelectedItems");
                }
                else if (strAttribute == "DropDownStyle")
                {
                    OnPropertyChanged("DropDownStyle");
                }
                else if (strAttribute == "MAX")
                {
                    OnPropertyChanged("MaxDropDownItems");
                }	
            }
        }
        #endregion

        #region ComboBoxList
        /// <summary>
        /// Represents BindableComboBox popup list.
        /// </summary>
        [TemplateTheme("ListBoxStyle")]
        protected class ComboBoxList : BindableListBoxBase, IIgnoreItemsSourceFix
        {
            #region Finals
            /// <summary>
            /// Holds the collection of logical childern.
            /// </summary>
            private List<FrameworkElement> mobjLogicalChildren = new List<FrameworkElement>();
            #endregion

            /// <summary>
            /// Initializes a new instance of the <see cref="ComboBoxList"/> class.
            /// </summary>
            public ComboBoxList()
                : base()
            {
				ThemeManager.ApplyTheme(this);
            }
            /// <summary>
            /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.DependencyObject"/> elements that are used to display the corresponding item in the <see cref="T:System.Windows.Controls.ItemsControl"/>.
            /// </summary>
            /// <returns>
            /// A class-specific <see cref="T:System.Windows.DependencyObject"/> element that is used to display the corresponding item of content.
            /// </returns>
            protected override DependencyObject GetContainerForItemOverride()
            {                
                // Popup rows are ComboBoxListItem containers.
                return new ComboBoxListItem();
            }
            #region Events
            /// <summary>
            /// Holds the event that is raised when listbox visuals need to be cleared.
            /// </summary>
            internal event EventHandler ClearVisuals;
            #endregion
            #region Methods
            /// <summary>
            /// Clears the visual.
            /// </summary>
            internal void ClearVisual()
            {
                if (ClearVisuals != null)
                {
                    ClearVisuals(this, EventArgs.Empty);
                }
            }
            /// <summary>
            /// When implemented in a derived class, performs any necessary actions when the specified element is cleared from being a container of item.
            /// </summary>
            /// <param name="element">The element that is being cleared to display items.</param>
            /// <param name="item">The item that the specified <see cref="T:System.Windows.DependencyObject"/> is being cleared to display.</param>
            protected override void ClearContainerForItemOverride(DependencyObject element, object item)
            {
                base.ClearContainerForItemOverride(element, item);
                FrameworkElement objFrameworkElement = element as FrameworkElement;
                if (objFrameworkElement != null)
                {
                    mobjLogicalChildren.Remove(objFrameworkElement);
                }
            }  
            /// <summary>
            /// Applies the object references that are obtained through the System.Windows.Controls.Control.Template.
            /// </summary>
            public override void OnApplyTemplate()
            {
                base.OnApplyTemplate();
                Border objBorder = GetTemplateChild("BorderElement") as Border;
                if (objBorder != null)
                {
                    // The list's own border is removed inside the popup.
                    objBorder.BorderThickness = new Thickness(0);
                }
            }

            /// <summary>
            /// When overridden in a derived class, is invoked whenever template bindings have been set.
            /// </summary>
            protected override void OnApplyTemplateBindings()
            {
                
            }
            /// <summary>
            /// When implemented in a derived class, prepares the specified element to display the specified item.
            /// Binds the element and keeps it as a logical child of the list.
            /// </summary>
            protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
            {
                base.PrepareContainerForItemOverride(element, item);
                IBindableControl objBindableControl = element as IBindableControl;
                if (objBindableControl != null)
                {
                    // Each popup row is bound as it is prepared, so it reads its own element
                    // state.
                    objBindableControl.Bind();
                }
                FrameworkElement objFrameworkElement = element as FrameworkElement;
                if (objFrameworkElement != null)
                {
                    // This list belongs to this ComboBoxList instance and collects only its own
                    // containers. Entries are removed again in
                    // ClearContainerForItemOverride.
                    mobjLogicalChildren.Add(objFrameworkElement);
                }
            }
            #endregion
            #region Internal
            /// <summary>
            /// Gets the logical childern of the total combobox items.
            /// </summary>
            internal List<FrameworkElement> LogicalChildren
            {
                get
                {
                    return mobjLogicalChildren;
                }
            }    
            /// <summary>
            /// Scrolls the item into view.
            /// </summary>
            internal void ScrollItemIntoView(object objItem)
            {
                foreach (FrameworkElement objElement in LogicalChildren)
                {
                    // The first container whose DataContext is the item is scrolled into view; the
                    // others are skipped.
                    if (objElement.DataContext == objItem)
                    {
                        objElement.ScrollIntoView(ScrollIntoViewOrientation.Vertical);
                        break;
                    }
                }
            }
            /// <summary>
            /// Selections the item.
            /// </summary>
            internal void SelectedItem(ElementState elementState)
            {
                // Sets the list's base SelectedItem property, which raises the list's
                // SelectionChanged.
                base.SelectedItem = elementState;
            }            
            #endregion
            #region ComboBoxListItem
            /// <summary>
            /// Represents a BindableComboBox list item.
            /// </summary>
            protected class ComboBoxListItem : BindableListBoxItem
            {
                /// <summary>
                /// Initializes a new instance of the <see cref="ComboBoxListItem"/> class.
                /// </summary>
                public ComboBoxListItem() : base()
                {
                }
            }
            #endregion
        }
        #endregion
    }
}
