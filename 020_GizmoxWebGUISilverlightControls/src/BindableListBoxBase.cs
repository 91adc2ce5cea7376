using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a base for list controls.
	/// </summary>
	public class BindableListBoxBase : BindableItemsControl
	{
		/// <summary>
		/// Identifies the IsSelectionActive dependency property.
		/// </summary>
		public static readonly DependencyProperty IsSelectionActiveProperty =

			DependencyProperty.RegisterAttached("IsSelectionActive", typeof(bool), typeof(BindableListBoxBase), new PropertyMetadata(OnIsSelectionActiveChanged));

		/// <summary>
		/// Identifies the SelectionMode dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectionModeProperty =

			DependencyProperty.Register("SelectionMode", typeof(BindableSelectionMode), typeof(BindableListBoxBase), new PropertyMetadata(OnSelectionModePropertyChanged));

		/// <summary>
		/// Identifies the SelectionSource dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectionSourceProperty =

			DependencyProperty.Register("SelectionSource", typeof(IEnumerable), typeof(BindableListBoxBase), new PropertyMetadata(OnSelectionSourcePropertyChanged));

		/// <summary>
		/// Maps each data item to the container that displays it; filled when a container is
		/// prepared and emptied when it is cleared, so items that have no container are absent.
		/// </summary>
		private Dictionary<object, BindableListBoxItemBase> mobjItemByObject = null;
		/// <summary>
		/// Selection is held as data items (DataContext values), not as containers, so it survives
		/// container recycling; list order is the order items were selected or assigned.
		/// </summary>
		private List<object> mobjSelectedItems = null;

		/// <summary>
		/// Occurs when the selection is chnaged.
		/// </summary>
		public event SelectionChangedEventHandler SelectionChanged;

		/// <summary>
		/// Initializes a new instance of the BindableListBoxBase class.
		/// </summary>
		public BindableListBoxBase()
		{
			mobjItemByObject = new Dictionary<object, BindableListBoxItemBase>();
			mobjSelectedItems = new List<object>();
			// Local tab navigation keeps Tab cycling inside the list instead of leaving it after
			// the first item.
			TabNavigation = KeyboardNavigationMode.Local;
			IsTabStop = true;
		}

		/// <summary>
		/// Called when [key up].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		protected override void OnKeyUp(object sender, KeyEventArgs e)
		{
			base.OnKeyUp(sender, e);
			// Without this check, Home and End would index into an empty Items collection.
			if (Items.Count > 0)
			{
				if (e.Key == Key.Up)
				{
					// With nothing selected, Up also goes to the first item rather than doing
					// nothing.
					object objItem = this.PreviousSelectionItem;
					if (objItem != null)
					{
						SelectedItem = objItem;
					}
				}
				else if (e.Key == Key.Down)
				{
					object objItem = this.NextSelectionItem;
					if (objItem != null)
					{
						SelectedItem = objItem;
					}
				}
				else if (e.Key == Key.Home)
				{
					// Assigning SelectedItem replaces the whole selection, so Home and End
					// collapse a multi-selection to one item.
					SelectedItem = Items[0];
				}
				else if (e.Key == Key.End)
				{
					SelectedItem = Items[Items.Count - 1];
				}
			}
		}

		/// <summary>
		/// Called when [got focus].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected override void OnGotFocus(object sender, RoutedEventArgs e)
		{
			// Selected items switch between the Selected and SelectedUnfocused states as focus
			// enters and leaves the list.
			this.IsSelectionActive = true;
		}

		/// <summary>
		/// Called when [lost focus].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected override void OnLostFocus(object sender, RoutedEventArgs e)
		{
			this.IsSelectionActive = false;
		}

		/// <summary>
		/// Called when [is selection active changed].
		/// </summary>
		/// <param name="d">The d.</param>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void OnIsSelectionActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as BindableListBoxBase).OnIsSelectionActiveChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// Called when [selection source property changed].
		/// </summary>
		/// <param name="d">The d.</param>
		/// <param name="e">The e.</param>
		private static void OnSelectionSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as BindableListBoxBase).OnSelectionSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
		}

		/// <summary>
		/// Apply template when need run.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			OnApplyTemplateBindings();
		}

		/// <summary>
		/// Called when [apply template bindings].
		/// </summary>
		protected virtual void OnApplyTemplateBindings()
		{
			BindingManager.ApplyFont(this);
		}

		/// <summary>
		/// Called when [selection source changed].
		/// </summary>
		/// <param name="oldSelectionSource">The old selection source.</param>
		/// <param name="newSelectionSource">The new selection source.</param>
		protected virtual void OnSelectionSourceChanged(IEnumerable oldSelectionSource, IEnumerable newSelectionSource)
		{
			// Copies the source into a new list so that later changes to the bound collection do
			// not change the selection; a null source clears the selection.
			List<object> objItems = new List<object>();
			if (newSelectionSource != null)
			{
				foreach (object objItem in newSelectionSource)
				{
					objItems.Add(objItem);
				}
			}
			SelectedItems = objItems;
		}

		/// <summary>
		/// Called when [is selection active changed].
		/// </summary>
		/// <param name="blnOldValue">The BLN old value.</param>
		/// <param name="blnNewValue">The BLN new value.</param>
		private void OnIsSelectionActiveChanged(bool blnOldValue, bool blnNewValue)
		{
			// Only selected items depend on IsSelectionActive for their visual state, so
			// unselected items are skipped.
			foreach (BindableListBoxItemBase objListBoxItem in this.mobjItemByObject.Values)
			{
				if (objListBoxItem.IsSelected)
				{
					objListBoxItem.ChangeVisualState();
				}
			}
		}

		/// <summary>
		/// Called when [selection mode property changed].
		/// </summary>
		/// <param name="d">The d.</param>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void OnSelectionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as BindableListBoxBase).OnSelectionModeChanged((BindableSelectionMode)e.OldValue, (BindableSelectionMode)e.NewValue);
		}

		/// <summary>
		/// Called when [selection mode changed].
		/// </summary>
		/// <param name="enmOldValue">The ENM old value.</param>
		/// <param name="enmNewValue">The ENM new value.</param>
		private void OnSelectionModeChanged(BindableSelectionMode enmOldValue, BindableSelectionMode enmNewValue)
		{
			// Switching to Single keeps only the first entry, for example selections [B, D] become
			// [B]; switching to Multiple leaves the selection as it is.
			if (enmNewValue == BindableSelectionMode.Single)
			{
				IList objItems = SelectedItems;
				if (objItems.Count > 0)
				{
					// A new array is required because the setter clears the backing list before
					// reading its value; passing SelectedItems itself would empty the selection.
					SelectedItems = new object[] { objItems[0] };
				}
			}
		}

		/// <summary>
		/// Called when [items changed].
		/// </summary>
		/// <param name="e">The e.</param>
		protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
		}

		/// <summary>
		/// When implemented in a derived class, returns class-specific container objects for the ItemsControl to use to display each item.
		/// </summary>
		/// <returns></returns>
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new BindableListBoxItemBase();
		}

		/// <summary>
		/// When implemented in a derived class, determines if the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns>
		/// true if the item is (or is eligible to be) its own container; otherwise, false.
		/// </returns>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is BindableListBoxItemBase;
		}

		/// <summary>
		/// Gets the is selected.
		/// </summary>
		/// <param name="bindableListBoxItemBase">The obj list box item.</param>
		/// <returns></returns>
		internal bool GetIsSelected(BindableListBoxItemBase bindableListBoxItemBase)
		{
			// Compares by DataContext, so two containers that share a data item report the same
			// state.
			return this.mobjSelectedItems.Contains(bindableListBoxItemBase.DataContext);
		}

		/// <summary>
		/// Sets the is selected.
		/// </summary>
		/// <param name="objListBoxItem">The obj list box item.</param>
		internal void SetIsSelected(BindableListBoxItemBase objListBoxItem)
		{
			List<object> objRemovedItems = new List<object>();
			List<object> objAddedItems = new List<object>();
			List<BindableListBoxItemBase> colSelectedItems = new List<BindableListBoxItemBase>();
			List<BindableListBoxItemBase> colUnSelectedItems = new List<BindableListBoxItemBase>();

			// Ctrl toggles only the clicked item, and only in Multiple mode; any other click,
			// including Ctrl in Single mode, selects the clicked item alone.
			if (Keyboard.Modifiers == ModifierKeys.Control && this.SelectionMode == BindableSelectionMode.Multiple)
			{
				if (objListBoxItem.IsSelected)
				{
					colUnSelectedItems.Add(objListBoxItem);
					objRemovedItems.Add(objListBoxItem.DataContext);
				}
				else
				{
					colSelectedItems.Add(objListBoxItem);
					objAddedItems.Add(objListBoxItem.DataContext);
				}
			}
			else
			{
				// Only items that currently have a container are visited, so a selected item whose
				// container was cleared is not deselected here.
				foreach (BindableListBoxItemBase objListItem in this.mobjItemByObject.Values)
				{
					if (objListBoxItem != objListItem)
					{
						if (objListItem.IsSelected)
						{
							colUnSelectedItems.Add(objListItem);
							objRemovedItems.Add(objListItem.DataContext);
						}
					}
					else
					{
						// Clicking an item that is already selected adds nothing, but the others
						// are still removed.
						if (!objListItem.IsSelected)
						{
							colSelectedItems.Add(objListItem);
							objAddedItems.Add(objListItem.DataContext);
						}
					}
				}
			}

			// Removals are applied before additions so each visual state is computed against the
			// final selection.
			foreach (BindableListBoxItemBase objListItem in colUnSelectedItems)
			{
				if (this.mobjSelectedItems.Contains(objListItem.DataContext))
				{
					this.mobjSelectedItems.Remove(objListItem.DataContext);
					objListItem.ChangeVisualState();
				}
			}

			foreach (BindableListBoxItemBase objListItem in colSelectedItems)
			{
				if (!this.mobjSelectedItems.Contains(objListItem.DataContext))
				{
					this.mobjSelectedItems.Add(objListItem.DataContext);
					objListItem.ChangeVisualState();
				}
			}

			// The event is raised even when both lists are empty, for example on a plain click of
			// the only selected item.
			if (SelectionChanged != null)
			{
				SelectionChanged(this, new SelectionChangedEventArgs(objRemovedItems, objAddedItems));
			}
		}

		/// <summary>
		/// When implemented in a derived class, is used to prepare the specified element to display the specified item.
		/// </summary>
		/// <param name="element">Element used to display the specified item.</param>
		/// <param name="item">Specified item to display.</param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			BindableListBoxItemBase objListBoxItem = (BindableListBoxItemBase)element;
			// The indexer overwrites any earlier entry, so the item keeps one container, the most
			// recent.
			this.mobjItemByObject[item] = objListBoxItem;

			objListBoxItem.ParentListBox = this;

			ElementState objElementState = BindingManager.GetElementState(item);
			if (objElementState != null)
			{
				// Items that the server marks as selected through the "SE" attribute join the
				// selection when their container is created, without raising SelectionChanged.
				if (objElementState.GetAttribute("SE", false))
				{
					if (!this.mobjSelectedItems.Contains(item))
					{
						this.mobjSelectedItems.Add(item);
						objListBoxItem.ChangeVisualState();
					}
				}
			}

		}

		/// <summary>
		/// When implemented in a derived class, undoes the effects of the PrepareContainerForItemOverride(DependencyObject, Object) method.
		/// </summary>
		/// <param name="element">The container element.</param>
		/// <param name="item">The item.</param>
		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
			base.ClearContainerForItemOverride(element, item);

			// A null item falls back to the container's DataContext so the matching selection and
			// map entries can still be found.
			if (item == null)
			{
				item = ((FrameworkElement)element).DataContext;
			}

			if (this.mobjSelectedItems.Contains(item))
			{
				this.mobjSelectedItems.Remove(item);
			}

			// Dictionary keys cannot be null, so the map is only touched when an item is known.
			if (item != null)
			{
				if (this.mobjItemByObject.ContainsKey(item))
				{
					this.mobjItemByObject.Remove(item);
				}
			}
		}

		/// <summary>
		/// Gets or sets the selection mode.
		/// </summary>
		/// <value>The selection mode.</value>
		public BindableSelectionMode SelectionMode
		{
			get { return (BindableSelectionMode)GetValue(BindableListBoxBase.SelectionModeProperty); }
			set { SetValue(BindableListBoxBase.SelectionModeProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the selection is active.
		/// </summary>
		/// <value><c>true</c> if the selection is active; otherwise, <c>false</c>.</value>
		internal bool IsSelectionActive
		{
			get
			{
				return (bool)this.GetValue(BindableListBoxBase.IsSelectionActiveProperty);
			}
			set
			{
				this.SetValue(BindableListBoxBase.IsSelectionActiveProperty, value);
			}
		}

		/// <summary>
		/// Gets the selected item.
		/// </summary>
		/// <value>The selected item.</value>
		internal object SelectedItem
		{
			get
			{
				// In multi-selection this returns the earliest selected entry, which is the anchor
				// that arrow keys move from.
				if (SelectedItems.Count > 0)
				{
					return SelectedItems[0];
				}
				else
					return null;
			}
			set
			{
				// Setting null gives a one-element selection that holds null, not an empty
				// selection.
				SelectedItems = new object[] { value };
			}
		}

		/// <summary>
		/// Gets the item following the selected item.
		/// </summary>
		/// <value>The next selection item.</value>
		private object NextSelectionItem
		{
			get
			{
				if (this.SelectedItem == null)
					return this.FirstItem;
				else
				{
					// If the selected item is not in Items, IndexOf returns -1, so Down goes to
					// index 0.
					int intIndex = base.Items.IndexOf(this.SelectedItem);
					if (base.Items.Count > intIndex + 1)
					{
						return base.Items[intIndex + 1];
					}
					else
					{
						return null;
					}
				}
			}
		}

		/// <summary>
		/// Gets the item preceding the selected item.
		/// </summary>
		/// <value>The previous selection item.</value>
		private object PreviousSelectionItem
		{
			get
			{
				if (this.SelectedItem == null)
					return this.FirstItem;
				else
				{
					int intIndex = base.Items.IndexOf(this.SelectedItem);
					// At the first item this returns null, so Up does nothing there.
					if (intIndex - 1 >= 0)
					{
						return base.Items[intIndex - 1];
					}
					else
					{
						return null;
					}
				}
			}
		}

		/// <summary>
		/// Gets the first item.
		/// </summary>
		/// <value>The first item.</value>
		private object FirstItem
		{
			get
			{
				if (this.Items.Count > 0)
				{
					return this.Items[0];
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Gets the last item.
		/// </summary>
		/// <value>The last item.</value>
		private object LastItem
		{
			get
			{
				if (this.Items.Count > 0)
				{
					return this.Items[this.Items.Count - 1];
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Gets or sets the selected items.
		/// </summary>
		/// <value>The selected items.</value>
		public IList SelectedItems
		{
			get
			{
				return this.mobjSelectedItems;
			}
			set
			{

				// This snapshot is taken before the clear, because the old selection is needed to
				// work out what was removed.
				List<object> colPreviousSelectedItems = new List<object>(this.mobjSelectedItems);
				List<object> colUnSelectedItems = new List<object>();
				List<object> colSelectedItems = new List<object>();

				// Duplicates in value are kept as given. A null value throws after the clear,
				// leaving the selection empty.
				this.mobjSelectedItems.Clear();
				foreach (object objItem in value)
				{
					object objValueItem = objItem;
					this.mobjSelectedItems.Add(objValueItem);
					if (!colPreviousSelectedItems.Contains(objValueItem))
					{
						colSelectedItems.Add(objValueItem);
					}
				}

				// Visual states are refreshed for every item in the new selection, not only the
				// newly added ones.
				foreach (object objItem in this.mobjSelectedItems)
				{
					object objValueItem = objItem;
					if (this.mobjItemByObject.ContainsKey(objValueItem))
					{
						BindableListBoxItemBase objListBoxItem = this.mobjItemByObject[objValueItem];
						if (objListBoxItem != null)
						{
							objListBoxItem.ChangeVisualState();
						}
					}
				}

				// Items that were selected before and are absent now make up the removed list, and
				// their containers are reset to the unselected look.
				foreach (object objItem in colPreviousSelectedItems)
				{
					object objValueItem = objItem;
					if (!this.mobjSelectedItems.Contains(objValueItem))
					{
						colUnSelectedItems.Add(objValueItem);
						if (this.mobjItemByObject.ContainsKey(objValueItem))
						{
							BindableListBoxItemBase objListBoxItem = this.mobjItemByObject[objValueItem];
							if (objListBoxItem != null)
							{
								objListBoxItem.ChangeVisualState();
							}
						}
					}
				}

				if (this.SelectionChanged != null)
				{
					this.SelectionChanged(this, new SelectionChangedEventArgs(colUnSelectedItems, colSelectedItems));
				}
			}
		}

		/// <summary>
		/// Gets the contained logical items.
		/// </summary>
		/// <value>The contained logical items.</value>
		protected ICollection LogicalChildren
		{
			get
			{
				// Exposes only the containers that currently exist, not all the data items.
				return this.mobjItemByObject.Values;
			}
		}
	}
}
