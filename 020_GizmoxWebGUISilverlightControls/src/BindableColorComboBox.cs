using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Gizmox.WebGUI.Silverlight.Controls;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a combo box that shows colors.
	/// </summary>
	[TemplatePart(Name = "ELEMENT_DropDownButton", Type = typeof(Button))]
    [TemplatePart(Name = "ELEMENT_ColorBox", Type = typeof(Rectangle))]
	[TemplatePart(Name = "ELEMENT_TextBox", Type = typeof(TextBox))]
	public class BindableColorComboBox : BindableComboBox
	{
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			Rectangle objRectangle = this.GetTemplateChild("ELEMENT_ColorBox") as Rectangle;
			if (objRectangle != null)
			{
				// This binds to the DataContext's Delegate, which SetDelegate assigns, so the
				// swatch stays empty until a delegate is set.
				objRectangle.SetBinding(Rectangle.FillProperty, new System.Windows.Data.Binding("Delegate.Color"));
			}
		}

		/// <summary>
		/// Creates the list 
		/// </summary>
		/// <returns></returns>
		protected override ComboBoxList CreateList()
		{
			return new ColorComboBoxList();
		}


		/// <summary>
		/// Sets the delegate.
		/// </summary>
		protected override void SetDelegate()
		{
			// The delegate type decides which properties template bindings can reach, here Color
			// in addition to the base combo box properties.
			BindingManager.SetDelegate(this, typeof(BindableColorComboBoxDelegate));
		}

		/// <summary>
		/// Combox list.
		/// </summary>
		protected class ColorComboBoxList : ComboBoxList
		{
			/// <summary>
			/// When implemented in a derived class, returns class-specific container objects for the ItemsControl to use to display each item.
			/// </summary>
			/// <returns></returns>
			protected override DependencyObject GetContainerForItemOverride()
			{
				return new ColorComboBoxListItem();
			}


			/// <summary>
			/// Combobox list item.
			/// </summary>
			protected class ColorComboBoxListItem : BindableColorListBoxItem
			{
				public ColorComboBoxListItem()
				{
				}

			}

		}

		/// <summary>
		/// Bindable combobox delegate.
		/// </summary>
		public class BindableColorComboBoxDelegate : BindableComboBoxDelegate
		{
			/// <summary>
			/// Gets the color.
			/// </summary>
			/// <value>The color.</value>
			public Brush Color
			{
				get
				{
					// The color comes from the "CO" state attribute, read through the CSS
					// background conversion, and is re-read on every get.
					return CssConvertor.ToBackground(this.State.GetAttribute("CO"));
				}
			}
		}
	}
}
