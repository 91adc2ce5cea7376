using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Gizmox.WebGUI.Silverlight;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Implements bindable combo box column for BindableDataGrid.
	/// </summary>
	public class BindableDataGridComboBoxColumn : DataGridBoundColumnBase
	{
		/// <summary>
		/// Holds a reference to the editing combo box element.
		/// </summary>
		private BindableDataGridComboBox mobjEditingComboBox;

		/// <summary>
		/// The ItemsSource binding.
		/// </summary>
		private Binding mobjItemsSourceBinding;

		/// <summary>
		/// The DropDownStyle binding.
		/// </summary>
		private Binding mobjDropDownStyleBinding;

		/// <summary>
		/// The MaxVisibileItems binding.
		/// </summary>
		private Binding mobjMaxVisibileItemsBinding;

		/// <summary>
		/// The SelectedItem binding.
		/// </summary>
		private Binding mobjSelectedItemBinding;

		/// <summary>
		/// The AutoCompleteMode binding.
		/// </summary>
		private Binding mobjAutoCompleteModeBinding;


		/// <summary>
		/// When the boolean implementation returns Value is True, cancels any edits that are in progress and restores the original value.
		/// </summary>
		/// <param name="uneditedValue">TThe original value before the edit press has started.</param>
		public override void CancelCellEdit(object uneditedValue)
		{
		}

		/// <summary>
		/// Each edit creates a new combo box and keeps only the latest one in the field.
		/// </summary>
		protected override FrameworkElement GenerateEditingElement()
		{
			// The column bindings must be assigned before this point, because the combo box reads
			// them in its constructor.
			this.mobjEditingComboBox = new BindableDataGridComboBox(this);
			this.mobjEditingComboBox.Margin = new Thickness(0);			
			
			return this.mobjEditingComboBox;
		}

		/// <summary>
		/// Generate a text block containing the property value of the display member.
		/// </summary>
		/// <returns></returns>
		protected override FrameworkElement GenerateElement()
		{
			TextBlock objTextBlock = new TextBlock();
			// The 4-unit side margins indent the display text inside the cell.
			objTextBlock.Margin = new Thickness(4, 0, 4, 0);
			objTextBlock.VerticalAlignment = VerticalAlignment.Center;

			// Display mode shows only the display member text; the combo box appears only while
			// editing.
			objTextBlock.SetBinding(TextBlock.TextProperty, this.DisplayMemberBinding);

			return objTextBlock;
		}

		public override object PrepareCellEdit(System.Windows.Controls.DataGridEditingTriggerInfo editingTriggerInfo)
		{
			// No pre-edit value is kept, matching the empty CancelCellEdit.
			return null;
		}
		
		/// <summary>
		/// Gets or sets the ItemsSource binding.
		/// </summary>
		public Binding ItemsSourceBinding
		{
			get { return mobjItemsSourceBinding; }
			set { mobjItemsSourceBinding = value; }
		}

		/// <summary>
		/// Gets or sets the DropDownStyle binding.
		/// </summary>
		public Binding DropDownStyleBinding
		{
			get { return mobjDropDownStyleBinding; }
			set { mobjDropDownStyleBinding = value; }
		}

		/// <summary>
		/// Gets or sets the MaxVisibileItems binding.
		/// </summary>
		public Binding MaxVisibileItemsBinding
		{
			get { return mobjMaxVisibileItemsBinding; }
			set { mobjMaxVisibileItemsBinding = value; }
		}

		/// <summary>
		/// Gets or sets the SelectedItem binding.
		/// </summary>
		public Binding SelectedItemBinding
		{
			get { return mobjSelectedItemBinding; }
			set { mobjSelectedItemBinding = value; }
		}

		/// <summary>
		/// Gets or sets the AutoCompleteMode binding.
		/// </summary>
		public Binding AutoCompleteModeBinding
		{
			get { return mobjAutoCompleteModeBinding; }
			set { mobjAutoCompleteModeBinding = value; }
		}

		/// <summary>
		/// Represents a bindable combo box within a bindable data grid column.
		/// </summary>
		public class BindableDataGridComboBox : BindableComboBox
		{
			/// <summary>
			/// A reference to the bindable combo box column.
			/// </summary>
			private BindableDataGridComboBoxColumn mobjColumn;

			/// <summary>
			/// Initializes a new instance of the <see cref="BindableDataGridComboBoxColumn.BindableDataGridComboBox"/> class.
			/// </summary>
			/// <param name="objColumn">The parent combo box column.</param>
			public BindableDataGridComboBox(BindableDataGridComboBoxColumn objColumn) 
			{
				this.mobjColumn = objColumn;				

				// The bindings come from the column, so every cell's combo box shares the same
				// binding definitions.
				this.SetBinding(BindableDataGridComboBox.ItemsSourceProperty, mobjColumn.ItemsSourceBinding);
				this.SetBinding(BindableDataGridComboBox.DropDownStyleProperty, 
					mobjColumn.DropDownStyleBinding);
				this.SetBinding(BindableDataGridComboBox.MaxDropDownItemsProperty, 
					mobjColumn.MaxVisibileItemsBinding);
				this.SetBinding(BindableDataGridComboBox.SelectionSourceProperty, 
					mobjColumn.SelectedItemBinding);
				this.SetBinding(BindableDataGridComboBox.AutoCompleteModeProperty,
					mobjColumn.AutoCompleteModeBinding);
			}

			/// <summary>
			/// Left empty so the base combo box sets up no delegate or bindings of its own, which
			/// would override the column bindings.
			/// </summary>
			protected override void SetDelegate()
			{
			}

			protected override void SetBindings()
			{
			}
		}
	}
}
