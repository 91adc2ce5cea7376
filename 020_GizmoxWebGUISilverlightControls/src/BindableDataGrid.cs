/*
 * Implements a Silverlight DataGrid that mirrors a server-side component-state tree and reports
 * user actions back as events. Columns, rows, selection and header sizes come through bindings to
 * a BindableDataGridDelegate that wraps the grid's state. That delegate treats child components
 * named "DC" as columns and those named "DR" as rows. Each column is bound to the path
 * "c{index}.<property>" on a row delegate, whose c0 through c21 properties return the cell
 * delegate at that position. Cell clicks, edits, deletes, selection changes and checkbox toggles
 * create events through BindingManager or Session, and RaiseEvents is called at once only when the
 * event is critical or the row's "IN" attribute is true. An edit runs in a fixed order:
 * BeginningEdit saves the original text, PreparingCellForEdit captures the cell state and hooks
 * LostFocus, and LostFocus compares the text and raises events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;


namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Implements a wrapper proxy to the Datagrid using binding.
	/// </summary>
	public class BindableDataGrid : BindableDataGridBase, ITabableControl
	{
		/// <summary>
		/// The columns source property.
		/// </summary>
		public static readonly DependencyProperty ColumnsSourceProperty;

		/// <summary>
		/// The rowHeadersWidth property.
		/// </summary>
		public static readonly DependencyProperty InternalRowHeadersWidthProperty;

		/// <summary>
		/// The columnHeadersHeight property.
		/// </summary>
		public static readonly DependencyProperty InternalColumnHeadersHeightProperty;

		/// <summary>
		/// The selectionSource property.
		/// </summary>
		public static readonly DependencyProperty SelectionSourceProperty;

		/// <summary>
		/// The minimum RowHeadersWidth size of this grid.
		/// </summary>
		private const double minimumRowHeadersWidth = 4;

		/// <summary>
		/// The minimum ColumnHeadersHeight size of this grid.
		/// </summary>
		private const double minimumColumnHeadersHeight = 4;

		/// <summary>
		/// The current cell state.
		/// </summary>
		private ComponentState mobjCurrentCellState = null;

		/// <summary>
		/// Paging box control
		/// </summary>
		private BindablePagingBox mobjPagingBox = null;

		/// <summary>
		/// Ignores the next selection.
		/// </summary>
		private bool mblnIgnoreSelection = false;
		/// <summary>
		/// Set by OnBeginningCellEdit when an edit starts on a cell that is not yet current, so
		/// that the CurrentCellChanged callback for that move clears the flag and creates no
		/// CellClick.
		/// </summary>
		private bool mblnCellEditing = false;
		/// <summary>
		/// Set by CellEndEdit when any created edit event should be raised;
		/// OnEditingElementLostFocus clears it and calls RaiseEvents only after CellEndEdit has
		/// returned.
		/// </summary>
		private bool mblnRaiseEvent = false;
		/// <summary>
		/// Holds the cell's "VLB" value from when the edit began and is updated after each detected
		/// change, so CellEndEdit creates events only when the text differs from it.
		/// </summary>
		private string mstrOriginalCellText = string.Empty;

		/// <summary>
		/// Registers the four dependency properties. The column and selection sources have change
		/// callbacks that forward to instance methods. The two header-size properties have no
		/// metadata, so each defaults to 0 until its binding supplies a value, and they are read
		/// only through the clamping getters below.
		/// </summary>
		static BindableDataGrid()
		{
			ColumnsSourceProperty
				= DependencyProperty.Register(
					"ColumnsSource",
					typeof(IEnumerable),
					typeof(BindableDataGrid),
					new PropertyMetadata(OnColumnsSourcePropertyChanged));

			InternalColumnHeadersHeightProperty
				= DependencyProperty.Register(
					"ColumnHeadersHeight",
					typeof(double),
					typeof(BindableDataGrid),
					null);

			InternalRowHeadersWidthProperty
				= DependencyProperty.Register(
					"RowHeadersWidth",
					typeof(double),
					typeof(BindableDataGrid),
					null);

			SelectionSourceProperty
				= DependencyProperty.Register(
					"SelectionSource",
					typeof(IEnumerable),
					typeof(BindableDataGrid),
					new PropertyMetadata(OnSelectionSourcePropertyChanged));
		}

		/// <summary>
		/// Columns are built from the server's column states, not generated from item properties,
		/// and the handlers wired here turn focus, edit, cell and key activity into events.
		/// </summary>
		public BindableDataGrid()
		{
			this.AutoGenerateColumns = false;
			this.GridLinesVisibility = DataGridGridLinesVisibility.All;
			this.IsReadOnly = false;
			this.GotFocus += new RoutedEventHandler(OnGotFocus);
			this.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(OnBeginningCellEdit);
			this.PreparingCellForEdit += new EventHandler<DataGridPreparingCellForEditEventArgs>(OnPreparingCellForEdit);
			this.CurrentCellChanged += new EventHandler<EventArgs>(OnCurrentCellChanged);
			this.KeyUp += new KeyEventHandler(OnKeyUp);
		}

		/// <summary>
		/// Applies the bindings.
		/// </summary>
		protected override void ApplyBindings()
		{
			// Each binding path below starts with "Delegate.", so selection mode, columns, rows,
			// selection and header settings all resolve against the delegate attached here.
			BindingManager.SetDelegate(this, typeof(BindableDataGridDelegate));
			this.SetBinding(DataGrid.SelectionModeProperty, new Binding("Delegate.MultiSelect"));
			this.SetBinding(ColumnsSourceProperty, new Binding("Delegate.Columns"));
			this.SetBinding(DataGrid.ItemsSourceProperty, new Binding("Delegate.Items"));
			this.SetBinding(SelectionSourceProperty, new Binding("Delegate.SelectedItems"));
			this.SetBinding(DataGrid.HeadersVisibilityProperty, new Binding("Delegate.HeadersVisible"));
			this.SetBinding(InternalColumnHeadersHeightProperty, new Binding("Delegate.ColumnHeadersHeight"));
			this.SetBinding(InternalRowHeadersWidthProperty, new Binding("Delegate.RowHeadersWidth"));
		}

		/// <summary>
		/// Called when [apply template].
		/// </summary>
		public override void OnApplyTemplate()
		{
            base.OnApplyTemplate();
			// Header sizes are copied from the clamped getters when the template is applied. A
			// bound height of 2 is raised to 4 here, and a height of 23 is kept as it is.
			this.ColumnHeaderHeight = this.InternalColumnHeadersHeight;
			this.RowHeaderWidth = InternalRowHeadersWidth;
			// The "PagingBoxElement" template part may be absent or of another type; the cast then
			// yields null and binding the paging box is skipped.
			this.mobjPagingBox = GetTemplateChild("PagingBoxElement") as BindablePagingBox;
			IBindableControl objControl = this.mobjPagingBox;
			if (objControl != null)
			{
				objControl.Bind();
			}
			BindingManager.ApplyFont(this);
        }

		/// <summary>
		/// Delete creates and raises a "Delete" event when the current cell's parent has "IN"
		/// false. Enter, Left, Right and Down commit the cell edit and mark the key handled when
		/// "IN" is true. Up and Insert do nothing.
		/// </summary>
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Delete:
 					ComponentState objState = GetCurrentCellState();
					if (objState != null && !objState.Parent.GetAttribute("IN", false))
					{
						BindingManager.CreateEvent((FrameworkElement)this, "Delete", null, true, false);
						BindingManager.RaiseEvents();
					}
					break;
				case Key.Enter:
				case Key.Left:
				case Key.Right:
				case Key.Down:
					ComponentState objEdit = GetCurrentCellState();
					if (objEdit != null && objEdit.Parent.GetAttribute("IN", false))
					{
						e.Handled = true;
						// Commits only the cell-level edit; passing true leaves edit mode after
						// the commit.
						CommitEdit(DataGridEditingUnit.Cell, true);
					}					
					break;
				case Key.Up:
					break;
				case Key.Insert:
					break;
			}
		}

		private void OnGotFocus(object sender, RoutedEventArgs e)
		{
			// Creates a "GotFocus" event for the grid without calling RaiseEvents.
			BindingManager.CreateEvent((FrameworkElement)this, "GotFocus", true);
		}

		/// <summary>
		/// Turns a move of the current cell into a "CellClick" event for the new cell, and raises
		/// it at once only when CLICK is critical for the grid. Two flags can each swallow one
		/// callback. mblnIgnoreSelection is set while the server's selection is applied.
		/// mblnCellEditing is set when an edit began on a cell that was not current. While the
		/// first flag is set, the second is left unchanged.
		/// </summary>
		private void OnCurrentCellChanged(object sender, EventArgs e)
		{
			if (mblnIgnoreSelection)
			{
				// Ignore the first event raised
				this.mblnIgnoreSelection = false;	
			}
			else
			{
				if (this.mblnCellEditing == true)
				{
					mblnCellEditing = false;
					return;
				}

				// A null state means there is no current item, or the item has no cells, so no
				// event is created.
				ComponentState objCellState = GetCurrentCellState();
				if (objCellState != null)
				{
					Event objEvent = BindingManager.CreateEvent(objCellState, "CellClick", null, true, false);
					if (BindingManager.IsCriticalEvent(this, EventTypes.CLICK))
					{
						BindingManager.RaiseEvents();
					}
				}
			}
		}
		
		private void CellEndEdit(TextBox objEditingTextBox)
		{
			// An unchanged text, for example the original "5" left as "5", produces no events and
			// leaves mblnRaiseEvent as it was.
			if (this.mstrOriginalCellText != objEditingTextBox.Text)
			{
				// This method only sets mblnRaiseEvent when CellEndEdit is critical; the caller
				// does the raising.
				Event objEvent = BindingManager.CreateEvent(this.mobjCurrentCellState, "CellEndEdit", null, true, false);
				if (BindingManager.IsCriticalEvent(this, EventTypes.END_EDIT))
				{
					// We do not want to interfere with the current event flow
					mblnRaiseEvent = true;
				}
				
				objEvent = BindingManager.CreateEvent(this.mobjCurrentCellState, "ValueChange", null, true, false);
				this.mstrOriginalCellText = objEditingTextBox.Text;  // It's important to set this after the creation of the event!!
				objEvent.SetProperty("TX", mstrOriginalCellText);
				if (BindingManager.IsCriticalEvent(this, EventTypes.VALUE_CHANGE))
				{
					// We do not want to interfere with the current event flow
					mblnRaiseEvent = true;	
				}
				
				// Do we need to force a post back?
				if (this.mobjCurrentCellState.Parent.GetAttribute("IN", false))
				{
					// We do not want to interfere with the current event flow
					mblnRaiseEvent = true;
				}				
			}
		}

		/// <summary>
		/// Maps the current item and column to a cell state. The current item must be a
		/// BindableDataGridItemDelegate with at least one cell, and the column's DisplayIndex, not
		/// its position in Columns, chooses the cell. The method returns null in every other case.
		/// </summary>
		private ComponentState GetCurrentCellState()
		{
			ComponentState objState = null;
			if (this.CurrentItem != null)
			{
				BindableDataGridItemDelegate objDelegate = this.CurrentItem as BindableDataGridItemDelegate;
				if (objDelegate != null)
				{
					if ((objDelegate.Cells != null) && (objDelegate.Cells.Count > 0))
						objState = objDelegate.Cells[this.CurrentColumn.DisplayIndex].CellState;
				}
			}
			
			return objState;
		}

		/// <summary>
		/// mblnCellEditing becomes true when the edit targets a column or row other than the
		/// current one, or has no row. The CurrentCellChanged that follows the move then sends no
		/// CellClick. For cells whose "TP" is "1", the "VLB" value is saved as the original text
		/// and a "CellBeginEdit" event is created, then raised at once when BEGIN_EDIT is critical.
		/// </summary>
		private void OnBeginningCellEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			mblnCellEditing = (e.Column != this.CurrentColumn) || (e.Row == null) || (e.Row.DataContext != this.CurrentItem);
			ComponentState objState = GetCurrentCellState();
			if (objState != null)
			{
				if (objState.IsAttribute("TP", "1"))
				{
					mstrOriginalCellText = objState.GetAttribute("VLB", "");
 					Event objEvent = BindingManager.CreateEvent(objState, "CellBeginEdit", null, true, false);
					if (BindingManager.IsCriticalEvent(this, EventTypes.BEGIN_EDIT))
					{
						BindingManager.RaiseEvents();						
					}
				}
			}
		}
		
		/// <summary>
		/// After the base handling, and only while the grid is bound and not suspended, sends the
		/// selected rows as a comma-separated id list in the "VLB" property of a "SelectionChanged"
		/// event.
		/// </summary>
		protected override void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(e);
			if (BindingManager.IsBinded(this) && (BindingManager.IsSuspended == false))
			{
				string strID = "";
				foreach (BindableDataGridItemDelegate objTask in this.SelectedItems)
				{
					// The id is the second '_'-separated part of the first cell's parent id.
					// Parent ids "a_3" and "a_7" build ",3,7".
					string[] strName = objTask.Cells[0].CellState.Parent.Id.Split('_');
					strID = strID + "," + strName[1];
				}
				
				// An empty selection leaves strID empty, so no event is created.
				if (strID != string.Empty)
				{
					// Drops the leading comma, so ",3,7" becomes "3,7".
					strID = strID.Substring(1, strID.Length - 1);
					Event objEvent = BindingManager.CreateEvent(this, "SelectionChanged", true);
					objEvent.SetProperty("VLB", strID);
					// Only Control pressed on its own marks the selection as incremental; Control
					// with Shift does not.
					if (Keyboard.Modifiers == ModifierKeys.Control)
					{
						objEvent.SetProperty("Incremental", "1");
					}
					if (BindingManager.IsCriticalEvent(this, EventTypes.SELECT))
					{
						BindingManager.RaiseEvents();
					}
				}
			}
		}

		/// <summary>
		/// Stores the cell state that CellEndEdit later reports on. For cells whose "TP" is "1", it
		/// hooks LostFocus on the editing element, and a handler is added each time a cell is
		/// prepared.
		/// </summary>
		private void OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
		{
			this.mobjCurrentCellState = GetCurrentCellState();
			if (mobjCurrentCellState != null)
			{
				if (mobjCurrentCellState.IsAttribute("TP", "1"))
				{
					e.EditingElement.LostFocus += new RoutedEventHandler(OnEditingElementLostFocus);
				}
			}
		}

		private void OnEditingElementLostFocus(object sender, RoutedEventArgs e)
		{
			// The text comes from the element that lost focus, taken as a TextBox.
			TextBox objEditingTextBox = e.OriginalSource as TextBox;
			CellEndEdit(objEditingTextBox);
			if (mblnRaiseEvent)
			{
				mblnRaiseEvent = false;
				BindingManager.RaiseEvents();
			}
		}
		#region ColumnsSource

		/// <summary>
		/// Forwards the dependency-property change to the instance method with the old and new
		/// values.
		/// </summary>
		private static void OnColumnsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableDataGrid control = d as BindableDataGrid;
			if (control != null)
			{
				control.OnColumnsSourceChanged(e.OldValue, e.NewValue);
			}
		}

		/// <summary>
		/// Moves the collection-change subscription from the old source to the new one, then
		/// rebuilds every column in source order. The n-th ComponentState binds to "c{n}" on each
		/// row. A source that is not an IEnumerable&lt;ComponentState&gt; leaves no columns.
		/// </summary>
		protected virtual void OnColumnsSourceChanged(object oldColumnsSource, object newColumnsSource)
		{
			INotifyCollectionChanged objOldNotify = oldColumnsSource as INotifyCollectionChanged;
			if (objOldNotify != null)
			{
				objOldNotify.CollectionChanged -= OnColumnsCollectionChanged;
			}
			INotifyCollectionChanged objNewNotify = newColumnsSource as INotifyCollectionChanged;
			if (objNewNotify != null)
			{
				objNewNotify.CollectionChanged += OnColumnsCollectionChanged;
			}
			// Clear current columns
			this.Columns.Clear();
			var objColumns = newColumnsSource as IEnumerable<ComponentState>;
			if (objColumns != null)
			{
				int intColIndex = 0;
				foreach (var objColumn in objColumns)
				{
					this.Columns.Add(GetColumnObject(objColumn, intColIndex));
					intColIndex++;
				}
			}
			else
			{
				this.Columns.Clear();
			}
		}

		/// <summary>
		/// Any change, including the Reset from BindableCollection.Reload, rebuilds all columns.
		/// Passing sender as both old and new removes the handler and adds it back, so exactly one
		/// subscription remains.
		/// </summary>
		private void OnColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnColumnsSourceChanged(sender, sender);
		}

		#endregion

		#region SelectionSource

		private static void OnSelectionSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableDataGrid control = d as BindableDataGrid;

			if (control != null)
			{
				// Both values are cast to IEnumerable, which matches the registered property type.
				control.OnSelectionSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
			}
		}

		/// <summary>
		/// Applies the server's selection to the grid. mblnIgnoreSelection is set first, so a
		/// current-cell change caused here is not sent back as a CellClick. Extended mode adds the
		/// new items and then removes old items that are missing from the new set. Single mode
		/// selects the first new item, or null when the source is empty.
		/// </summary>
		protected virtual void OnSelectionSourceChanged(IEnumerable oldSelectionSource, IEnumerable newSelectionSource)
		{
			object objCurrentItem = this.CurrentItem;
			mblnIgnoreSelection = true;
			if (this.SelectionMode == DataGridSelectionMode.Extended)
			{
				// Snapshot of the selection before any change, used at the end to find the items
				// to drop.
				var olditems = new List<object>();
				foreach (object objItem in this.SelectedItems)
				{
					olditems.Add(objItem);
				}

				var items = new List<object>();
				// The new selection is copied into a list so it can be searched with Contains
				// below.
				foreach (object objItem in newSelectionSource)
				{
					items.Add(objItem);
				}

				foreach (object objItem in items)
				{
					try
					{
						// An exception from adding one item is shown as a message through the
						// application's IApp, and the loop continues with the next item.
						this.SelectedItems.Add(objItem);
					}
					catch (Exception e)
					{
						((IApp)Application.Current).ShowMessage(e.Message);
					}
				}

				foreach (object objItem in olditems)
				{
					// Items in both the old and the new selection stay selected; only items
					// missing from the new set are removed.
					if (!items.Contains(objItem))
					{
						this.SelectedItems.Remove(objItem);
					}

				}
			}
			else
			{
				bool blnIsFound = false;
				foreach (object objItem in newSelectionSource)
				{
					blnIsFound = true;
					SelectedItem = objItem;
					break;
				}

				if (!blnIsFound)
				{
					SelectedItem = null;
				}
			}

			// If the current item did not change, no CurrentCellChanged callback will come to
			// clear the flag, so it is cleared here.
			if (this.CurrentItem == objCurrentItem)
			{
				mblnIgnoreSelection = false;
			}
		}

		#endregion

		/// <summary>
		/// Gets the column object.
		/// </summary>
		/// <param name="objColumnState">State of the column object.</param>
		/// <param name="intIndex">Index of the int.</param>
		/// <returns></returns>
		private DataGridBoundColumn GetColumnObject(ComponentState objColumnState, int intIndex)
		{
			DataGridBoundColumn objColumn = null;
			string strType = objColumnState.Type;
			if (strType != null)
			{
				// The column state's Type chooses the column class: "6" combo box, "5" button, "4"
				// read-only link, "3" image, "2" check box. Any other value, or null, gives a text
				// column.
				switch (strType)
				{
					case "6":
						objColumn = new BindableDataGridComboBoxColumn()
														{	
															Binding = new Binding(string.Format("c{0}.ComboValue", intIndex)),
															ItemsSourceBinding =  new Binding(string.Format("c{0}.DropDownItemsSource", intIndex)),
															DropDownStyleBinding = new Binding(string.Format("c{0}.DropDownStyle", intIndex)),
															MaxVisibileItemsBinding = new Binding(string.Format("c{0}.DropDownMaxVisibileItems", intIndex)),
															SelectedItemBinding = new Binding(string.Format("c{0}.DropDownSelectedItem", intIndex)),
															AutoCompleteModeBinding = new Binding(string.Format("c{0}.DropDownAutoCompleteMode", intIndex))
														};

						break;
					case "5":
						objColumn = new BindableDataGridButtonColumn()
						{
							Binding = new Binding(string.Format("c{0}.ButtonContent", intIndex))
						};
						break;
					case "4":
						objColumn = new BindableDataGridLinkLableColumn()
						{
							Binding = new Binding(string.Format("c{0}.LinkText", intIndex)),
							IsReadOnly = true
						};
						break;
					case "3":
						objColumn = new BindableDataGridImageBoxColumn()
						{
							Binding = new Binding(string.Format("c{0}.ImageSource", intIndex)),
							StretchBinding = new Binding(string.Format("c{0}.Stretch", intIndex)),
							VerticalAlignmentBinding = new Binding(string.Format("c{0}.VerticalAlignment", intIndex)),
							HorizontalAlignmentBinding = new Binding(string.Format("c{0}.HorizontalAlignment", intIndex))
						};
						break;
					case "2":
						objColumn = new BindableDataGridCheckBoxColumn();
						// For index 2 the path is "c2.IsChecked", which resolves to the row
						// delegate's c2 cell and its IsChecked property.
						objColumn.Binding = new Binding(string.Format("c{0}.IsChecked", intIndex));						
						break;
					default:
						objColumn = new DataGridTextColumn();
						objColumn.Binding = new Binding(string.Format("c{0}.Text", intIndex));
						break;
				}
			}
			else
			{
				// A null type gets the same text column as an unknown type, bound to "c{n}.Text".
				objColumn = new DataGridTextColumn();
				objColumn.Binding = new Binding(string.Format("c{0}.Text", intIndex));
			}
			
			var objColumnDelegate
				= new BindableDataGridColumnDelegate(objColumnState);

			objColumn.Header = objColumnDelegate.HeaderText;
			// Width comes from the "W" attribute as pixels, or 50 when it is absent.
			objColumn.Width = new DataGridLength(objColumnState.GetAttribute("W", 50d));
			return objColumn;
		}

		/// <summary>
		/// Returns the cell at intColumnIndex from the row delegate in the element's DataContext,
		/// or null when the DataContext is not a row delegate. The index must be within the row's
		/// cell count.
		/// </summary>
		internal static ComponentState GetCellState(FrameworkElement objElement, int intColumnIndex)
		{
			var objItem = objElement.DataContext as BindableDataGridItemDelegate;
			if (objItem != null)
			{
				return objItem.Cells[intColumnIndex].CellState;
			}

			return null;
		}

		/// <summary>
		/// Gets the internal ColumnHeadersHeight with potential minimum.
		/// </summary>
		/// <value>The internal ColumnHeadersHeight.</value>
		public double InternalColumnHeadersHeight
		{
			get
			{
				// Values below 4, including the unbound default of 0, are raised to 4; a value of
				// 23 is returned as it is.
				double intHeight = (double)((double)this.GetValue(InternalColumnHeadersHeightProperty));
				return (intHeight >= minimumColumnHeadersHeight) ? intHeight : minimumColumnHeadersHeight;
			}
		}

		/// <summary>
		/// Gets the internal RowHeadersWidth with potential minimum.
		/// </summary>
		/// <value>The internal RowHeadersWidth.</value>
		public double InternalRowHeadersWidth
		{
			get
			{
				// Clamped the same way as the column header height: 0 becomes 4 and 50 stays 50.
				double intWidth = (double)((double)this.GetValue(InternalRowHeadersWidthProperty));
				return (intWidth >= minimumRowHeadersWidth) ? intWidth : minimumRowHeadersWidth;
			}
		}

		/// <summary>
		/// Tab navigation always treats the grid as enabled.
		/// </summary>
		bool ITabableControl.Enabled()
		{
			return true;
		}

		void ITabableControl.Focus()
		{
			// Calls the control's own Focus; the returned bool is not used.
			this.Focus();
		}

		/// <summary>
		/// For internal usage only. DO NOT USE!
		/// </summary>
		public class BindableDataGridCellDelegate : BindingDelegate
		{
			/// <summary>
			/// Wraps one cell's state. The column binding paths such as "c{n}.Text" and
			/// "c{n}.IsChecked" land on this class's properties, and OnAttributeChange turns
			/// attribute changes into property notifications for those bindings.
			/// </summary>
			public BindableDataGridCellDelegate(ElementState objState)
				: base(objState)
			{
			}

			public ComponentState CellState
			{
				get
				{
					return (ComponentState)this.State;
				}
			}

			public BindableDropDownStyle DropDownStyle
			{
				get
				{
                    // The drop-down style, the limit of 8 visible items, the null selected item
                    // and the None auto-complete mode are fixed, whatever the cell state holds.
                    return BindableDropDownStyle.DropDown;
				}
			}

			public int DropDownMaxVisibileItems
			{
				get
				{
					return 8;
				}
			}

			public ElementState DropDownSelectedItem
			{
				get
				{
					return null;
				}
			}

			public BindableAutoCompleteMode DropDownAutoCompleteMode
			{
				get
				{
                    return BindableAutoCompleteMode.None;
				}
			}

			public bool IsReadOnly
			{
				get
				{
					return false;
				}
			}
			public bool IsHitTestVisible
			{
				get
				{
					return true;
				}
			}

			public ImageSource ImageSource
			{
				get
				{
					// The image is read from the cell's "IM" attribute.
					return this.State.GetAttributeAsImage("IM");
				}
			}

			/// <summary>
			/// Uses the cell's own child elements when it has any. Otherwise it finds the cell's
			/// index within its row, takes the row's parent, picks the "DC" component at that same
			/// index, and returns the child elements of that component's last element. For a cell
			/// at index 1 with no elements, that is the second "DC" component. When any step finds
			/// nothing, it returns null.
			/// </summary>
			public ICollection<ElementState> DropDownItemsSource
			{
				get
				{
					if (State.Elements.Count > 0)
					{
						return State.Elements;
					}
					else
					{
						var objRowState = State.Parent as ComponentState;
						if (objRowState != null)
						{
							int intColIndex = objRowState.Components.IndexOf(State);
							if (intColIndex > -1)
							{
								var objTable = objRowState.Parent as ComponentState;
								if (objTable != null)
								{
									var objColngs = objTable.Components.Where(component => component.Name == "DC").ToList();
									if (objColngs != null)																		
									{
										if (objColngs.Count > intColIndex)
										{
											if (objColngs[intColIndex].Elements.Count > 0)
											{
												var objElement = objColngs[intColIndex].Elements.Last();
												if (objElement != null)
												{
													return objElement.Elements;
												}
											}
										}
									}
								}
							}
						}
					}

					return null;
				}
			}

			/// <summary>
			/// Text and ComboValue read and write the same "VLB" attribute, so an edit through
			/// either is visible through the other.
			/// </summary>
			public string Text
			{
				get
				{
					return GetValue("VLB", string.Empty);
				}

				set
				{
					SetValue("VLB", value);
				}
			}

			public string ComboValue
			{
				get
				{
					return GetValue("VLB", string.Empty);
				}

				set
				{
					SetValue("VLB", value);
				}
			}

			/// <summary>
			/// LinkText and ButtonText share the "TX" attribute in the same way.
			/// </summary>
			public string LinkText
			{
				get
				{
					return GetValue("TX", string.Empty);
				}

				set
				{
					SetValue("TX", value);
				}
			}

			public string ButtonText
			{
				get
				{
					return GetValue("TX", string.Empty);
				}

				set
				{
					SetValue("TX", value);
				}
			}

			public BindableTextImageData ButtonContent
			{
				get
				{
					// Builds a new BindableTextImageData from "TX" on every read, with a null
					// second argument.
					return new BindableTextImageData(GetValue("TX", string.Empty), null);
				}
			}

			/// <summary>
			/// Writing stores "C", then creates three events in order: "CellContentClick",
			/// "ValueChange" with "Checked" set to "1" or "0", and "CellClick". RaiseEvents is
			/// called after each one that is critical. For CellClick it is also called when the
			/// parent's "IN" is true.
			/// </summary>
			public bool IsChecked
			{
				get
				{
					return GetValue("C", false);
				}

				set
				{
					SetValue("C", value);
					Event objEvent = Session.CreateEvent(this.CellState, "CellContentClick", true);
					if (this.CellState.IsCriticalEvent(EventTypes.BUTTONFEED))
					{
						BindingManager.RaiseEvents();
					}

					objEvent = Session.CreateEvent(this.CellState, "ValueChange", true);
					objEvent.SetProperty("Checked", value ? "1" : "0");
					if (this.CellState.IsCriticalEvent(EventTypes.VALUE_CHANGE))
					{
						BindingManager.RaiseEvents();
					}

					objEvent = Session.CreateEvent(this.CellState, "CellClick", true);
					if (this.CellState.IsCriticalEvent(EventTypes.CLICK) || this.CellState.Parent.GetAttribute("IN", false))
					{
						BindingManager.RaiseEvents();
					}
				}
			}

			/// <summary>
			/// Maps changed attributes to bound properties: "TX" to LinkText and ButtonText, "C" to
			/// IsChecked, and "VLB" to Text and ComboValue. Any other attribute gets only the base
			/// handling.
			/// </summary>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				if (strAttribute == "TX")
				{
					OnPropertyChanged("LinkText");
					OnPropertyChanged("ButtonText");
				}

				if (strAttribute == "C")
				{
					OnPropertyChanged("IsChecked");
				}

				if (strAttribute == "VLB")
				{
					OnPropertyChanged("Text");
					OnPropertyChanged("ComboValue");
				}
			}
				
		}

		/// <summary>
		/// For internal usage only. DO NOT USE!
		/// </summary>
		public class BindableDataGridItemDelegate : BindingDelegate
		{
			private IList<BindableDataGridCellDelegate> mobjCells = null;

			public BindableDataGridItemDelegate(ElementState objState)
				: base(objState)
			{
			}

			/// <summary>
			/// Built on first read from the row's child components, each wrapped as a cell
			/// delegate, and the same list is returned on later reads.
			/// </summary>
			public IList<BindableDataGridCellDelegate> Cells
			{
				get
				{
					if (mobjCells == null)
						mobjCells = ((ComponentState)this.State).Components.ToListWithWrapper<ComponentState, BindableDataGridCellDelegate>();
					return mobjCells;
				}
			}
			
			/// <summary>
			/// c0 through c21 are the targets of the column paths "c{n}.…". Each returns the cell
			/// at its index, or null when the row has fewer cells, so a binding to a missing cell
			/// resolves to null.
			/// </summary>
			public BindableDataGridCellDelegate c0
			{
				get
				{
					if (Cells.Count > 0)
					{
						return this.Cells[0];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c1
			{
				get
				{
					if (Cells.Count > 1)
					{
						return this.Cells[1];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c2
			{
				get
				{
					if (Cells.Count > 2)
					{
						return this.Cells[2];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c3
			{
				get
				{
					if (Cells.Count > 3)
					{
						return this.Cells[3];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c4
			{
				get
				{
					if (Cells.Count > 4)
					{
						return this.Cells[4];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c5
			{
				get
				{
					if (Cells.Count > 5)
					{
						return this.Cells[5];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c6
			{
				get
				{
					if (Cells.Count > 6)
					{
						return this.Cells[6];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c7
			{
				get
				{
					if (Cells.Count > 7)
					{
						return this.Cells[7];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c8
			{
				get
				{
					if (Cells.Count > 8)
					{
						return this.Cells[8];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c9
			{
				get
				{
					if (Cells.Count > 9)
					{
						return this.Cells[9];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c10
			{
				get
				{
					if (Cells.Count > 10)
					{
						return this.Cells[10];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c11
			{
				get
				{
					if (Cells.Count > 11)
					{
						return this.Cells[11];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c12
			{
				get
				{
					if (Cells.Count > 12)
					{
						return this.Cells[12];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c13
			{
				get
				{
					if (Cells.Count > 13)
					{
						return this.Cells[13];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c14
			{
				get
				{
					if (Cells.Count > 14)
					{
						return this.Cells[14];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c15
			{
				get
				{
					if (Cells.Count > 15)
					{
						return this.Cells[15];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c16
			{
				get
				{
					if (Cells.Count > 16)
					{
						return this.Cells[16];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c17
			{
				get
				{
					if (Cells.Count > 17)
					{
						return this.Cells[17];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c18
			{
				get
				{
					if (Cells.Count > 18)
					{
						return this.Cells[18];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c19
			{
				get
				{
					if (Cells.Count > 19)
					{
						return this.Cells[19];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c20
			{
				get
				{
					if (Cells.Count > 20)
					{
						return this.Cells[20];
					}

					return null;
				}
			}

			public BindableDataGridCellDelegate c21
			{
				get
				{
					if (Cells.Count > 21)
					{
						return this.Cells[21];
					}

					// Same pattern as c0, for index 21.
					return null;
				}
			}
				
		}
				
		/// <summary>
		/// For internal usage only. DO NOT USE!
		/// </summary>
		public class BindableCollection<T> : ICollection<T>, INotifyCollectionChanged
		{
			/// <summary>
			/// ocurred when colection changed.
			/// </summary>
			public event NotifyCollectionChangedEventHandler CollectionChanged;

			/// <summary>
			/// The items list.
			/// </summary>
			private List<T> mobjItems = new List<T>();

			/// <summary>
			/// A list-backed collection. Reload is its only source of CollectionChanged; Add, Clear
			/// and Remove through ICollection&lt;T&gt; change the items without raising it.
			/// AddRange enumerates objItems once at construction.
			/// </summary>
			public BindableCollection(IEnumerable<T> objItems)
			{
				mobjItems.AddRange(objItems);
			}

			/// <summary>
			/// Replaces the contents with a fresh enumeration and raises Reset. A deferred query
			/// such as ColumnsEnumerator is therefore read again against the current components.
			/// </summary>
			public void Reload(IEnumerable<T> objItems)
			{
				mobjItems.Clear();
				mobjItems.AddRange(objItems);
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}

			/// <summary>
			/// Raises the <see cref="E:CollectionChanged"/> event.
			/// </summary>
			/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
			protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
			{
				// With no subscribers nothing is raised.
				if (CollectionChanged != null)
				{
					this.CollectionChanged(this, e);
				}
			}

			#region ICollection<T> Members

			void ICollection<T>.Add(T item)
			{
				mobjItems.Add(item);
			}

			void ICollection<T>.Clear()
			{
				mobjItems.Clear();
			}

			bool ICollection<T>.Contains(T item)
			{
				return mobjItems.Contains(item);
			}

			void ICollection<T>.CopyTo(T[] array, int arrayIndex)
			{
				mobjItems.CopyTo(array,arrayIndex);
			}

			int ICollection<T>.Count
			{
				get { return mobjItems.Count; }
			}

			bool ICollection<T>.IsReadOnly
			{
				get { return false; }
			}

			bool ICollection<T>.Remove(T item)
			{
				return mobjItems.Remove(item);
			}

			System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
			{
				return mobjItems.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return mobjItems.GetEnumerator();
			}

			#endregion
		}
		
		/// <summary>
		/// For internal usage only. DO NOT USE!
		/// </summary>
		public class BindableDataGridDelegate : BindingDelegate
		{
			/// <summary>
			/// Created lazily by Columns and Items and refilled in place by Reload, so the grid
			/// keeps one instance of each and learns of changes through Reset rather than through a
			/// new source.
			/// </summary>
			private BindableCollection<BindableDataGridItemDelegate> mobjItems = null;
			private BindableCollection<ComponentState> mobjColumns = null;
			
			/// <summary>
			/// A deferred query that reads the current components named "DC" again on each
			/// enumeration.
			/// </summary>
			private IEnumerable<ComponentState> ColumnsEnumerator
			{
				get
				{
					return Components.Where(component => component.Name == "DC");
				}
			}

			public BindableCollection<ComponentState> Columns
			{
				get
				{
					if (mobjColumns == null)
					{
						mobjColumns = new BindableCollection<ComponentState>(ColumnsEnumerator);
					}

					return mobjColumns;
				}
			}

			private IEnumerable<BindableDataGridItemDelegate> ItemsEnumerator
			{
				get
				{
					// Rows are the components named "DR", each presented as a
					// BindableDataGridItemDelegate.
					return Components.WhereWithWrapper<ComponentState, BindableDataGridItemDelegate>(component => component.Name == "DR");
				}
			}

			public BindableCollection<BindableDataGridItemDelegate> Items
			{
				get
				{
					if (mobjItems == null)
					{
						mobjItems = new BindableCollection<BindableDataGridItemDelegate>(ItemsEnumerator);
					}

					return mobjItems;
				}
			}

			/// <summary>
			/// Recomputed on every read. A row counts as selected when its first child component
			/// has "SE" equal to "1", and each selected row is wrapped in a new item delegate.
			/// </summary>
			public IEnumerable<BindableDataGridItemDelegate> SelectedItems
			{
				get
				{
					var objSelectedItems = new List<BindableDataGridItemDelegate>();
					foreach (ComponentState objTable in Components)
					{
						if (objTable.Name == "DR")
						{
							ComponentState objCell = objTable.Components.ElementAt(0);
							if (objCell!= null)
							{
								if (objCell.IsAttribute("SE","1"))
								{
									objSelectedItems.Add(new BindableDataGridItemDelegate(objTable));					
								}
							}
						}
					}
					return objSelectedItems;					
				}
				set
				{
				}
			}

			/// <summary>
			/// "TOP" and "CP" are read as doubles that default to 1 and are truncated to int. CP 2
			/// with TOP 5 gives the PagingText "2 / 5".
			/// </summary>
			public int TotalPages
			{
				get
				{
					return (int)GetValue("TOP", 1d);
				}
			}

			public int CurrentPage
			{
				get
				{
					return (int)GetValue("CP", 1d);
				}
			}

			public string PagingText
			{
				get
				{
				
					return string.Format("{0} / {1}", CurrentPage, TotalPages);
				}
			}

			public double ColumnHeadersHeight
			{
				get
				{
					// Defaults to 23 when "CHS" is absent; the grid clamps the bound value to at
					// least 4.
					return (double)GetValue("CHS", 23d);
				}
			}

			public double RowHeadersWidth
			{
				get
				{
					// Defaults to 50 when "RHS" is absent and is clamped in the same way.
					return (double)GetValue("RHS", 50d);
				}
			}

			/// <summary>
			/// Reads "CHS" and "RHS" as strings: "0" hides that header, and any other value, or no
			/// value, shows it. CHS "0" with RHS "40" gives Row. The same "0" read through
			/// ColumnHeadersHeight yields a height that the grid clamps to 4.
			/// </summary>
			public DataGridHeadersVisibility HeadersVisible
			{
				get
				{
					bool blnShowColumns = GetValue("CHS", "1") == "0" ? false : true;
					bool blnShowRows = GetValue("RHS", "1") == "0" ? false : true;
					if (blnShowColumns && blnShowRows)
					{
						return DataGridHeadersVisibility.All;
					}

					if (blnShowColumns)
					{
						return DataGridHeadersVisibility.Column;
					}

					if (blnShowRows)
					{
						return DataGridHeadersVisibility.Row;
					}

					return DataGridHeadersVisibility.None;
				}
			}

			public DataGridSelectionMode MultiSelect
			{
				get
				{
					// "MU" equal to "0" gives Single, and anything else or no value gives
					// Extended; OnSelectionSourceChanged branches on this mode.
					if (GetValue("MU", "1") == "0")
					{
						return DataGridSelectionMode.Single;
					}

					return DataGridSelectionMode.Extended;
				}
			}
				
			private ICollection<ComponentState> Components
			{
				get
				{
					return ((ComponentState)this.State).Components;
				}
			}

			public BindableDataGridDelegate()
			{
			}

			/// <summary>
			/// On "Components", both collections are reloaded in place. Columns come first, so
			/// their Reset rebuilds the grid columns before the rows are reloaded. SelectedItems is
			/// then notified, which reaches OnSelectionSourceChanged through its binding. "RHS" and
			/// "CHS" changes notify only HeadersVisible.
			/// </summary>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				if (strAttribute == "Components")
				{
					Columns.Reload(ColumnsEnumerator);
					Items.Reload(ItemsEnumerator);
					OnPropertyChanged("SelectedItems");
				}
				else if (strAttribute == "TOP")
				{
					OnPropertyChanged("TotalPages");
					OnPropertyChanged("PagingText");
				}
				else if (strAttribute == "CP")
				{
					OnPropertyChanged("CurrentPage");
					OnPropertyChanged("PagingText");
				}
				else if (strAttribute == "MU")
				{
					OnPropertyChanged("MultiSelect");
				}
				else if (strAttribute == "RHS")
				{
					OnPropertyChanged("HeadersVisible");
				}
				else if (strAttribute == "CHS")
				{
					OnPropertyChanged("HeadersVisible");
				}
			}
			
		}

		/// <summary>
		/// For internal usage only. DO NOT USE!
		/// </summary>
		public class BindableDataGridColumnDelegate : BindingDelegate
		{
			public BindableDataGridColumnDelegate(ElementState objColumnState)
				: base(objColumnState)
			{
			}

			/// <summary>
			/// Uses the first child element's Text when the column state has children, otherwise
			/// the column state's own Text.
			/// </summary>
			public string HeaderText
			{
				get
				{
					if (this.State.Elements.Count > 0)
					{
						return this.State.Elements.First().Text;
					}
					return this.State.Text;
				}
			}
		}
	}
}
