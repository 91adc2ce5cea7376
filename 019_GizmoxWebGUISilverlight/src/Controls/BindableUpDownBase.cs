/*
 * An up/down control whose text lives in a dependency property and is mirrored into a templated
 * text box once OnApplyTemplate finds one. Before that, the property alone holds the text.
 * Afterwards, property changes are pushed into the box and the Text getter reads the box instead.
 * Button and text box events go to empty virtual handlers that derived controls override.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// The base up down control
	/// </summary>
	public class BindableUpDownBase : Control
	{
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(BindableUpDownBase), new PropertyMetadata(new PropertyChangedCallback(OnTextPropertyChanged)));

		/// <summary>
		/// The type's constructor
		/// </summary>
		public BindableUpDownBase()
		{
			//Applies the theme to this form
			ThemeManager.ApplyTheme(this);
		}

		/// <summary>
		/// Applies the template of the control
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			mobjUpButton = GetTemplateChild("ElementUpButton") as Button;
			if (mobjUpButton != null)
			{
				mobjUpButton.Click += new RoutedEventHandler(OnUpButtonClick);

				//Wrap the Button with our own utility so it has a theme
				ThemeManager.ApplyTheme(mobjUpButton);
			}

			mobjDownButton = GetTemplateChild("ElementDownButton") as Button;
			if (mobjDownButton != null)
			{
				mobjDownButton.Click += new RoutedEventHandler(OnDownButtonClick);

				//Wrap the Button with our own utility so it has a theme
				ThemeManager.ApplyTheme(mobjDownButton);
			}

			mobjTextBox = GetTemplateChild("ElementText") as TextBox;
			if (mobjTextBox != null)
			{
				// Text set before the template was applied exists only in the property, so it is
				// copied into the new box here; a null value leaves the box's template text
				// unchanged.
				string strStoredText = (string)(GetValue(BindableUpDownBase.TextProperty));
				if (strStoredText != null)
					mobjTextBox.Text = strStoredText;
				mobjTextBox.TextChanged += new TextChangedEventHandler(OnTextChanged);
				mobjTextBox.LostFocus += new RoutedEventHandler(OnTextBoxLostFocus);
				mobjTextBox.KeyDown += new System.Windows.Input.KeyEventHandler(OnTextBoxKeyDown);
				mobjTextBox.BorderThickness = new Thickness(0);
			}
		}

		#region Property text
		private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			//Get relevant object
			BindableUpDownBase objBindableUpDownBase = d as BindableUpDownBase;
			if (objBindableUpDownBase != null)
			{
				objBindableUpDownBase.OnTextChanged(e.OldValue as string, e.NewValue as string);
			}
		}

		/// <summary>
		/// Does nothing until a text box exists; the value stays in the property and
		/// OnApplyTemplate copies it over later.
		/// </summary>
		protected virtual void OnTextChanged(string oldText, string newText)
		{
			if (mobjTextBox != null)
				mobjTextBox.Text = newText;
		}

		#endregion Property text

		protected virtual void OnTextBoxKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
		}

		protected virtual void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
		}

		protected virtual void OnTextChanged(object sender, TextChangedEventArgs e)
		{
		}

		protected virtual void OnDownButtonClick(object sender, RoutedEventArgs e)
		{
		}

		protected virtual void OnUpButtonClick(object sender, RoutedEventArgs e)
		{
		}

		#region Public properties

		/// <summary>
		/// Gets or sets the text displayed in the UpDown control.
		/// </summary>
		public string Text
		{
			// Once the box exists, its text wins, so edits not yet written back to the property
			// are returned; otherwise the property value is used, with null returned as an empty
			// string.
			get
			{
				if (mobjTextBox != null)
				{
					return mobjTextBox.Text;
				}
				else
				{
					string strText = (string)(GetValue(BindableUpDownBase.TextProperty));
					if (strText != null)
						return strText;
					else
						return string.Empty;
				}
			}
			set
			{
				// Null is refused here, so the property is null only through its default or other
				// non-setter paths, which the getter maps to empty.
				if (value == null)
				{
					throw new ArgumentNullException("Text");
				}
				SetValue(BindableUpDownBase.TextProperty, value);
			}
		}

		/// <summary>
		/// Writes only to the text box and leaves the dependency property holding its old value;
		/// before the template is applied this call has no effect.
		/// </summary>
		internal void SetTextInternal(string value)
		{
			if (mobjTextBox != null)
			{
				mobjTextBox.Text = value;
			}
		}


		#endregion Public properties

		#region Private members

		private Button mobjUpButton;
		private Button mobjDownButton;
		private TextBox mobjTextBox;

		#endregion Private members
	}
}
