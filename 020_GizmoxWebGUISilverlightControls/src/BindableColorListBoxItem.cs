using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a list box item that shows a color.
	/// </summary>
	public class BindableColorListBoxItem : BindableListBoxItem
	{
		/// <summary>
		/// Identifies the ItemColor dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemColorProperty;

		/// <summary>
		/// Processes the binding.
		/// </summary>
		protected override void ApplyBindings()
		{
			// The delegate is set before Content is created so the content's bindings can find
			// ItemColor and Text.
			BindingManager.SetDelegate(this, typeof(BindableColorListBoxItemDelegate));
			this.Content = new BindableColorListBoxItemContent();
		}

		/// <summary>
		/// Bindable color list box item delegate.
		/// </summary>
		public class BindableColorListBoxItemDelegate : BindingDelegate
		{
			/// <summary>
			/// Gets the item color.
			/// </summary>
			/// <value>The item color.</value>
			public string ItemColor
			{
				get
				{
					// The color is parsed from the item's text, not from a separate attribute, so
					// the color changes whenever the text does.
					return Gizmox.WebGUI.Silverlight.Communication.Convertors.ColorConvertor.FromHtml(this.State.Text).ToString();
				}
			}

			/// <summary>
			/// Gets the text.
			/// </summary>
			/// <value>The text.</value>
			public string Text
			{
				get
				{				
					return this.State.Text;
				}
			}

			/// <summary>
			/// Called when [attribute change].
			/// </summary>
			/// <param name="strAttribute">The STR attribute.</param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				// No change notification is raised for ItemColor, so a binding to it keeps its old
				// value when "TX" changes.
				if (strAttribute == "TX")
				{
					this.OnPropertyChanged("Text");
				}
			}
		}



	}
}
