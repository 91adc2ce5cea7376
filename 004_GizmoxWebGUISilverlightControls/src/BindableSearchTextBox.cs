/*
 * Shows a faded placeholder text block over the text box while it is empty and unfocused. The
 * constructor hooks focus and text events, and each handler calls UpdateMask, which checks the
 * focus flag and Text to toggle the template's MaskElement. The mask stays null until
 * OnApplyTemplate finds it, so earlier events change nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a BindableSearchTextBox that implements a an autosuggestion textbox.
	/// </summary>
	[TemplateTheme(new string[] { "SeachTextBoxStyle", "TextBoxStyle" })]
	public class BindableSearchTextBox : BindableTextBox
	{
		#region Members
		private bool mblnIsFocused = false;
		private TextBlock mobjMask = null;
		#endregion

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the BindableSearchTextBox class.
		/// </summary>
		public BindableSearchTextBox()
		{
			this.TextChanged += OnTextChanged;
			this.GotFocus += OnGotFocus;
			this.LostFocus += OnLostFocus;
		}
		#endregion

		#region BindableTextBox Implementation
		/// <summary>
		/// Finds the mask element of the template.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			mobjMask = GetTemplateChild("MaskElement") as TextBlock;

			if (this.mobjMask != null)
			{
				mobjMask.Foreground = new SolidColorBrush(Colors.White);
				this.mobjMask.Opacity = 0.6;

				// Sets the first mask state here, because events raised before the template was
				// applied found no mask.
				UpdateMask();
			}
		}
		#endregion


		#region Events Handlers


		private void OnGotFocus(object sender, RoutedEventArgs e)
		{
			mblnIsFocused = true;
			UpdateMask();
		}

		private void OnLostFocus(object sender, RoutedEventArgs e)
		{
			mblnIsFocused = false;
			UpdateMask();
		}

		private void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			UpdateMask();
		}

		#endregion

		private void UpdateMask()
		{
			if (this.mobjMask != null)
			{
				// Example: empty text with no focus shows the mask; focusing or typing one
				// character collapses it.
				if (this.Text == string.Empty && mblnIsFocused == false)
				{
					this.mobjMask.Visibility = Visibility.Visible;
					// The placeholder comes from the bound Message attribute, falling back to the
					// default string.
					this.mobjMask.Text = BindingManager.GetAttribute(this, "Message", "Write text here...");
					return;
				}

				this.mobjMask.Visibility = Visibility.Collapsed;
			}
		}
	}
}
