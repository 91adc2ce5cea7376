/*
 * An items control with a single SelectedItem dependency property whose change callback raises
 * SelectionChanged. The old and new values are wrapped as lists for SelectionChangedEventArgs.
 * SelectedIndex reads and writes the selection through positions in Items.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableSelector : ItemsControl
	{

		public event SelectionChangedEventHandler SelectionChanged;

		public static readonly DependencyProperty SelectedItemProperty;

		static BindableSelector()
		{
			SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof (object), typeof (BindableSelector), new PropertyChangedCallback(OnSelectedItemChanged));
		}

		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableSelector bindableSelector = d as BindableSelector;
			if (bindableSelector != null)
			{
				bindableSelector.OnSelectionChanged(e.OldValue, e.NewValue);
			}
		}

		private void OnSelectionChanged(object objOldValue, object objNewValue)
		{
			// Create seleciton event arguments
			this.OnSelectionChanged(new SelectionChangedEventArgs(this.GetList(objOldValue), this.GetList(objNewValue)));
		}

		/// <summary>
		/// Null gives an empty array, an IList is passed through as is, and any other value becomes
		/// a one-element array; replacing "A" with "B" reports removed [A] and added [B].
		/// </summary>
		private IList GetList(object objValue)
		{
			if (objValue == null)
			{
				return new object[0];
			}
			else if (objValue is IList)
			{
				return ((IList)objValue);
			}

			// return single instance list
			return new[] { objValue };
		}

		protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, e);
			}

		}

		public object SelectedItem
		{
			get
			{
				return this.GetValue(SelectedItemProperty);
			}
			set
			{
				this.SetValue(SelectedItemProperty, value);
			}
		}

		/// <summary>
		/// An item that is not in Items also gives -1, the same as having no selection.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				if(this.SelectedItem != null)
				{
					return this.Items.IndexOf(this.SelectedItem);
				}

				return -1;
			}
			set
			{
				// Any negative value clears the selection; an index past the end is not checked
				// here and goes straight to the Items indexer.
				this.SelectedItem = value < 0 ? null : this.Items[value];

			}
		}

	}
}
