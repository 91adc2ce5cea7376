using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a base class that has considerable styling freedom.
	/// </summary>
	public class BindableContentControl : ContentControl, IBindableControl
	{
		/// <summary>
		/// Indicates whether the control was already loaded.
		/// </summary>
		private bool mblnIsLoaded = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableContentControl"/> class.
		/// </summary>
		public BindableContentControl()
		{
			// Bind to Loaded in order to mimic OnInitialize but with better compatibility with other DP changes
			Loaded += OnInitializeInternal;
		}

		/// <summary>
		/// Internal method called when the content control is loaded.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void OnInitializeInternal(object sender, RoutedEventArgs e)
		{
			// Loaded can fire again after the control is re-added to the tree; the flag keeps
			// initialization and handler wiring to once only.
			if (!this.mblnIsLoaded)
			{
				this.mblnIsLoaded = true;
				// Runs before the input handlers are attached, so overrides can't get input events
				// during their own setup.
				this.OnLoadedNormalized(sender, e);

				this.KeyDown += OnKeyDown;
				this.KeyUp += OnKeyUp;
				this.GotFocus += OnGotFocus;
				this.LostFocus += OnLostFocus;
				this.MouseLeftButtonDown += this.OnMouseLeftButtonDown;
				this.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
			}
		}

		/// <summary>
		/// Handles the mouse button up event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		protected virtual void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// Handles the mouse button down event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		protected virtual void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Tells the popup manager about the click; subclasses that override this must call the
			// base to keep it.
			PopupManager.SendClick(this);
		}

		/// <summary>
		/// Called when [lost focus].
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnLostFocus(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Called when [got focus].
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnGotFocus(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Handles the key up event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
		protected virtual void OnKeyUp(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Handles the key down event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
		protected virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab)
			{
				// Tab is always handled here, so the default focus traversal never runs and
				// InputManager decides where focus goes.
				e.Handled = true;
				// Needs an exact match: Shift+Ctrl+Tab counts as a forward tab.
				bool blnShift = System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Shift;
				if (blnShift)
				{
					InputManager.HandleTabKeyBehavior(this, true);
				}
				else
				{
					InputManager.HandleTabKeyBehavior(this, false);
				}
			}
		}

		/// <summary>
		/// Called when Loaded event is invoked
		/// </summary>
		protected virtual void OnLoadedNormalized(object sender, RoutedEventArgs e)
		{
		}

		#region IBindableControl Members

		/// <summary>
		/// Binds this instance.
		/// </summary>
		void IBindableControl.Bind()
		{
			// Explicit interface implementation; subclasses extend ApplyBindings rather than Bind.
			ApplyBindings();
		}

		/// <summary>
		/// Applies the bindings.
		/// </summary>
		protected virtual void ApplyBindings()
		{
		}

		#endregion
	}
}
