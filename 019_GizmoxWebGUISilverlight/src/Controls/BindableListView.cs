using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common;
using System.Windows.Media.Imaging;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Editable two-state checkbox column bound to each row delegate's IsChecked, so a click writes
	/// back through the setter and notifies the server.
	/// </summary>
	public class BindableListViewCheckBoxColumn : DataGridCheckBoxColumn
	{
		public BindableListViewCheckBoxColumn():base()
		{
			IsThreeState = false;
			IsReadOnly = false;
			DisplayMemberBinding = new Binding("IsChecked");
		}

		protected override FrameworkElement GenerateElement()
		{
			// Returns the editing element in display mode so the checkbox is clickable without
			// first entering edit mode.
			return base.GenerateEditingElement();
		}
	}

	/// <summary>
	/// Column header panel that turns a left click into a Sort event for its column.
	/// </summary>
	public class BindableListViewColumnPanel : Grid
	{
		public BindableListViewColumnPanel()
			: base()
		{
			MouseLeftButtonDown += OnMouseLeftButtonDown;
		}

		private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The header content is the column delegate set in GetColumnObject; the nearest
			// ContentControl ancestor is where it is found.
			ContentControl objContentControl = this.GetAncestorByType(typeof(ContentControl)) as ContentControl;
			if(objContentControl != null)
			{
				BindableListView.BindableListViewColumnDelegate objDelegate = objContentControl.Content as BindableListView.BindableListViewColumnDelegate;
				if (objDelegate != null)
				{
					objDelegate.OnClickInternal();
				}
			}
		}
	}

	/// <summary>
	/// Data grid mirroring a server list: columns, rows, selection, checkboxes and grid lines all
	/// bind to the list delegate.
	/// </summary>
	public class BindableListView : DataGrid
	{
		#region Class

		/// <summary>
		/// Header content for one column; wraps the column's state so the header can show its text
		/// and image and raise Sort.
		/// </summary>
		public class BindableListViewColumnDelegate : BindingDelegate
		{
			#region Properties

			public string Text
			{
				get { return State.Text; }
			}

			public BitmapImage Image
			{
				get { return State.Image; }
			}

			public BindableSortingDirection SortingDirection
			{
				// Always ascending; the server's current sort order is not read here.
				get { return BindableSortingDirection.Acsending; }
			}

			#endregion

			#region Construction

			public BindableListViewColumnDelegate(ElementState objColumnState) : base(objColumnState)
			{
			}

			#endregion

			#region Methods

			/// <summary>
			/// Fires the onclick server event
			/// </summary>
			internal void OnClickInternal()
			{
				// Sort is raised on the column's own state, so the server knows which column was
				// clicked.
				ComponentState objState = this.State as ComponentState;

				// Create the sort event
				Session.CreateEvent(objState, "Sort",true);

				// Arggragate all the control events
				BindingManager.RaiseEvents();
			}

			#endregion
		}

		/// <summary>
		/// Binding delegate for the whole list; derives columns, rows, selection, paging and
		/// display options from the list state and its child components.
		/// </summary>
		public class BindableListViewDelegate : BindingDelegate
		{
			#region Class

			/// <summary>
			/// Wraps one row state ("R"); cell values are exposed as properties c0 to c15, matching
			/// the column "N" attribute used as binding path.
			/// </summary>
			public class BindableListViewItemDelegate : BindingDelegate
			{
				#region Construction

				public BindableListViewItemDelegate(ElementState objState) : base(objState)
				{
				}
				#endregion


				/// <summary>
				/// Gets the item identifier.
				/// </summary>
				/// <value>The id.</value>
				public string Id
				{
					get { return this.State.Id; }
				}

				/// <summary>
				/// Called when [state change].
				/// </summary>
				/// <param name="strAttribute">The STR attribute.</param>
				protected override void OnAttributeChange(string strAttribute)
				{
					// Find the match attribute name
					switch (strAttribute)
					{
						// Only sixteen cell attributes raise change notifications, matching the
						// sixteen properties below; a column named beyond c15 would not refresh.
						case "c0":
						case "c1":
						case "c2":
						case "c3":
						case "c4":
						case "c5":
						case "c6":
						case "c7":
						case "c8":
						case "c9":
						case "c10":
						case "c11":
						case "c12":
						case "c13":
						case "c14":
						case "c15":
							// Pop match event
							OnPropertyChanged(strAttribute);
							break;
						case "C":
							OnPropertyChanged("IsChecked");
							break;
						case "IM":
							OnPropertyChanged("Image");
							break;
					}
					base.OnAttributeChange(strAttribute);
				}
				public string Image
				{
					get { return GetValue("IM", ""); }
				}

				/// <summary>
				/// Gets the checked state of a row state.
				/// </summary>
				/// <param name="objState">The row state.</param>
				private bool GetChecked(ElementState objState)
				{
					return objState.GetAttribute("C", false);
				}

				/// <summary>
				/// Gets or sets a value indicating whether the item is checked.
				/// </summary>
				public bool IsChecked
				{
					get { return GetChecked(this.State); }
					set
					{
						// Writes the row's own flag first so the loop below sees the new value for
						// this row.
						SetValue("C", value);

						ComponentState objListState = this.State.Parent as ComponentState;
						if (objListState != null)
						{
							// Collect the indexes of the checked rows
							StringBuilder objIndexes = new StringBuilder();
							int intIndex = 0;
							// Indexes count only "R" children, so columns and other components
							// mixed in do not shift row numbers; e.g. checked rows 0 and 2 send
							// "0,2".
							foreach (ComponentState objRowState in objListState.Components)
							{
								if (objRowState.Name == "R")
								{
									if (GetChecked(objRowState))
									{
										if (objIndexes.Length > 0)
										{
											objIndexes.Append(",");
										}
										objIndexes.Append(intIndex.ToString());
									}
									intIndex++;
								}
							}

							// Create the event
							Event objEvent = Session.CreateEvent(objListState, "CheckedChange", true);
							objEvent.SetProperty("Indexes", objIndexes.ToString());

							// Raise any critical events when required
							if (objListState.IsCriticalEvent(EventTypes.ONCHECKEDCHANGE))
							{
								BindingManager.RaiseEvents();
							}
						}
					}
				}

				public string c0
				{
					get { return GetValue("c0", ""); }
				}

				public string c1
				{
					get { return GetValue("c1", ""); }
				}

				public string c2
				{
					get { return GetValue("c2", ""); }
				}

				public string c3
				{
					get { return GetValue("c3", ""); }
				}

				public string c4
				{
					get { return GetValue("c4", ""); }
				}

				public string c5
				{
					get { return GetValue("c5", ""); }
				}

				public string c6
				{
					get { return GetValue("c6", ""); }
				}

				public string c7
				{
					get { return GetValue("c7", ""); }
				}

				public string c8
				{
					get { return GetValue("c8", ""); }
				}

				public string c9
				{
					get { return GetValue("c9", ""); }
				}

				public string c10
				{
					get { return GetValue("c10", ""); }
				}

				public string c11
				{
					get { return GetValue("c11", ""); }
				}

				public string c12
				{
					get { return GetValue("c12", ""); }
				}

				public string c13
				{
					get { return GetValue("c13", ""); }
				}

				public string c14
				{
					get { return GetValue("c14", ""); }
				}

				public string c15
				{
					get { return GetValue("c15", ""); }
				}
			}

			#endregion

			#region Members

			/// <summary>
			/// Lazy caches of the queries below; cleared on a Components change so bindings get
			/// fresh sequences.
			/// </summary>
			private IEnumerable<BindableListViewItemDelegate> mobjItems;

			private IEnumerable<ComponentState> mobjColumns;

			private IEnumerable<BindableListViewItemDelegate> mobjSelectedItems;

			#endregion

			#region Properties

			public bool CheckBoxes
			{
				get { return GetValue("CB", false); }
			}


			public DataGridGridlines GridLinesVisibility
			{
				get {
				        // GL arrives as a double; 0 all, 1 none, 2 horizontal, 3 vertical,
				        // anything else all.
				        int iValue = (int)GetValue("GL", 0d);
						switch (iValue)
						{
							case 0:
								return DataGridGridlines.All;
							case 1:
								return DataGridGridlines.None;
							case 2:
								return DataGridGridlines.Horizontal;
							case 3:
								return DataGridGridlines.Vertical;
							default:
								return DataGridGridlines.All;

						}

				}
			}

			public BindableListViewDelegate()
			{
				
			}

			/// <summary>
			/// Gets the columns definitions.
			/// </summary>
			/// <value>The columns.</value>
			public IEnumerable<ComponentState> Columns
			{
				get
				{
					if (mobjColumns == null)
					{
						// Deferred query over the live component collection; it is re-evaluated on
						// each enumeration.
						mobjColumns = Components.Where(component => (component.Name == "C"));
					}
					return mobjColumns;
				}
			}

			/// <summary>
			/// Gets the items.
			/// </summary>
			/// <value>The items.</value>
			public IEnumerable<BindableListViewItemDelegate> Items
			{
				get
				{
					if (mobjItems == null)
					{
						mobjItems = Components.WhereWithWrapper<ComponentState, BindableListViewItemDelegate>(component => (component.Name == "R"));
					}
					return mobjItems;
				}
			}

			/// <summary>
			/// Gets or sets the selected items.
			/// </summary>
			/// <value>The selected items.</value>
			public IEnumerable<BindableListViewItemDelegate> SelectedItems
			{
				get
				{
					if (mobjSelectedItems == null)
					{
						// Rows whose SE attribute is "1" count as selected.
						mobjSelectedItems = Components.WhereWithWrapper<ComponentState, BindableListViewItemDelegate>(component => ((component.Name == "R") && component.IsAttribute("SE", "1")));
					}
					return mobjSelectedItems;
				}
				// Ignores writes; selection is only pushed from server to grid, and grid changes
				// go back as events.
				set { }
			}

			/// <summary>
			/// Gets the selection mode.
			/// </summary>
			/// <value>The selection mode.</value>
			public DataGridSelectionMode SelectionMode
			{
				get 
				{
					// MU equal to "1" enables multi-select.
					if(IsAttribute("MU","1"))
					{
						return DataGridSelectionMode.Extended;
					}	
					return DataGridSelectionMode.Single;
				}
			}

			public int TotalPages
			{
				// Paging values arrive as doubles and default to page 1 of 1, e.g. "1 / 1".
				get { return (int)GetValue("TOP", 1d); }
			}


			public int CurrentPage
			{
				get { return (int)GetValue("CP", 1d); }
			}

			public string PagingText
			{
				get { return string.Format("{0} / {1}", CurrentPage, TotalPages); }
			}
			#endregion

			#region OnStateChange

			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				// A new child list clears the column and row caches before notifying, so bindings
				// re-read the new components. The selection cache is cleared too.
				if (strAttribute == "Components")
				{
					//Clear the cache
					mobjColumns = null;
					mobjItems = null;
					mobjSelectedItems = null;

					//Update the component property
					OnPropertyChanged("Columns");
					OnPropertyChanged("Items");
					OnPropertyChanged("SelectedItems");

				}
				else if (strAttribute == "MU")
				{
					OnPropertyChanged("SelectionMode");
				}
				else if (strAttribute == "CB")
				{
					OnPropertyChanged("CheckBoxes");
				}
				else if (strAttribute == "GL")
				{
					OnPropertyChanged("GridLinesVisibility");
				}
				else if (strAttribute == "TOP")
				{
					// PagingText is derived from both paging values, so it must be raised
					// alongside either one.
					OnPropertyChanged("TotalPages");
					OnPropertyChanged("PagingText");
				}
				else if (strAttribute == "CP")
				{
					OnPropertyChanged("CurrentPage");
					OnPropertyChanged("PagingText");
				}
			}
			#endregion

			#region Helpers

			/// <summary>
			/// Gets the components.
			/// </summary>
			/// <value>The components.</value>
			private ICollection<ComponentState> Components
			{
				// Assumes the state is a ComponentState; any other state type makes this throw a
				// null reference.
				get { return (State as ComponentState).Components; }
			}

			#endregion
		}
		#endregion

		#region Members

		/// <summary>
		/// The Columns Source dependency property
		/// </summary>
		public static readonly DependencyProperty ColumnsSourceProperty;

		/// <summary>
		/// The SelectionSource dependency property
		/// </summary>
		public static readonly DependencyProperty SelectionSourceProperty;

		/// <summary>
		/// The CheckBoxes property
		/// </summary>
		public static readonly DependencyProperty CheckBoxesProperty;

		/// <summary>
		/// The Bitmap cache
		/// </summary>
		private Dictionary<string, Uri> mobjBitmapCache;

		/// <summary>
		/// Kept so a later CheckBoxes change can show or hide the column rebuilt in
		/// OnColumnsSourceChanged.
		/// </summary>
		private BindableListViewCheckBoxColumn mobjCheckBoxColumn;

		/// <summary>
		/// Set while server selection is applied so the resulting SelectionChanged is not echoed
		/// back.
		/// </summary>
		private bool mblnIgnoreSelection = false;
		#endregion

		#region Construction

		static BindableListView()
		{
			CheckBoxesProperty = DependencyProperty.Register("CheckBoxes", typeof(bool), typeof(BindableListView), new PropertyChangedCallback(OnCheckBoxesPropertyChanged));

			// Create the DependencyProperty that will available in a bindable
			// manner
			ColumnsSourceProperty = DependencyProperty.Register("ColumnsSource", typeof(IEnumerable), typeof(BindableListView), new PropertyChangedCallback(OnColumnsSourcePropertyChanged));

			// Create the DependencyProperty that will available in a bindable
			// manner
			SelectionSourceProperty = DependencyProperty.Register("SelectionSource", typeof(IEnumerable), typeof(BindableListView), new PropertyChangedCallback(OnSelectionSourcePropertyChanged));

		}
		/// <summary>
		/// Constructor
		/// </summary>
		public BindableListView()
		{
			// Apply the theme
			ThemeManager.ApplyTheme(this);

			// Set the delegate type to the bindable grid delegate
			BindingManager.SetDelegate(this, typeof(BindableListViewDelegate));

			// These bindings drive everything from the delegate; the callbacks registered in the
			// static constructor rebuild columns and selection when they change.
			this.SetBinding(SelectionModeProperty, new Binding("Delegate.SelectionMode"));
			this.SetBinding(CheckBoxesProperty, new Binding("Delegate.CheckBoxes"));
			this.SetBinding(ColumnsSourceProperty, new Binding("Delegate.Columns"));
			this.SetBinding(ItemsSourceProperty, new Binding("Delegate.Items"));
			this.SetBinding(SelectionSourceProperty, new Binding("Delegate.SelectedItems"));
			this.SetBinding(GridlinesVisibilityProperty, new Binding("Delegate.GridLinesVisibility"));

			// Columns are built by hand from server column states, never generated from row
			// properties.
			this.AutoGenerateColumns = false;
			this.HeadersVisibility = DataGridHeaders.Column;
			this.IsReadOnly = false;

		}

		#endregion

		#region Event Handlers
		
		/// <summary>
		/// The static callback method of the CheckBoxesProperty
		/// </summary>
		/// <param name="d">The sender</param>
		/// <param name="e">The event args</param>
		private static void OnCheckBoxesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableListView objBindableGrid = d as BindableListView;
			if (objBindableGrid != null)
			{
				// Call the control's implementation of the callback method
				objBindableGrid.OnCheckBoxesChanged((bool)e.OldValue, (bool)e.NewValue);
			}
		}

		/// <summary>
		/// The instance callback method of the CheckBoxesProperty
		/// </summary>
		/// <param name="oldCheckBoxesValue">The old value provided to the check boxes dependency property</param>
		/// <param name="newCheckBoxesValue">The new value provided to the check boxes dependency property</param>
		protected virtual void OnCheckBoxesChanged(bool oldCheckBoxesValue, bool newCheckBoxesValue)
		{
			if(mobjCheckBoxColumn != null)
			{
				mobjCheckBoxColumn.Visibility = CheckBoxes ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		/// <summary>
		/// The static callback method of the SelectionSourceProperty
		/// </summary>
		/// <param name="d">The sender</param>
		/// <param name="e">The event args</param>
		private static void OnSelectionSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableListView objBindableGrid = d as BindableListView;
			if (objBindableGrid != null)
			{
				// Call the control's implementation of the callback method
				objBindableGrid.OnSelectionSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue);
			}
		}
		/// <summary>
		/// The instance callback method of the SelectionSourceProperty
		/// </summary>
		/// <param name="oldSelectionSource">The old value provided to the selection source dependency property</param>
		/// <param name="newSelectionSource">The new value provided to the selection source dependency property</param>
		protected virtual void OnSelectionSourceChanged(IEnumerable oldSelectionSource, IEnumerable newSelectionSource)
		{
			// Every SelectionChanged raised while the server selection is applied here is
			// suppressed.
			mblnIgnoreSelection = true;

			// When multi selection item is available
			if (this.SelectionMode == DataGridSelectionMode.Extended)
			{
				// Convert the sources to list
				var objSelectedItems = new List<object>();
				// Snapshots both sets before editing, since the grid's SelectedItems changes while
				// items are added and removed.
				foreach (var objSelectedItem in this.SelectedItems)
					objSelectedItems.Add(objSelectedItem);


				var objSelectionSource = new List<object>();
				foreach (var objItem in newSelectionSource)
					objSelectionSource.Add(objItem);

				// Select the new items
				foreach (object objItem in objSelectionSource)
				{
					try
					{
						// A failing add shows its message and moves on, so one bad item does not
						// stop the rest.
						this.SelectedItems.Add(objItem);
					}
					catch(Exception ex)
					{
						App.ShowMessage(ex.Message);
					}
				}

				// Unselect all the other items
				foreach (object objItem in objSelectedItems)
				{
					if (objSelectionSource.Contains(objItem) == false)
					{
						this.SelectedItems.Remove(objItem);
					}
				}
			}
			// When single selection is available
			else
			{
				bool blnHasSelectedItem = false;

				// Set the newly selected item
				foreach (object objItem in newSelectionSource)
				{
					blnHasSelectedItem = true;
					this.SelectedItem = objItem;
					break;
				}

				// If no item should be selected
				if (blnHasSelectedItem == false)
				{
					this.SelectedItem = null;
				}
			}

			mblnIgnoreSelection = false;
		}

		/// <summary>
		/// The static callback method of the ColumnsSourceProperty
		/// </summary>
		/// <param name="d">The sender</param>
		/// <param name="e">The event args</param>
		private static void OnColumnsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
				BindableListView objBindableGrid = d as BindableListView;
				if (objBindableGrid != null)
				{
					// Call the control's implementation of the callback method
					objBindableGrid.OnColumnsSourceChanged(e.OldValue, e.NewValue);
				}
		}
		/// <summary>
		/// The instance callback method of the ColumnsSourceProperty
		/// </summary>
		/// <param name="oldColumnsSource">The old value provided to the Columns source dependency property</param>
		/// <param name="newColumnsSource">The new value provided to the Columns source dependency property</param>
		protected virtual void OnColumnsSourceChanged(object oldColumnsSource, object newColumnsSource)
		{
				// Every rebuild starts from scratch, with the checkbox column always first; it is
				// collapsed, not removed, when checkboxes are off.
				this.Columns.Clear();

				// Convert to a list of column states
				IEnumerable<ComponentState> oColumnStates = newColumnsSource as IEnumerable<ComponentState>;

				// Create the checkbox column
				mobjCheckBoxColumn = new BindableListViewCheckBoxColumn(){ Visibility = CheckBoxes ? Visibility.Visible : Visibility.Collapsed, Width= 20};
				this.Columns.Add(mobjCheckBoxColumn);

				// Go over all the source columns
			if (oColumnStates != null)
			{
				foreach (ComponentState objColumnState in oColumnStates)
				{
					// Create the grid column
					DataGridBoundColumnBase objColumn = GetColumnObject(objColumnState);

					// Draw the column
					objColumn.Width = objColumnState.GetAttribute("W", 50d);
					objColumn.IsReadOnly = true;

					// Add the new column
					Columns.Add(objColumn);
				}
			}
		}

		#endregion

		#region Methods


		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Header style is themed after the template applies, replacing any style set before.
			ColumnHeaderStyle = ThemeManager.ApplyTheme(typeof(DataGridColumnHeader));
		}

		private DataGridBoundColumnBase GetColumnObject(ComponentState objColumnState)
		{
			DataGridBoundColumnBase objColumn = null;

			//Create icon column
			if (objColumnState.Type == "Icon")
			{
				objColumn = new BindableListViewImageColumn(){ BitmapCache = BitmapCache };
				objColumn.DisplayMemberBinding = new Binding(objColumnState.GetAttribute("N")){ Converter = BindableImageConverter.Instace, ConverterParameter = BitmapCache };
			}
			//Create the first column
			else if (objColumnState.GetAttribute("N") == "c0")
			{
				var objCheckBoxColumn = new BindableListViewImageColumn(); 
				objCheckBoxColumn.BitmapCache = BitmapCache; 
				objCheckBoxColumn.DisplayImageAndText = true; 
				objCheckBoxColumn.ImageMemberBinding = new Binding("Image") { Converter = BindableImageConverter.Instace, ConverterParameter = BitmapCache };
				objCheckBoxColumn.DisplayMemberBinding = new Binding(objColumnState.GetAttribute("N"));
				objColumn = objCheckBoxColumn;
			}
			//Create regular text column
			else
			{
				objColumn = new DataGridTextBoxColumn(); 
				objColumn.DisplayMemberBinding = new Binding(objColumnState.GetAttribute("N"));
			}

			// The header is the column delegate, which the column header panel reads to raise
			// Sort.
			objColumn.Header = new BindableListViewColumnDelegate(objColumnState);
			return objColumn;
		}
		#endregion

		#region Events

		protected override void OnSelectionChanged(System.EventArgs e)
		{
			base.OnSelectionChanged(e);

			if (mblnIgnoreSelection)
			{
				return;
			}

			// If the component was binded to the server
			if ((BindingManager.IsBinded(this)) && !BindingManager.IsSuspended)
			{
				string strIndexes = "";

				// Calc the selected indexes
				foreach(BindableListViewDelegate.BindableListViewItemDelegate objItem in this.SelectedItems)
				{
					strIndexes += "," + this.ItemsSource.IndexOf(objItem);
				}
				if (strIndexes.Length > 0)
				{
					strIndexes = strIndexes.Substring(1, strIndexes.Length - 1);
				}

				// Create the event
				Event objEvent = BindingManager.CreateEvent(this, "SelectionChange", true);

				// Add the args to the event
				objEvent.SetProperty("Indexes", strIndexes);
				// Incremental "0" marks the list as the full selection, not a delta.
				objEvent.SetProperty("Incremental", "0");

				// Raise any critical events when required (that happens once for every mouse up)
                if (BindingManager.IsCriticalEvent(this, EventTypes.ONSELECTIONCHANGE))
				{
					BindingManager.RaiseEvents();
				}
			}
		}
		#endregion

		#region Properties

		private BindableListViewDelegate Delegate
		{
			get
			{
				return (BindableListViewDelegate)this.GetValue(BindingDelegate.BindingDelegateProperty);
			}
		}

		public IEnumerable ColumnsSource
		{
			get { return (IEnumerable)this.GetValue(ColumnsSourceProperty); }
			set { SetValue(ColumnsSourceProperty, value); }
		}

		public Dictionary<string, Uri> BitmapCache
		{
			get
			{
				// Created on first use and shared by all image columns of this grid.
				if (mobjBitmapCache == null)
				{
					mobjBitmapCache = new Dictionary<string, Uri>();
				}
				return (mobjBitmapCache); 
			}
			set { mobjBitmapCache = value; }
		}

		public bool CheckBoxes
		{
			get { return (bool)GetValue(CheckBoxesProperty); }
		}
		
		#endregion
	}
}
