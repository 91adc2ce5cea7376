using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents an item in a BindableListBox control.
	/// </summary>
	[TemplateTheme("ListBoxItemStyle")]
	public class BindableListBoxItem : BindableListBoxItemBase, IBindableControl
	{
		/// <summary>
		/// Initializes a new instance of the BindableListBoxItem class.
		/// </summary>
		public BindableListBoxItem()
		{
			// The theme is applied in the constructor so that the style is in place before the
			// template is applied.
			ThemeManager.ApplyTheme(this);
		}

		/// <summary>
		/// Processes the binding.
		/// </summary>
		void IBindableControl.Bind()
		{
			ApplyBindings();
		}

		/// <summary>
		/// Applies the bindings.
		/// </summary>
		protected virtual void ApplyBindings()
		{
			// A new content object is created on every Bind call, replacing any earlier content.
			this.Content = new BindableListBoxItemContent();
		}
	}
}
