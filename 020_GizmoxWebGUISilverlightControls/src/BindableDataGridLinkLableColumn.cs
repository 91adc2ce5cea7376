using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a link column.
	/// </summary>	
	public class BindableDataGridLinkLableColumn : DataGridBoundColumn
	{
		#region Inner Classes
		/// <summary>
		/// BindableDataGridLinkLable
		/// </summary>
		public class BindableDataGridLinkLable : BindableLinkLabel
		{
			#region Fields
			private BindableDataGridLinkLableColumn mobjColumn = null;
			#endregion
			#region Constructors
			/// <summary>
			/// BindableDataGridLinkLable
			/// </summary>
			public BindableDataGridLinkLable(BindableDataGridLinkLableColumn objColumn)
			{
				mobjColumn = objColumn;
			}
			#endregion
		}
		#endregion
		#region Fields
		/// <summary>
		/// Overwritten for every generated cell, so it refers only to the most recently created
		/// label.
		/// </summary>
		private BindableDataGridLinkLable mobjEditingLinkLable = null;
		#endregion
		#region Events
		private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			//Get cell state
			ComponentState objCellState = BindableDataGrid.GetCellState((BindableLinkLabel)sender, DisplayIndex);
			// Marks the cell's link as state "4" on the server before the click events are queued.
			Event objEvent = Session.Current.CreateEvent(objCellState, "LinkStateChange", true);
			objEvent.SetProperty("LS", "4");
			objEvent = Session.Current.CreateEvent(objCellState, "CellContentClick", true);
			// Events are queued without sending; a round trip happens only when the cell state
			// marks the event type as critical.
			if (objCellState.IsCriticalEvent(EventTypes.CellContentClick))
			{
				BindingManager.RaiseEvents();
			}
			objEvent = Session.Current.CreateEvent(objCellState, "CellClick", true);
			if (objCellState.IsCriticalEvent(EventTypes.CellClick))
			{
				BindingManager.RaiseEvents();
			}
		}		
		#endregion
		#region Functions		
		/// <summary>
		/// Returns no editing element, as the column is not editable.
		/// </summary>
		/// <param name="cell">The cell that will contain the generated element.</param>
		/// <param name="dataItem">The data item represented by the row that contains the intended cell.</param>
		/// <returns>Always null.</returns>
		protected override System.Windows.FrameworkElement GenerateEditingElement(System.Windows.Controls.DataGridCell cell, object dataItem)
		{
			// A null editing element means no editor exists; the column stays display-only.
			return null;
		}
		/// <summary>
		/// Returns a <see cref="T:System.Windows.FrameworkElement"/> that is bound to the column's <see cref="System.Windows.Controls.DataGridBoundColumn.Binding"/> property value, to be used for display.
		/// </summary>
		/// <param name="cell">The cell that will contain the generated element.</param>
		/// <param name="dataItem">The data item represented by the row that contains the intended cell.</param>
		/// <returns>
		/// A new link label, which is the content control for the cell.
		/// </returns>
		protected override System.Windows.FrameworkElement GenerateElement(System.Windows.Controls.DataGridCell cell, object dataItem)
		{
			mobjEditingLinkLable = new BindableDataGridLinkLable(this);
			mobjEditingLinkLable.Margin = new Thickness(4, 0, 4, 0);
			mobjEditingLinkLable.VerticalAlignment = VerticalAlignment.Center;
			mobjEditingLinkLable.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);
			// Content comes from the column's Binding, applied to each generated label.
			mobjEditingLinkLable.SetBinding(ContentControl.ContentProperty, Binding);

			return mobjEditingLinkLable;
		}
		/// <summary>
		/// Does nothing, as the column is not editable.
		/// </summary>
		/// <param name="editingElement">A reference to the element that was returned by the <see cref="M:System.Windows.Controls.DataGridBoundColumn.GenerateEditingElement(System.Windows.Controls.DataGridCell,System.Object)"/> method.</param>
		/// <param name="uneditedValue">The original value of the cell being edited.</param>
		protected override void CancelCellEdit(System.Windows.FrameworkElement editingElement, object uneditedValue)
		{
		}
		/// <summary>
		/// Prepares nothing for editing, as the column is not editable.
		/// </summary>
		/// <param name="editingElement">A reference to the element that was returned by the GenerateEditingElement method.</param>
		/// <param name="editingEventArgs">
		/// An informational RoutedEventArgs instance, which may be null. <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> can be examined in order to determine whether 
		/// the input is from a keyboard, mouse, or other device, and provide input state for that device. 
		/// <see cref="T:System.Windows.Input.KeyEventArgs"/> can be examined in order to determine whether the input was from a keyboard and what the key state was at the time Input was reported. 
		/// </param>
		/// <returns>
		/// Always null.
		/// </returns>
		protected override object PrepareCellForEdit(System.Windows.FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
		{
			return null;
		}
		#endregion				
	}
}
