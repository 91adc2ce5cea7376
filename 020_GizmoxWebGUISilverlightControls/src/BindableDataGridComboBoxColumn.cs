/*
 * Provides a DataGrid column that shows the cell value as text and edits it with a combo box. The
 * combo box's items, style, visible count, selection and auto-complete mode are all bound from
 * Binding objects held on the column. When the selection changes, the handler looks up the cell's
 * state and creates CellContentClick and CellClick events. If an item was added, it also creates a
 * ValueChange event carrying that item's IX and TX attributes, and then raises the events. The
 * five binding properties must be assigned before a cell enters edit mode, because the nested
 * combo box reads them in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Automation.Peers;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a bindable DataGrid Combo column.
    /// </summary>
    public class BindableDataGridComboBoxColumn : DataGridBoundColumn
    {
        #region Private Fields

        /// <summary>
        /// Holds only the most recently generated editor; each call to GenerateEditingElement
        /// replaces it.
        /// </summary>
        private BindableDataGridComboBox mobjEditingComboBox;
        private Binding mobjItemsSourceBinding = null;
        private Binding mobjDropDownStyleBinding = null;
        private Binding mobjMaxVisibileItemsBinding = null;
        private Binding mobjSelectedItemBinding = null;
        private Binding mobjAutoCompleteModeBinding = null;
        
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the ItemsSource Binding object
        /// </summary>
        public Binding ItemsSourceBinding
        {
            get { return this.mobjItemsSourceBinding; }
            set { this.mobjItemsSourceBinding = value; }
        }

        /// <summary>
        /// Gets or sets the DropDownStyle Binding object
        /// </summary>
        public Binding DropDownStyleBinding
        {
            get { return this.mobjDropDownStyleBinding; }
            set { this.mobjDropDownStyleBinding = value; }
        }

        /// <summary>
        /// Gets or sets the MaxDropDownItems Binding object
        /// </summary>
        public Binding MaxVisibileItemsBinding
        {
            get { return this.mobjMaxVisibileItemsBinding; }
            set { this.mobjMaxVisibileItemsBinding = value; }
        }

        /// <summary>
        /// Gets or sets the SelectedItem Binding object
        /// </summary>
        public Binding SelectedItemBinding
        {
            get { return this.mobjSelectedItemBinding; }
            set { this.mobjSelectedItemBinding = value; }
        }
        /// <summary>
        /// Gets or sets the AutoCompleteMode Binding object
        /// </summary>
        public Binding AutoCompleteModeBinding
        {
            get { return this.mobjAutoCompleteModeBinding; }
            set { this.mobjAutoCompleteModeBinding = value; }
        }

        #endregion

        /// <summary>
        /// Empty, so cancelling an edit restores nothing on the client side.
        /// </summary>
        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
		
        }
       
        /// <summary>
        /// Generates the ComboBox editing element.
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Passes this column so the constructor can bind to the column's Binding objects.
            this.mobjEditingComboBox = new BindableDataGridComboBox(this);
            this.mobjEditingComboBox.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
            // Set after the constructor has applied the column's bindings.
            this.mobjEditingComboBox.DropDownStyle = BindableDropDownStyle.DropDownList;
            this.mobjEditingComboBox.Margin = new Thickness(0);
            return this.mobjEditingComboBox;
        }
        /// <summary>
        /// Generates the ComboBox displaying element.
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // The display element is a plain TextBlock bound through the column's Binding.
            TextBlock objTextBlock = new TextBlock() ;
            objTextBlock.Margin = new Thickness(4, 0, 4, 0);
            objTextBlock.VerticalAlignment = VerticalAlignment.Center;
            objTextBlock.SetBinding(TextBlock.TextProperty, this.Binding);

            return objTextBlock;
        }
        /// <summary>
        /// Prepares the cell for editing.
        /// </summary>
        /// <param name="editingElement"></param>
        /// <param name="editingEventArgs"></param>
        /// <returns></returns>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // Returns null as the unedited value that the grid later passes to CancelCellEdit,
            // which ignores it.
            return null;
        }

        /// <summary>
        /// Handles the SelectionChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs eventArgs)
        {
            // Looks up the cell's state from the combo box and the column's current DisplayIndex,
            // so it follows the column if it is reordered.
            var objColumn = BindableDataGrid.GetCellState(sender as BindableDataGridComboBox, this.DisplayIndex);
            string strValue = "-1";

            // Both click events are created on every selection change, before any value is
            // examined.
            var objComponentEvent = Session.Current.CreateEvent(objColumn, "CellContentClick", true);
            objComponentEvent = Session.Current.CreateEvent(objColumn, "CellClick", true);

            // If a selection is cleared, AddedItems is empty, so no ValueChange event is created
            // and only the two click events go out.
            if (eventArgs.AddedItems.Count > 0)
            {
                ElementState objItemState = (ElementState)eventArgs.AddedItems[0];
           
                if (objItemState != null)
                {
                    // The item's IX attribute becomes the VLB property, and its TX attribute
                    // becomes TX. The initial "-1" is not sent.
                    strValue = objItemState.GetAttribute("IX");
                    objComponentEvent = Session.Current.CreateEvent(objColumn, "ValueChange", true);
                    objComponentEvent.SetProperty("VLB", strValue);
                    objComponentEvent.SetProperty("TX", objItemState.GetAttribute("TX"));
                }

            }

            // A single RaiseEvents call follows all the CreateEvent calls in this handler.
            BindingManager.RaiseEvents();
        }
     
        /// <summary>
        /// Represents a bindable DataGrid Combo box.
        /// </summary>
        public class BindableDataGridComboBox : BindableComboBox
        {
            /// <summary>
            /// Holds a column refence.
            /// </summary>
            BindableDataGridComboBoxColumn mobjColumn=null;
         
            /// <summary>
            /// Each binding comes from the column as it is at construction time; later changes to
            /// the column's properties do not reach an editor that already exists.
            /// </summary>
            public BindableDataGridComboBox(BindableDataGridComboBoxColumn objColumn)
            {
                this.mobjColumn = objColumn;
                this.SetBinding(BindableComboBox.ItemsSourceProperty, this.mobjColumn.ItemsSourceBinding);
                this.SetBinding(BindableComboBox.DropDownStyleProperty, this.mobjColumn.DropDownStyleBinding);
                this.SetBinding(BindableComboBox.MaxDropDownItemsProperty, this.mobjColumn.MaxVisibileItemsBinding);
                this.SetBinding(BindableComboBox.SelectionSourceProperty, this.mobjColumn.SelectedItemBinding);
                this.SetBinding(BindableComboBox.AutoCompleteModeProperty, this.mobjColumn.AutoCompleteModeBinding);
            }

            /// <summary>
            /// These three overrides have empty bodies, so the BindableComboBox versions do not run
            /// for grid cells.
            /// </summary>
            protected override void SetDelegate()
            {

            }

            protected override void SetBindings()
            {
      
            }

            protected override void SetFocus()
            {

            }
        }
    }
}
