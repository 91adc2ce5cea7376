/*
 * Shows server-described grid state in a Silverlight DataGrid and reports user actions back as
 * events. The grid's bindings resolve against a BindableDataGridDelegate. That delegate exposes
 * the grid state's child components: those named "DC" become columns and those named "DR" become
 * rows wrapped in item delegates. A row is selected when its first component has SE "1". Columns
 * are rebuilt whenever the bound column source changes. Column i binds to path c{i}, which the
 * item delegate resolves to its i-th cell delegate. Focus, cell click, edit begin/end, Delete and
 * selection changes become BindingManager events, most of them raised at once only when
 * IsCriticalEvent reports them critical. Two flags coordinate the handlers: mblnIgnoreSelection
 * hides current-cell changes caused by server selection, and mblnCellEditing hides them during a
 * text edit.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight.State;

#endregion

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableDataGrid : DataGrid
	{
		/// <summary>
		/// Registers the four dependency properties. Only ColumnsSource and SelectionSource get
		/// change callbacks. The two header-size properties are registered under the DataGrid
		/// property names but only hold bound values, which OnApplyTemplate copies onto the grid.
		/// </summary>
		static BindableDataGrid()
		{
			BindableDataGrid.ColumnsSourceProperty =
				DependencyProperty.Register("ColumnsSource", typeof (IEnumerable), typeof (BindableDataGrid),
					new PropertyChangedCallback(OnColumnsSourcePropertyChanged));
			BindableDataGrid.InternalColumnHeadersHeightProperty =
				DependencyProperty.Register("ColumnHeadersHeight", typeof (double), typeof (BindableDataGrid), null);
			BindableDataGrid.InternalRowHeadersWidthProperty =
				DependencyProperty.Register("RowHeadersWidth", typeof (double), typeof (BindableDataGrid), null);
			BindableDataGrid.SelectionSourceProperty =
				DependencyProperty.Register("SelectionSource", typeof (IEnumerable), typeof (BindableDataGrid),
					new PropertyChangedCallback(OnSelectionSourcePropertyChanged));
		}

		public static readonly DependencyProperty ColumnsSourceProperty;
		public static readonly DependencyProperty InternalRowHeadersWidthProperty;
		public static readonly DependencyProperty InternalColumnHeadersHeightProperty;
		public static readonly DependencyProperty SelectionSourceProperty;

		/// <summary>
		/// Each binding path starts at Delegate and names a property of BindableDataGridDelegate,
		/// the type passed to SetDelegate. MultiSelect already returns a DataGridSelectionMode, so
		/// it binds straight to SelectionMode.
		/// </summary>
		public BindableDataGrid()
		{
			//Apply theme
			ThemeManager.ApplyTheme(this);

			//Set delegate
			BindingManager.SetDelegate(this, typeof (BindableDataGridDelegate));

			//Bind properties
			SetBinding(DataGrid.SelectionModeProperty, new Binding("Delegate.MultiSelect"));
			SetBinding(BindableDataGrid.ColumnsSourceProperty, new Binding("Delegate.Columns"));
			SetBinding(DataGrid.ItemsSourceProperty, new Binding("Delegate.Items"));
			SetBinding(BindableDataGrid.SelectionSourceProperty, new Binding("Delegate.SelectedItems"));
			SetBinding(DataGrid.HeadersVisibilityProperty, new Binding("Delegate.HeadersVisible"));
			// Header sizes go into the internal properties rather than
			// ColumnHeadersHeight/RowHeadersWidth directly; they reach the grid only through
			// OnApplyTemplate.
			SetBinding(BindableDataGrid.InternalColumnHeadersHeightProperty,
				new Binding("Delegate.ColumnHeadersHeight"));
			SetBinding(BindableDataGrid.InternalRowHeadersWidthProperty,
				new Binding("Delegate.RowHeadersWidth"));

			//Default properties
			AutoGenerateColumns = false;
			GridlinesVisibility = DataGridGridlines.None;
			IsReadOnly = false;

			//Register to events
			GotFocus += new RoutedEventHandler(OnGotFocus);
			BeginningCellEdit += new EventHandler<DataGridCellEditingCancelEventArgs>(OnBeginningCellEdit);
			CommittingCellEdit += new EventHandler<DataGridCellCancelEventArgs>(OnCommittingCellEdit);
			CurrentCellChanged += new EventHandler<EventArgs>(OnCurrentCellChanged);
			KeyDown += new KeyEventHandler(OnKeyDown);

			//Apply theme
			ColumnHeaderStyle = ThemeManager.ApplyTheme(typeof (DataGridColumnHeader)) as Style;
		}

		#region Properties

		public double InternalColumnHeadersHeight
		{
			get
			{
				return (double) GetValue(InternalColumnHeadersHeightProperty);
			}
		}

		public double InternalRowHeadersWidth
		{
			get
			{
				return (double) GetValue(InternalRowHeadersWidthProperty);
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Delete on a cell whose row has IN false sends a Delete event and raises it at once.
		/// Enter, Left, Right and Down on a row with IN true commit the edit, leave editing mode
		/// and mark the key handled. Every other case leaves the key alone.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Delete:
					// GetCurrentCellState can return null when no cell is current; the key is
					// then left to the grid.
					ComponentState objStateIN = GetCurrentCellState();
					if (objStateIN != null && !objStateIN.Parent.GetAttribute("IN", false))
					{
						BindingManager.CreateEvent(this, "Delete", null, true, false);
						BindingManager.RaiseEvents();
						return;
					}
					break;

				case Key.Enter:
				case Key.Left:
				case Key.Right:
				case Key.Down:
					ComponentState objStateIN1 = GetCurrentCellState();
					// Unlike the Delete case, this branch requires IN to be true on the cell's
					// parent row.
					if (objStateIN1 != null && objStateIN1.Parent.GetAttribute("IN", false))
					{
						e.Handled = true;
						EndEdit(true, true);
						return;
					}
					break;
			}
		}

		/// <summary>
		/// Only creates the event; unlike the other handlers, no RaiseEvents call follows here.
		/// </summary>
		private void OnGotFocus(object sender, RoutedEventArgs e)
		{
			BindingManager.CreateEvent(this, "GotFocus", true);
		}

		/// <summary>
		/// The checks run in order. First a pending ignore flag set by OnSelectionSourceChanged is
		/// consumed, so one server-driven change is swallowed. Next, changes during a text edit are
		/// dropped. Otherwise a CellClick event is created on the current cell's state.
		/// </summary>
		private void OnCurrentCellChanged(object sender, EventArgs e)
		{
			if (mblnIgnoreSelection)
			{
				mblnIgnoreSelection = false;
				return;
			}

			if (mblnCellEditing)
			{
				return;
			}

			//Get state of current cell
			ComponentState objState = GetCurrentCellState();
			if (objState != null)
			{
				//Send click event
				BindingManager.CreateEvent(objState, "CellClick", null, true, false);

				//If element has click event
				if (BindingManager.IsCriticalEvent(this, EventTypes.ControlClick))
				{
					BindingManager.RaiseEvents();
				}
			}
		}

		/// <summary>
		/// Runs before the new value reaches the cell state. For TP "1" cells it subscribes to the
		/// state's PropertyChanged, so CellEndEdit fires once the committed text arrives.
		/// OnTextPropertyChanged removes the subscription after the first notification.
		/// </summary>
		private void OnCommittingCellEdit(object sender, DataGridCellCancelEventArgs e)
		{
			//Store the committing cell state
			mobjCurrentCellState = GetCurrentCellState();

			if (mobjCurrentCellState.IsAttribute("TP", "1"))
			{
				mobjCurrentCellState.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnTextPropertyChanged);
			}
		}


		/// <summary>
		/// Sends CellEndEdit, then ValueChange only when the text differs from the text captured at
		/// edit start. For example, original "abc" and new "abd" give ValueChange with VLB "abd",
		/// while unchanged text gives none. The ControlValueChanged check runs either way.
		/// </summary>
		private void CellEndEdit(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			ElementState objState = (ElementState) sender;

			//Create event
			Event objEvent = BindingManager.CreateEvent(objState, "CellEndEdit", null, true, false);

			//If there is event handler
			if (BindingManager.IsCriticalEvent(this, EventTypes.CellEndEdit))
			{
				BindingManager.RaiseEvents();
			}

			if (mstrOriginalCellText != objState.GetAttribute("TX", ""))
			{
				objEvent = BindingManager.CreateEvent(objState, "ValueChange", null, true, false);
				objEvent.SetProperty("VLB", objState.GetAttribute("TX", ""));
			}

			if (BindingManager.IsCriticalEvent(this, EventTypes.ControlValueChanged))
			{
				BindingManager.RaiseEvents();
			}
			// Must be cleared before the OnSelectionChanged call. Otherwise that call would only
			// reset the flag and return, and the selection held back during the edit would not be
			// reported.
			mblnCellEditing = false;

			OnSelectionChanged(new EventArgs());

			// Rows with IN true always get their queued events raised here, whatever
			// IsCriticalEvent says.
			if (objState.Parent.GetAttribute("IN", false))
			{
				BindingManager.RaiseEvents();
			}
		}

		private void OnTextPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			CellEndEdit(sender, e);

			// Removing with a new delegate instance works because C# delegates compare by target
			// and method.
			mobjCurrentCellState.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnTextPropertyChanged);
			mobjCurrentCellState = null;
		}

		/// <summary>
		/// Returns null when there is no current item, when it is not an item delegate, or when the
		/// row has no cells. For example, with current column index 2 the result is
		/// Cells[2].CellState of the current row.
		/// </summary>
		private ComponentState GetCurrentCellState()
		{
			ComponentState objState = null;
			if (CurrentItem != null)
			{
				BindableDataGridItemDelegate objItemDelegate = CurrentItem as BindableDataGridItemDelegate;
				if (objItemDelegate != null)
				{
					if ((objItemDelegate.Cells != null) && (objItemDelegate.Cells.Count > 0))
					{
						objState = objItemDelegate.Cells[CurrentColumn.Index].CellState;
					}
				}
			}
			return objState;
		}

		/// <summary>
		/// Sets the editing flag for TP "1" cells so the current-cell and selection handlers stay
		/// quiet during the edit. The original text is captured for the value-change comparison in CellEndEdit.
		/// </summary>
		private void OnBeginningCellEdit(object sender, DataGridCellEditingCancelEventArgs e)
		{
			//Get state of current cell
			ComponentState objState = GetCurrentCellState();
			// Cells without TP "1" neither set the editing flag nor capture text, and they send no
			// CellBeginEdit.
			if (objState != null && objState.IsAttribute("TP", "1"))
			{
				mblnCellEditing = true;
				mstrOriginalCellText = objState.GetAttribute("TX", "");
				//Send click event
				BindingManager.CreateEvent(objState, "CellBeginEdit", null, true, false);

				if (BindingManager.IsCriticalEvent(this, EventTypes.CellBeginEdit))
				{
					BindingManager.RaiseEvents();
				}
			}
		}

		#endregion

		/// <summary>
		/// Copies the bound header sizes onto the grid once the template exists. No other code in
		/// this class writes ColumnHeadersHeight or RowHeadersWidth.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			ColumnHeadersHeight = InternalColumnHeadersHeight;
			RowHeadersWidth = InternalRowHeadersWidth;
		}

		/// <summary>
		/// A pending editing flag is consumed here instead of reporting. Otherwise the ids of the
		/// selected rows are joined with commas. Each id is the part after the first '_' in the row
		/// state's Id: rows "x_3" and "x_7" build ",3,7", which is trimmed to "3,7".
		/// </summary>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			
			if (mblnCellEditing)
			{
				mblnCellEditing = false;
				return;
			}

			if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
			{
				//Prepare items list
				string strItemIds = "";
				string[] arrId;
				foreach (BindableDataGridItemDelegate objDelegate in SelectedItems)
				{
					arrId = objDelegate.Cells[0].CellState.Parent.Id.Split('_');
					strItemIds += "," + arrId[1];
				}
				// An empty selection sends no event, so deselecting everything is not reported
				// from here.
				if (strItemIds != string.Empty)
				{
					//Remove first comma
					strItemIds = strItemIds.Substring(1, strItemIds.Length - 1);

					//Raise item selection event
					Event objEvent = BindingManager.CreateEvent(this, "SelectionChanged", true);
					objEvent.SetProperty("VLB", strItemIds);

					//Check if ctrl key is pressed
					if (Keyboard.Modifiers == ModifierKeys.Control)
					{
						objEvent.SetProperty("Incremental", "1");
					}

					if (BindingManager.IsCriticalEvent(this, EventTypes.ControlSelectionChanged))
					{
						BindingManager.RaiseEvents();
					}
				}
			}
		}

		#region Columns Source

		/// <summary>
		/// Static callback that forwards the change to the instance's virtual handler when d is a
		/// BindableDataGrid.
		/// </summary>
		private static void OnColumnsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableDataGrid objDataGrid = d as BindableDataGrid;
			if (objDataGrid != null)
			{
				objDataGrid.OnColumnsSourceChanged(e.OldValue, e.NewValue);
			}
		}

		/// <summary>
		/// Rebuilds every column. The index counts enumeration order and becomes the c{index}
		/// binding path, so the i-th "DC" component pairs with the i-th cell of each row. A source
		/// that is not an IEnumerable&lt;ComponentState&gt; leaves the grid with no columns.
		/// </summary>
		protected virtual void OnColumnsSourceChanged(object oldColumnsSource, object newColumnsSource)
		{
			//Clear existing columns
			Columns.Clear();

			IEnumerable<ComponentState> objEnum = newColumnsSource as IEnumerable<ComponentState>;

			//Check if there are new columns to add
			if (objEnum != null)
			{
				int intIndex = 0;
				foreach (ComponentState objState in objEnum)
				{
					Columns.Add(GetColumnObject(objState, intIndex));
					intIndex++;
				}
			}
			else
			{
				Columns.Clear();
			}
		}

		#endregion

		#region Selection Source

		/// <summary>
		/// Set by OnSelectionSourceChanged and consumed by the next OnCurrentCellChanged.
		/// </summary>
		private bool mblnIgnoreSelection;

		private static void OnSelectionSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableDataGrid objDataGrid = d as BindableDataGrid;
			if (objDataGrid != null)
			{
				objDataGrid.OnSelectionSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
			}
		}

		/// <summary>
		/// Applies server selection without reporting it back: mblnIgnoreSelection suppresses the
		/// next current-cell event, if the current item changes. In Extended mode new items are
		/// added before stale ones are removed, so the selection is never emptied partway.
		/// </summary>
		protected virtual void OnSelectionSourceChanged(IEnumerable oldSelectionSource, IEnumerable newSelectionSource)
		{
			object objCurrentItem = CurrentItem;
			mblnIgnoreSelection = true;
			if (SelectionMode == DataGridSelectionMode.Extended)
			{
				// Both selections are copied to lists first, because SelectedItems is modified by
				// the loops below.
				List<object> objOldSelection = new List<object>();
				foreach (object objItem in SelectedItems)
				{
					objOldSelection.Add(objItem);
				}

				List<object> objNewSelection = new List<object>();
				foreach (object objItem in newSelectionSource)
				{
					objNewSelection.Add(objItem);
				}

				//Select new items
				foreach (object objItem in objNewSelection)
				{
					try
					{
						SelectedItems.Add(objItem);
					}
					catch (Exception e)
					{
						// A failing add is shown as a message and the remaining items are still
						// processed.
						App.ShowMessage(e.Message);
					}
				}

				//Unselect removed items
				foreach (object objItem in objOldSelection)
				{
					if (!objNewSelection.Contains(objItem))
					{
						SelectedItems.Remove(objItem);
					}
				}
			}
			else
			{
				// In single-selection mode only the first item of the new source is used; an empty
				// source clears the selection.
				bool blnFound = false;
				//Select new items
				foreach (object objItem in newSelectionSource)
				{
					blnFound = true;
					SelectedItem = objItem;
					break;
				}
				if (!blnFound)
				{
					SelectedItem = null;
				}
			}

			// When the current item did not change, no current-cell event from this update is
			// pending. The flag is cleared so the next user click is not swallowed.
			if (CurrentItem == objCurrentItem)
			{
				mblnIgnoreSelection = false;
			}
		}

		#endregion

		/// <summary>
		/// Maps the column state's Type to a column class. "6" gives a combo box, "5" a button, "4"
		/// a link label, "3" an image box, "2" a check box, and any other value a text box. Each
		/// binds to c{index}.&lt;property&gt; on the row delegate; for example, a text column at
		/// index 2 binds "c2.Text", which reads Cells[2].Text (the TX attribute). The width comes
		/// from attribute W, default 50.
		/// </summary>
		private DataGridBoundColumnBase GetColumnObject(ComponentState objColumnState, int intIndex)
		{
			DataGridBoundColumnBase objColumn = null;
			switch (objColumnState.Type)
			{
				#region ComboBox

				case "6":
					objColumn = new BindableDataGridComboBoxColumn
					            	{
					            		DisplayMemberBinding = new Binding(string.Format("c{0}", intIndex)),
					            		ItemsSourceBinding = new Binding(string.Format("c{0}.DropDownItemsSource", intIndex)),
					            		DropDownStyleBinding = new Binding(string.Format("c{0}.DropDownStyle", intIndex)),
					            		MaxVisibileItemsBinding = new Binding(string.Format("c{0}.DropDownMaxVisibileItems", intIndex)),
					            		SelectedItemBinding = new Binding(string.Format("c{0}.DropDownSelectedItem", intIndex)),
					            		AutoCompleteModeBinding =
					            			new Binding(string.Format("c{0}.DropDownAutoCompleteMode", intIndex))
					            	};
					break;

					#endregion

					#region Button

				case "5":
					objColumn = new BindableDataGridButtonColumn
					            	{
					            		DisplayMemberBinding = new Binding(string.Format("c{0}.ButtonContent", intIndex))
					            	};
					break;

					#endregion

					#region Label

				case "4":
					objColumn = new BindableDataGridLinkLableColumn
					            	{
					            		DisplayMemberBinding = new Binding(string.Format("c{0}.Text", intIndex))
					            	};
					break;

					#endregion

					#region ImageBox

				case "3":
					objColumn = new BindableDataGridImageBoxColumn
					            	{
					            		DisplayMemberBinding = new Binding(string.Format("c{0}.ImageSource", intIndex)),
					            		StretchBinding = new Binding(string.Format("c{0}.Stretch", intIndex)),
					            		VerticalAlignmentBinding = new Binding(string.Format("c{0}.VerticalAlignment", intIndex)),
					            		HorizontalAlignmentBinding =
					            			new Binding(string.Format("c{0}.HorizontalAlignment", intIndex))
					            	};
					break;

					#endregion

					#region CheckBox

				case "2":
					objColumn = new BindableDataGridCheckBoxColumn();
					objColumn.DisplayMemberBinding = new Binding(string.Format("c{0}.IsChecked", intIndex));
					break;

					#endregion

					#region Default

				default:
					objColumn = new DataGridTextBoxColumn();
					objColumn.DisplayMemberBinding = new Binding(string.Format("c{0}.Text", intIndex));
					break;

					#endregion
			}

			objColumn.Header = new BindableDataGridColumnDelegate(objColumnState);
			objColumn.Width = objColumnState.GetAttribute("W", 50d);
			return objColumn;
		}

		/// <summary>
		/// Finds a cell's state from a row element's DataContext. It returns null when the
		/// DataContext is not an item delegate. intColumnIndex must lie within that row's cells.
		/// </summary>
		internal static ComponentState GetCellState(FrameworkElement objElement, int intColumnIndex)
		{
			BindableDataGridItemDelegate objDelegate = objElement.DataContext as BindableDataGridItemDelegate;
			if (objDelegate != null)
			{
				return objDelegate.Cells[intColumnIndex].CellState;
			}
			return null;
		}

		/// <summary>
		/// Header object for a column; Text exposes the column state's text.
		/// </summary>
		public class BindableDataGridColumnDelegate : BindingDelegate
		{
			public BindableDataGridColumnDelegate(ElementState objColumnState)
				: base(objColumnState)
			{
			}

			public string Text
			{
				get
				{
					return State.Text;
				}
			}
		}


		/// <summary>
		/// View over the grid state's child components. Columns and Items are built lazily and kept
		/// until a "Components" change resets them in OnAttributeChange.
		/// </summary>
		public class BindableDataGridDelegate : BindingDelegate
		{
			public BindableDataGridDelegate()
			{
			}

			#region Properties

			public IEnumerable<ComponentState> Columns
			{
				get
				{
					if (mobjColumns == null)
					{
						// This caches a deferred LINQ query, not a list, so each enumeration
						// filters Components again.
						mobjColumns = from component in Components where component.Name == "DC" select component;
					}
					return mobjColumns;
				}
			}


			public IEnumerable<BindableDataGridItemDelegate> Items
			{
				get
				{
					if (mobjItems == null)
					{
						mobjItems = Components.WhereWithWrapper<ComponentState, BindableDataGridItemDelegate>(component => component.Name == "DR");
					}
					return mobjItems;
				}
			}

			/// <summary>
			/// Rebuilt on every read, wrapping each "DR" row whose first component has SE "1" in a
			/// new item delegate.
			/// </summary>
			public IEnumerable<BindableDataGridItemDelegate> SelectedItems
			{
				get
				{
					List<BindableDataGridItemDelegate> objItems = new List<BindableDataGridItemDelegate>();
					ComponentState objState;
					foreach (ComponentState objComponentState in Components)
					{
						if (objComponentState.Name == "DR")
						{
							objState = objComponentState.Components.ElementAt(0);
							if (objState != null && objState.IsAttribute("SE", "1"))
							{
								objItems.Add(new BindableDataGridItemDelegate(objComponentState));
							}
						}
					}
					return objItems;
				}
				set
				{
					//Sets have no meaning for this client but useful for false binding that won't break
				}
			}

			public int TotalPages
			{
				get
				{
					// The double attribute is cast to int, which truncates: 2.9 becomes 2. Missing
					// TOP gives 1.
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
					// With CP 2 and TOP 5 the text is "2 / 5".
					return string.Format("{0} / {1}", CurrentPage, TotalPages);
				}
			}

			public double ColumnHeadersHeight
			{
				get
				{
					// CHS is read here as a size, default 23, and in HeadersVisible as a string
					// flag.
					return (double)GetValue("CHS", 23.0);
				}
			}

			public double RowHeadersWidth
			{
				get
				{
					return (double)GetValue("RHS", 50.0);
				}
			}

			public DataGridHeaders HeadersVisible
			{
				get
				{
					// Only the exact string "0" turns a flag off, and a missing attribute counts
					// as on. For example, CHS "0" with RHS "40" gives Horizontal.
					bool vertical = (GetValue("CHS", "1") == "0" ? false : true);
					bool horizontal = (GetValue("RHS", "1") == "0" ? false : true);
					if (vertical && horizontal)
					{
						return DataGridHeaders.Both;
					}
					if (vertical)
					{
						return DataGridHeaders.Vertical;
					}
					if (horizontal)
					{
						return DataGridHeaders.Horizontal;
					}
					return DataGridHeaders.None;
				}
			}

			public DataGridSelectionMode MultiSelect
			{
				get
				{
					// MU "0" gives single selection; any other value, or none, gives Extended.
					if (GetValue("MU", "1") == "0")
					{
						return DataGridSelectionMode.Single;
					}
					return DataGridSelectionMode.Extended;
				}
			}

			#endregion

			/// <summary>
			/// Maps state attribute changes to property-change notifications. A "Components" change
			/// drops both caches, so the bindings re-read columns, rows and selection.
			/// </summary>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				if (strAttribute == "Components")
				{
					mobjColumns = null;
					mobjItems = null;
					OnPropertyChanged("Columns");
					OnPropertyChanged("Items");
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
					OnPropertyChanged("SelectionMode");
				}
			}

			private ICollection<ComponentState> Components
			{
				get
				{
					return ((ComponentState) State).Components;
				}
			}

			private IEnumerable<ComponentState> mobjColumns;
			private IEnumerable<BindableDataGridItemDelegate> mobjItems;
		}

		/// <summary>
		/// Row view over a "DR" component. Cells wraps the row's components once and keeps them for
		/// the delegate's lifetime.
		/// </summary>
		public class BindableDataGridItemDelegate : BindingDelegate
		{
			public BindableDataGridItemDelegate(ElementState objState)
				: base(objState)
			{
			}

			#region Properties

			public IList<BindableDataGridCellDelegate> Cells
			{
				get
				{
					if (mobjCells == null)
					{
						mobjCells = ((ComponentState) State).Components.ToListWithWrapper<ComponentState, BindableDataGridCellDelegate>();
					}
					return mobjCells;
				}
			}

			/// <summary>
			/// Each accessor c{n} returns Cells[n], so the c{index} binding paths from
			/// GetColumnObject reach the matching cell. The accessors run from c0 to c21.
			/// </summary>
			public BindableDataGridCellDelegate c0
			{
				get
				{
					return Cells[0];
				}
			}

			public BindableDataGridCellDelegate c1
			{
				get
				{
					return Cells[1];
				}
			}

			public BindableDataGridCellDelegate c2
			{
				get
				{
					return Cells[2];
				}
			}

			public BindableDataGridCellDelegate c3
			{
				get
				{
					return Cells[3];
				}
			}

			public BindableDataGridCellDelegate c4
			{
				get
				{
					return Cells[4];
				}
			}

			public BindableDataGridCellDelegate c5
			{
				get
				{
					return Cells[5];
				}
			}

			public BindableDataGridCellDelegate c6
			{
				get
				{
					return Cells[6];
				}
			}

			public BindableDataGridCellDelegate c7
			{
				get
				{
					return Cells[7];
				}
			}

			public BindableDataGridCellDelegate c8
			{
				get
				{
					return Cells[8];
				}
			}

			public BindableDataGridCellDelegate c9
			{
				get
				{
					return Cells[9];
				}
			}

			public BindableDataGridCellDelegate c10
			{
				get
				{
					return Cells[10];
				}
			}

			public BindableDataGridCellDelegate c11
			{
				get
				{
					return Cells[11];
				}
			}

			public BindableDataGridCellDelegate c12
			{
				get
				{
					return Cells[12];
				}
			}

			public BindableDataGridCellDelegate c13
			{
				get
				{
					return Cells[13];
				}
			}

			public BindableDataGridCellDelegate c14
			{
				get
				{
					return Cells[14];
				}
			}

			public BindableDataGridCellDelegate c15
			{
				get
				{
					return Cells[15];
				}
			}

			public BindableDataGridCellDelegate c16
			{
				get
				{
					return Cells[16];
				}
			}

			public BindableDataGridCellDelegate c17
			{
				get
				{
					return Cells[17];
				}
			}

			public BindableDataGridCellDelegate c18
			{
				get
				{
					return Cells[18];
				}
			}

			public BindableDataGridCellDelegate c19
			{
				get
				{
					return Cells[19];
				}
			}

			public BindableDataGridCellDelegate c20
			{
				get
				{
					return Cells[20];
				}
			}

			public BindableDataGridCellDelegate c21
			{
				get
				{
					return Cells[21];
				}
			}

			#endregion

			private IList<BindableDataGridCellDelegate> mobjCells;
		}

		public class BindableDataGridCellDelegate : BindingDelegate
		{
			public BindableDataGridCellDelegate(ElementState objState) :
				base(objState)
			{
			}

			#region Properties

			/// <summary>
			/// Null when the wrapped state is not a ComponentState.
			/// </summary>
			public ComponentState CellState
			{
				get
				{
					return State as ComponentState;
				}
			}

			/// <summary>
			/// DropDownStyle through IsHitTestVisible return fixed values that ignore the cell
			/// state: style DropDown, 8 visible items, no selected item, no autocomplete, editable,
			/// hit-testable.
			/// </summary>
			public BindableDropDownStyle DropDownStyle
			{
				get
				{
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

			public System.Windows.Media.ImageSource ImageSource
			{
				get
				{
					// Image from the cell's SR attribute.
					return State.GetAttributeAsImage("SR");
				}
			}

			/// <summary>
			/// Uses the cell's own elements when it has any. Otherwise it finds the cell's position
			/// in its row and takes the "DC" column at that position in the grid. The list used is
			/// the child elements of that column's first element. For example, cell 1 with no
			/// elements uses the elements under the first element of the second "DC". When nothing
			/// matches the result is null.
			/// </summary>
			public ICollection<ElementState> DropDownItemsSource
			{
				get
				{
					if (State.Elements.Count > 0)
					{
						return State.Elements;
					}
					else if (State.Parent is ComponentState)
					{
						ComponentState objRow = State.Parent as ComponentState;
						int index = EnumerableExtender.IndexOf(objRow.Components, State);
						if (index > -1 && objRow.Parent is ComponentState)
						{
							IList<ComponentState> objColumns = (objRow.Parent as ComponentState).Components.Where(component => component.Name == "DC").ToList();
							if (objColumns != null && objColumns.Count > index && objColumns[index].Elements.Count > 0)
							{
								ElementState objColumn = objColumns[index].Elements.First();
								if (objColumn != null)
								{
									return objColumn.Elements;
								}
							}
						}
					}
					return null;
				}
			}

			public string Text
			{
				get
				{
					return GetValue("TX", "");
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
					// Button text comes from TX and no image is passed.
					return new BindableTextImageData(GetValue("TX", ""), null);
				}
			}

			public bool IsChecked
			{
				get
				{
					return GetValue("VLB", false);
				}
				set
				{
					SetValue("VLB", value);
				}
			}

			#endregion

			/// <summary>
			/// Only TX and VLB changes raise notifications, for Text and IsChecked. Other cell
			/// attributes do not refresh their bindings.
			/// </summary>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				if (strAttribute == "TX")
				{
					OnPropertyChanged("Text");
				}
				if (strAttribute == "VLB")
				{
					OnPropertyChanged("IsChecked");
				}
			}
		}

		#region Variables

		/// <summary>
		/// Set when a cell edit commits, and cleared after OnTextPropertyChanged handles the first
		/// text change.
		/// </summary>
		private ComponentState mobjCurrentCellState;
		/// <summary>
		/// Captured in OnBeginningCellEdit and compared against the new TX in CellEndEdit.
		/// </summary>
		private string mstrOriginalCellText = string.Empty;
		/// <summary>
		/// Set at the start of a TP "1" cell edit. It is cleared by CellEndEdit or by the first
		/// OnSelectionChanged that sees it.
		/// </summary>
		private bool mblnCellEditing;

		#endregion
	}
}
