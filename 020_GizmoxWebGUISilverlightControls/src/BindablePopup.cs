using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.Communication;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{	
	/// <summary>
	/// The Bindable Popup is the base element for all overlay containers.
	/// </summary>
	[TemplateTheme("PopupStyle")]
	public class BindablePopup : BindableContentControl, IWindowControl
	{
		#region Consts
		/// <summary>
		/// Represents the period of time (miliseconds) to wait before closing popup
		/// </summary>
		private const double CLOSE_DELAY = 200;
		#endregion

		#region Fields
		private BindablePopup mobjBindablePopup = null;		
		private DispatcherTimer mobjTimer = null;
		private FrameworkElement mobjPlacementTarget = null;
		#endregion

		#region Events
		/// <summary>
		/// Occurs when the popup is closed.
		/// </summary>
		public event EventHandler Closed;
		/// <summary>
		/// Occurs when the popup is opened.
		/// </summary>
		public event EventHandler Opened;
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of the BindablePopup class
		/// </summary>
		public BindablePopup()			
		{
			DefaultStyleKey = typeof(BindablePopup);
			ThemeManager.ApplyTheme(this);
			
			SizeChanged += new SizeChangedEventHandler(BindablePopup_SizeChanged);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Represents the BindablePopups container.
		/// </summary>
		public static BindablePopupsPanel Container
		{
			get
			{
				// Null if the application's Popups is not a BindablePopupsPanel, in which case
				// IsOpen, Close and Show throw.
				return ((IApp)Application.Current).Popups as BindablePopupsPanel;
			}
		}
		/// <summary>
		/// Returns Is the popup window open or not
		/// </summary>
		public bool IsOpen
		{
			get
			{
				// Open means present in the shared container's Items; there is no separate open
				// flag.
				return Container.Items.Contains(this);
			}
		}
		/// <summary>
		/// The target element on which the popup is placed
		/// </summary>
		public FrameworkElement PlacementTarget
		{
			get
			{
				return this.mobjPlacementTarget;
			}
		}
		/// <summary>
		/// The parent popup of a child popup
		/// </summary>
		public BindablePopup ParentPopup
		{
			get
			{
				return this.mobjBindablePopup;
			}
			set
			{
				this.mobjBindablePopup = value;
			}
		}
		#endregion

		#region Functions
		#region OnSizeChanged
		private void BindablePopup_SizeChanged(object sender, SizeChangedEventArgs e)
		{													
			// Any size change of a popup makes the overlay manager recompute overlay layout.
			OverlayManager.ReviseOverlays();
		}
		#endregion
		/// <summary>
		/// Applies the binding by using the binding manager.
		/// </summary>
		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			IBindableControl objElement = Content as IBindableControl;
			if (objElement != null)
			{
				objElement.Bind();
			}
		}
		private void CloseAfterDelay(object sender, EventArgs e)
		{
			// Stopping and clearing the timer before Close lets a later CloseWithDelay start a new
			// delay.
			this.mobjTimer.Stop();
			this.mobjTimer = null;
			
			Close();
		}
		/// <summary>
		/// Close the popup
		/// </summary>
		public void Close()
		{
			if (IsOpen)
			{
				Container.Items.Remove(this);				
			}
		}
		/// <summary>
		/// Close the popup after a period of time
		/// </summary>
		public void CloseWithDelay()
		{			
			// Repeated calls while a delay is pending do not restart it; the popup closes 200 ms
			// after the first call.
			if (IsOpen && this.mobjTimer == null)
			{
				this.mobjTimer = new DispatcherTimer();			
				this.mobjTimer.Interval = TimeSpan.FromMilliseconds(CLOSE_DELAY);
				this.mobjTimer.Tick += new EventHandler(this.CloseAfterDelay);
				this.mobjTimer.Start();
			}
		}
		/// <summary>
		/// Displays the popup.
		/// </summary>
		/// <param name="objPlacementTarget">The target on which the popup will be placed.</param>
		/// <param name="enmPlacementMode">Defines the way the window will be positioned.</param>
		/// <param name="objPlacementRect">Defines the heigth and width constraints to the window.</param>
		public void Show(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			SetParameters(objPlacementTarget, enmPlacementMode, objPlacementRect);
						
			if (IsOpen == false)
			{						
				Container.Items.Add(this);
			}
		}
		/// <summary>
		/// Displays the window as a result of a click, so that the click itself does not close it
		/// </summary>
		/// <param name="objPlacementTarget">The target on which the popup will be placed.</param>
		/// <param name="enmPlacementMode">Defines the way the window will be positioned.</param>
		/// <param name="objPlacementRect">Defines the heigth and width constraints to the window.</param>
		public void ShowByClick(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			// Sets the ignore flag before showing, so the same mouse down that triggered the popup
			// does not close it through OnEveryMouseDown.
			Container.IgnoreClick();
			Show(objPlacementTarget, enmPlacementMode, objPlacementRect);
		}				
		internal void FireClosed()
		{
			FormState objState = DataContext as FormState;
			if (objState != null)
			{
				// The server is told about the unload only when it did not close the form itself,
				// avoiding a redundant round trip.
				if (objState.IsServerClosed == false)
				{	
					BindingManager.CreateEvent(this, "OnUnload");
					BindingManager.RaiseEvents();					
				}
			}
			if (this.Closed != null)
			{
				this.Closed(this, EventArgs.Empty);
			}
		}		
		internal void FireOpened()
		{			
			if (this.Opened != null)
			{
				this.Opened(this, EventArgs.Empty);
			}
		}
		internal void SetParameters(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode)
		{
			SetParameters(objPlacementTarget, enmPlacementMode, new Rect(double.NaN, double.NaN, double.NaN, double.NaN));			
		}		
		internal void SetParameters(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			// Stored even when null, so HasActivePopup and GetActivePopup match by the latest
			// target.
			mobjPlacementTarget = objPlacementTarget;

			//Coordinates set
			if (objPlacementTarget != null)
			{
				Rect objRelativeRect = GetAbsoluteRect(objPlacementTarget);

				//Align to bottom
				if ((enmPlacementMode & BindablePlacementMode.Bottom) > 0)
				{
					// Example: target at top 100 with height 20 places the popup at top 120.
					Canvas.SetTop(this, objRelativeRect.Top + objRelativeRect.Height);
				}
				//Align to Top
				if ((enmPlacementMode & BindablePlacementMode.Top) > 0)
				{
					Canvas.SetTop(this, objRelativeRect.Top);
				}
				//Align Right
				if ((enmPlacementMode & BindablePlacementMode.AlignRight) > 0)
				{
					//Calculate actual window size
					if (!double.IsNaN(objPlacementRect.Width) && !double.IsInfinity(objPlacementRect.Width))
						Canvas.SetLeft(this, objRelativeRect.Left + objRelativeRect.Width - objPlacementRect.Width);
				}
				//Right
				if ((enmPlacementMode & BindablePlacementMode.Right) > 0)
				{
					Canvas.SetLeft(this, objRelativeRect.Right);
				}
				//Alic to Left
				if ((enmPlacementMode & BindablePlacementMode.Left) > 0)
				{
					Canvas.SetLeft(this, objRelativeRect.Left);
				}

			}

			//Coordinates
			if ((enmPlacementMode & BindablePlacementMode.Coordinates) > 0)
			{
				//Top Coordinate
				if (!double.IsNaN(objPlacementRect.Top))
				{
					Canvas.SetTop(this, objPlacementRect.Top);
				}
				//Left Coordinate
				if (!double.IsNaN(objPlacementRect.Left))
				{
					Canvas.SetLeft(this, objPlacementRect.Left);
				}
			}

			//Size set
			if (!double.IsInfinity(objPlacementRect.Width))
			{
				// NaN passes this check and sets Width to NaN, which means automatic sizing.
				Width = objPlacementRect.Width;
			}
			if (!double.IsInfinity(objPlacementRect.Height))
			{
				Height = objPlacementRect.Height;
			}
		}

		private static Point GetAbsolutePoint(FrameworkElement objElement)
		{
			// Get the absolute position of an object
			FrameworkElement objRoot = Application.Current != null ? Application.Current.RootVisual as FrameworkElement : null;
			if (objRoot != null)
			{
				GeneralTransform objTransform = null;
				// This fails if ole of elements isn't in the tree yet
				try
				{
					// TransformToVisual throws when an element is not in the visual tree yet; the
					// exception is swallowed and the origin is returned instead.
					objTransform = objElement.TransformToVisual(objRoot);
				}
				catch
				{
				}
				if (objTransform != null)
				{
					var objTransFormPoint = objTransform.Transform(new Point(0, 0));
					return objTransFormPoint;
				}
			}

			return new Point(0, 0);
		}
		private static Rect GetAbsoluteRect(FrameworkElement objElement)
		{
			Point objPoint = GetAbsolutePoint(objElement);
			return new Rect(objPoint.X, objPoint.Y, objElement.ActualWidth, objElement.ActualHeight);
		}
		#endregion

		#region IWindowControl Members

		Size IWindowControl.Size
		{
			get 
			{
				return new Size(ActualWidth, ActualHeight);
			}
		}

		Point IWindowControl.Location
		{
			get 
			{
				return OverlayManager.GetAbsolutePosition(this); 
			}
		}

		int IWindowControl.Layer
		{
			// Popups report the highest layer so the overlay manager keeps them above every other
			// window.
			get { return int.MaxValue; }
			set {	}
		}

		bool IWindowControl.IsArangable
		{
			get { return false; }
		}

		bool IWindowControl.IsSystem
		{
			get { return false; }
		}

		bool IWindowControl.IsVisible
		{
			get { return IsOpen; }
		}		
		#endregion
	}
}
