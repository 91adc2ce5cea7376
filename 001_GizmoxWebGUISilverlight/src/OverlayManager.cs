using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Gizmox.WebGUI.Silverlight
{
	/// <summary>
	/// Provides a static interface for managing overlay controls.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class OverlayManager
	{
		/// <summary>
		/// The mobj overlays collection.
		/// </summary>
		private static List<IOverlayControl> mobjOverlays = null;

		/// <summary>
		/// Shared debounce timer for overlay revision; each ReviseOverlays(int) call restarts it,
		/// so only the last request in a burst runs.
		/// </summary>
		public static DispatcherTimer mobjTimer = null;

		/// <summary>
		/// The mobj windows collection.
		/// </summary>
		private static List<IWindowControl> mobjWindows = null;

		/// <summary>
		/// Initializes static members of the <see cref="OverlayManager"/> class.
		/// </summary>
		static OverlayManager()
		{
			// These lists must exist before the event subscriptions below, since the handlers
			// enumerate them.
			mobjOverlays = new List<IOverlayControl>();
			mobjWindows = new List<IWindowControl>();
			mobjTimer = new DispatcherTimer();
			mobjTimer.Tick += ReviseOverlaysAsync;
			// Register to drag manager
			DragManager.Starting += OnDragManagerStarting;
			// Overlays are hidden while a drag starts and only revised once it is done, so they
			// never lag behind a moving window.
			DragManager.Done += OnDragManagerDone;
			// Register to host resize event
			((FrameworkElement)Application.Current.RootVisual).SizeChanged += OnHostSizeChanged;
		}

		/// <summary>
		/// Called when [drag manager done].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private static void OnDragManagerDone(object sender, EventArgs e)
		{
			// Revises synchronously, because the drag start left every overlay hidden and Update
			// is what gives them their state back.
			ReviseOverlays();
		}

		/// <summary>
		/// Called when [drag manager starting].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private static void OnDragManagerStarting(object sender, EventArgs e)
		{
			foreach (IOverlayControl objOverlay in mobjOverlays)
			{
				objOverlay.IsVisible = false;
			}
		}

		/// <summary>
		/// Called when [host size changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
		private static void OnHostSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Resize events arrive in bursts; a 100 ms delay folds them into one revision.
			ReviseOverlays(100);
		}

		/// <summary>
		/// Brings to front.
		/// </summary>
		/// <param name="objWindow">The obj window.</param>
		/// <param name="blnReviseOverlays">if set to <c>true</c> [BLN revise overlays].</param>
		private static void BringToFront(IWindowControl objWindow, bool blnReviseOverlays)
		{
			// Starting at 0 means the first arrangeable window gets layer 1, and every new front
			// window gets the current highest layer plus one.
			int intNewLayer = 0;
			foreach (IWindowControl objSingleWindow in mobjWindows)
			{
				// Only arrangeable windows count toward the highest layer, so other windows never
				// push the stacking order up.
				if (objSingleWindow.IsArangable)
				{
					intNewLayer = Math.Max(objSingleWindow.Layer, intNewLayer);
				}
			}
			objWindow.Layer = intNewLayer + 1;
			if (blnReviseOverlays)
			{
				ReviseOverlays();
			}
		}

		/// <summary>
		/// Brings to front.
		/// </summary>
		/// <param name="objWindow">The obj window.</param>
		public static void BringToFront(IWindowControl objWindow)
		{
			// System windows are not brought to front, matching RegisterWindow, which never tracks
			// them.
			if (!objWindow.IsSystem)
			{
				BringToFront(objWindow, true);
			}
		}

		/// <summary>
		/// Gets the absolute position within the visual tree.
		/// </summary>
		/// <param name="objElement">The element to get absolute position in the visual tree.</param>.
		/// <returns>The absolute position.</returns>
		public static Point GetAbsolutePosition(FrameworkElement objElement)
		{
			UIElement objRootVisual = Application.Current.RootVisual;
			if (objRootVisual != null)
			{
				GeneralTransform objTransform = null;
				try
				{
					// If TransformToVisual throws, the transform stays null and the method returns
					// (0,0) rather than failing.
					objTransform = objElement.TransformToVisual(objRootVisual);
				}
				catch(Exception)
				{
					// TransformToVisual is unstable when working with some controls (such as RichTextBox)
					// Catch here for when object is wrapped by another canvas (e.g. a "medium trust" support object)
				}

				if (objTransform != null)
				{
					return objTransform.Transform(new Point(0, 0));
				}
			}

			// Also returned when there is no root visual, so callers cannot tell "at origin" apart
			// from "unknown".
			return new Point(0, 0);
		}

		/// <summary>
		/// Gets the clipping area.
		/// </summary>
		/// <param name="objWindowRect">The window rectangle.</param>
		/// <param name="objOverlayRect">The overlay rectangle.</param>
		/// <returns></returns>
		private static Rect GetClippingArea(Rect objWindowRect, Rect objOverlayRect)
		{
			// A copy is taken because Rect is a struct and Intersect changes it in place; the
			// original window bounds are still needed for the side measurements.
			Rect objNewWindowRect = new Rect(objWindowRect.X, objWindowRect.Y, objWindowRect.Width, objWindowRect.Height);
			objNewWindowRect.Intersect(objOverlayRect);

			// Check if the window is touching the overlay
			if (objNewWindowRect.Width > 0 &&
				objNewWindowRect.Height > 0)
			{
				#region The clipping area is choosen by docking area

				// Only one side of the overlay is kept: the strip outside the window with the
				// largest area. For example, with an overlay of (0,0,100,50) and a window of
				// (30,0,200,200), the left strip is 30*50 = 1500, so the result is (0,0,30,50).
				double dblBiggestClipArea = 0;
				OverlayDocking enuOverlayDocking = OverlayDocking.None;

				// How much does the overlay stick out from the right side?
				double dblRightSide = objOverlayRect.Right - objWindowRect.Right;
				// How much does the overlay stick out from the left side?
				double dblLeftSide = objWindowRect.Left - objOverlayRect.Left;
				// How much does the overlay stick out from the top side?
				double dblTopSide = objWindowRect.Top - objOverlayRect.Top;
				// How much does the overlay stick out from the bottom side?
				double dblBottomSide = objOverlayRect.Bottom - objWindowRect.Bottom;

				// We take the overlay side which sticks out the most
				if (dblRightSide > 0)
				{
					// Strip area is the overhang times the overlay's full height; for the top and
					// bottom strips the full width is used instead.
					double dblClipArea = Math.Max(dblBiggestClipArea, dblRightSide * objOverlayRect.Height);
					if (dblClipArea > dblBiggestClipArea)
					{
						enuOverlayDocking = OverlayDocking.Right;
						dblBiggestClipArea = dblClipArea;
					}
				}

				if (dblLeftSide > 0)
				{
					double dblClipArea = Math.Max(dblBiggestClipArea, dblLeftSide * objOverlayRect.Height);
					if (dblClipArea > dblBiggestClipArea)
					{
						enuOverlayDocking = OverlayDocking.Left;
						dblBiggestClipArea = dblClipArea;
					}
				}

				if (dblTopSide > 0)
				{
					double dblClipArea = Math.Max(dblBiggestClipArea, dblTopSide * objOverlayRect.Width);
					if (dblClipArea > dblBiggestClipArea)
					{
						enuOverlayDocking = OverlayDocking.Top;
						dblBiggestClipArea = dblClipArea;
					}
				}

				if (dblBottomSide > 0)
				{
					double dblClipArea = Math.Max(dblBiggestClipArea, dblBottomSide * objOverlayRect.Width);
					if (dblClipArea > dblBiggestClipArea)
					{
						enuOverlayDocking = OverlayDocking.Bottom;
						dblBiggestClipArea = dblClipArea;
					}
				}

				#endregion
				// None means the window fully contains the overlay, so it collapses to a zero-size
				// rect at its own origin.
				switch (enuOverlayDocking)
				{
					case OverlayDocking.None:
						return new Rect(objOverlayRect.X, objOverlayRect.Y, 0, 0);
					case OverlayDocking.Right:
						return new Rect(objOverlayRect.X + objOverlayRect.Width - dblRightSide, objOverlayRect.Y, dblRightSide, objOverlayRect.Height);
					case OverlayDocking.Left:
						return new Rect(objOverlayRect.X, objOverlayRect.Y, dblLeftSide, objOverlayRect.Height);
					case OverlayDocking.Top:
						return new Rect(objOverlayRect.X, objOverlayRect.Y, objOverlayRect.Width, dblTopSide);
					case OverlayDocking.Bottom:
						return new Rect(objOverlayRect.X, objOverlayRect.Y + objOverlayRect.Height - dblBottomSide, objOverlayRect.Width, dblBottomSide);
				}
			}

			// Also reached when the rects only touch or don't meet, and then the overlay is left
			// unclipped.
			return objOverlayRect;
		}

		/// <summary>
		/// Registers an overlay control.
		/// </summary>
		/// <param name="objOverlay">The overlay control to register with the overlay manager.</param>
		public static void RegisterOverlay(IOverlayControl objOverlay)
		{
			// Registering twice is a no-op, so an overlay is updated only once per revision.
			if (!mobjOverlays.Contains(objOverlay))
			{
				mobjOverlays.Add(objOverlay);
			}
		}

		/// <summary>
		/// Registers a window control.
		/// </summary>
		/// <param name="objWindow">The window control to register with the overlay manager.</param>
		public static void RegisterWindow(IWindowControl objWindow)
		{
			// System windows are never tracked, so they never clip overlays and never take part in
			// layering.
			if (!objWindow.IsSystem)
			{
				if (!mobjWindows.Contains(objWindow))
				{
					mobjWindows.Add(objWindow);

					if (objWindow.IsArangable)
					{
						// A newly registered arrangeable window goes on top; no revision happens
						// here, so overlays keep their old clip until the next revision.
						BringToFront(objWindow, false);
					}
				}
			}
		}

		/// <summary>
		/// Revises the overlays.
		/// </summary>
		/// <param name="intMilisecondsDelay">The delay before overlay revision.</param>
		public static void ReviseOverlays(int intMilisecondsDelay)
		{
			// Stopping first makes the interval apply from this call, which restarts any pending
			// countdown.
			mobjTimer.Stop();
			mobjTimer.Interval = TimeSpan.FromMilliseconds(intMilisecondsDelay);
			mobjTimer.Start();
		}

		/// <summary>
		/// Revises the overlays and their clipping areas.
		/// </summary>
		public static void ReviseOverlays()
		{
			// Contains the windows location and size
			Dictionary<IWindowControl, Rect> objWindowRects = new Dictionary<IWindowControl, Rect>();

			// Contains the overlays location and size, size might be changed during the revision
			Dictionary<IOverlayControl, Rect> objOverlayRects = new Dictionary<IOverlayControl, Rect>();

			// Bounds are snapshotted once per revision so each window is read only once, however
			// many overlays it is checked against.
			foreach (IWindowControl objWindow in mobjWindows)
			{
				Point objLocation = objWindow.Location;
				Size objSize = objWindow.Size;
				objWindowRects[objWindow] = new Rect(objLocation.X, objLocation.Y, objSize.Width, objSize.Height);
			}

			foreach (IOverlayControl objOverlay in mobjOverlays)
			{
				Point objLocation = objOverlay.Location;
				Size objSize = objOverlay.Size;
				objOverlayRects[objOverlay] = new Rect(objLocation.X, objLocation.Y, objSize.Width, objSize.Height);
			}

			// Check the overlay against the windows which cover it
			foreach (IOverlayControl objOverlay in mobjOverlays)
			{
				Rect objOverlayRect = objOverlayRects[objOverlay];
				bool blnOverlayVisible = true;
				foreach (IWindowControl objWindow in mobjWindows)
				{
					// Only windows on a strictly higher layer clip the overlay; an equal layer
					// does not.
					if (objWindow.Layer > objOverlay.Layer)
					{
						Rect objWindowRect = objWindowRects[objWindow];
						// Clipping accumulates: each covering window trims what the previous ones
						// left.
						objOverlayRect = GetClippingArea(objWindowRect, objOverlayRect);
						if ((objOverlayRect.Width == 0) ||
							(objOverlayRect.Height == 0))
						{
							// Once the clip is empty nothing more can be removed, so the remaining
							// windows are skipped.
							break;
						}
					}
				}

				// Gets the full original bounds along with the clipped visible area.
				objOverlay.Update(objOverlayRects[objOverlay], objOverlayRect);
			}
		}

		/// <summary>
		/// Timer method which revise overlays asynchronously.
		/// </summary>
		/// <param name="sender">The timer.</param>
		/// <param name="e">Event arguments</param>
		private static void ReviseOverlaysAsync(object sender, EventArgs e)
		{
			// Stopped before revising so the tick fires once per scheduled request, not
			// repeatedly.
			mobjTimer.Stop();
			ReviseOverlays();
		}

		/// <summary>
		/// Unregisters an overlay control.
		/// </summary>
		/// <param name="objOverlay">The overlay control to unregister with the overlay manager.</param>
		public static void UnregisterOverlay(IOverlayControl objOverlay)
		{
			if (mobjOverlays.Contains(objOverlay))
			{
				// No revision follows, unlike UnregisterWindow, because a removed overlay has
				// nothing to redraw.
				mobjOverlays.Remove(objOverlay);
			}
		}

		/// <summary>
		/// Unregisters a window control.
		/// </summary>
		/// <param name="objWindow">The window control to unregister with the overlay manager.</param>
		public static void UnregisterWindow(IWindowControl objWindow)
		{
			if (mobjWindows.Contains(objWindow))
			{
				mobjWindows.Remove(objWindow);
				// The removed window may have been clipping overlays, so they are revised at once
				// to show the area it uncovered.
				ReviseOverlays();
			}
		}

		#region Enumerations

		/// <summary>
		/// Docking of an overlay element in relation to an ovelaid window
		/// </summary>
		private enum OverlayDocking
		{
			/// <summary>
			/// There is no docking between the overlay and the element, thus there shouldn't be a clip.
			/// </summary>
			None,
			/// <summary>
			/// The window is covering the overlay from the top side.
			/// </summary>
			Top,
			/// <summary>
			/// The window is covering the overlay from the right side.
			/// </summary>
			Right,
			/// <summary>
			/// The window is covering the overlay from the left side.
			/// </summary>
			Left,
			/// <summary>
			/// The window is covering the overlay from the bottom side.
			/// </summary>
			Bottom
		}

		#endregion
	}
}
