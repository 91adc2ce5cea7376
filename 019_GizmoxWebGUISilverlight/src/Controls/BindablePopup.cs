using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// This control is combined of an content control and a popup that is shown once we want the control to show. The control also support databinding
	/// </summary>
	public class BindablePopup : ContentControl
	{
		//Private members
		BindablePopup mobjBindablePopup;

		//Public events
		public event EventHandler Closed;
		public event EventHandler Opened;

		/// <summary>
		/// BindablePopup class constructor
		/// </summary>
		public BindablePopup()
		{
			//Applies the theme to this form
			ThemeManager.ApplyTheme(this);
		}
		
		/// <summary>
		/// Defines the parent popup of this popup object
		/// </summary>
		public BindablePopup ParentPopup
		{
			set
			{
				mobjBindablePopup = value;
			}
			get
			{
				return mobjBindablePopup;
			}
		}

		/// <summary>
		/// Show the popup by click
		/// </summary>
		public void ShowByClick(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			//We do not want popups that shown via click to open yet, we want them popwer under mouse dowwn but not under mouse up
			App.Popups.IgnoreClick();
			this.Show(objPlacementTarget, enmPlacementMode, objPlacementRect);
		}
		
		/// <summary>
		/// Set all parameters required for show/ reshow
		/// </summary>
		internal void SetParameters(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode)
		{
			// All-NaN rect means no global position and no explicit size, so only the
			// target-relative flags take effect.
			this.SetParameters(objPlacementTarget, enmPlacementMode, new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN));
		}
		
		/// <summary>
		/// Set all parameters required for show/ reshow
		/// </summary>
		internal void SetParameters(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			mobjPlacementTarget = objPlacementTarget;

			if (objPlacementTarget != null)
			{
				Rect objRect = GetAbsoluteRect(objPlacementTarget);

				// Flags are tested in order and later ones win, so Top overrides Bottom and
				// LeftCorner overrides RightCorner or Right when both are set.
				if ((enmPlacementMode & BindablePlacementMode.BindablePlacementModeRelativeBottom) > 0)
				{
					Canvas.SetTop(this, objRect.Top + objRect.Height);
				}
				if ((enmPlacementMode & BindablePlacementMode.BindablePlacementModeRelativeTop) > 0)
				{
					Canvas.SetTop(this, objRect.Top);
				}
				// Right alignment needs a finite popup width; e.g. target at left 100, width 80
				// and popup width 50 puts the popup left at 130.
				if ((enmPlacementMode & BindablePlacementMode.BindablePlacementModeRelativeRight) > 0 && (!Double.IsNaN(objPlacementRect.Width)) && (!Double.IsInfinity(objPlacementRect.Width)))
				{
					Canvas.SetLeft(this, objRect.Left + objRect.Width - objPlacementRect.Width);
				}
				if ((enmPlacementMode & BindablePlacementMode.BindablePlacementModeRelativeRightCorner) > 0)
				{
					Canvas.SetLeft(this, objRect.Right);
				}
				if ((enmPlacementMode & BindablePlacementMode.BindablePlacementModeRelativeLeftCorner) > 0)
				{
					Canvas.SetLeft(this, objRect.Left);
				}
			}
			// Global placement runs after the relative flags, so explicit coordinates override the
			// target-relative ones; a NaN coordinate leaves that axis unchanged.
			if ((enmPlacementMode & BindablePlacementMode.BindablePlacementModeGlobal) > 0)
			{
				if (!Double.IsNaN(objPlacementRect.Top))
					Canvas.SetTop(this, objPlacementRect.Top);

				if (!Double.IsNaN(objPlacementRect.Left))
					Canvas.SetLeft(this, objPlacementRect.Left);
			}
			// NaN passes this check, so a NaN width resets the popup to automatic sizing, while an
			// infinite width keeps the current size.
			if (!Double.IsInfinity(objPlacementRect.Width))
				this.Width = objPlacementRect.Width;

			if (!Double.IsInfinity(objPlacementRect.Height))
				this.Height = objPlacementRect.Height;
		}
		
		public void Show(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			SetParameters(objPlacementTarget, enmPlacementMode, objPlacementRect);

			// Open state is membership in the shared popup list, so showing an open popup only
			// repositions it and never adds it twice.
			if (!this.IsOpen)
			{
				App.Popups.Items.Add(this);
			}
		}

		public void Close()
		{
			if (this.IsOpen)
			{
				App.Popups.Items.Remove(this);
			}
		}

		public void CloseWithDelay()
		{
			if (this.IsOpen)
			{
				// Each call starts a new timer; the popup closes 200 ms after a call, and Close
				// ignores a popup that is already closed.
				mobjTimer = new DispatcherTimer();
				mobjTimer.Interval = TimeSpan.FromMilliseconds(200);
				mobjTimer.Tick += new EventHandler(CloseAfterDelay);
				mobjTimer.Start();
			}
		}

		private void CloseAfterDelay(object sender, EventArgs e)
		{
			// The timer is stopped before closing so it ticks only once.
			DispatcherTimer objTimer = (DispatcherTimer)sender;
			objTimer.Stop();
			if (objTimer == mobjTimer)
			{
				mobjTimer = null;
			}
			Close();
		}

		#region Absolute coordinates util functions

		/// <summary>
		/// Falls back to the origin when there is no application root or no transform, which places
		/// the popup at the root's top-left corner.
		/// </summary>
		private static Point GetAbsolutePoint(FrameworkElement objElement)
		{
			FrameworkElement objRoot = Application.Current == null ? null : (Application.Current.RootVisual as FrameworkElement);

			if (objRoot != null)
			{
				var objTransform = objElement.TransformToVisual(objRoot);
				if (objTransform != null)
				{
					return objTransform.Transform(new Point(0d, 0d));
				}
			}
			return new Point(0d, 0d);
		}

		private static Rect GetAbsoluteRect(FrameworkElement objElement)
		{
			Point point = GetAbsolutePoint(objElement);
			return new Rect(point.X, point.Y, objElement.ActualWidth, objElement.ActualHeight);
		}

		#endregion

		//Public properties
		public FrameworkElement PlacementTarget
		{
			get
			{
				return mobjPlacementTarget;
			}
		}

		public bool IsOpen
		{
			get
			{
				// The popup list owns the open state; adding to or removing from App.Popups.Items
				// opens or closes the popup.
				return App.Popups.Items.Contains(this);
			}
		}

		internal void FireClosed()
		{
			var objFormState = this.DataContext as FormState;
			// The server is told about the unload only when it did not close the form itself,
			// which avoids sending a close back for a server-initiated close.
			if ((objFormState != null) && (!objFormState.IsServerClosed))
			{
				//Creates the internal (system) event
				BindingManager.CreateEvent(this, "OnUnload");
				//Raises this event immediatly
				BindingManager.RaiseEvents();
			}

			// Local Closed handlers run after the server event is raised.
			if (Closed != null) Closed(this, EventArgs.Empty);
		}

		internal void FireOpened()
		{
			if (Opened != null)
			{
				Opened(this, EventArgs.Empty);
			}
		}

		//Private members
		FrameworkElement mobjPlacementTarget;
		DispatcherTimer mobjTimer;
	}
}
