/*
 * Turns raw mouse events on a single element into drag events. Left button down captures the mouse
 * and records a starting point, each move reports the offset since the previous point, and button
 * up releases capture and reports a final offset. All positions are measured against the
 * application's root visual, which is read once in the constructor. The dragging flag keeps a
 * second press from restarting a drag that is already under way.
 */
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
namespace Gizmox.WebGUI.Silverlight
{
    public class DragManager
    {
        public event DragCompletedEventHandler DragCompleted;
        public event DragDeltaEventHandler DragDelta;
        public event DragStartedEventHandler DragStarted;
        public event DragCompletedEventHandler MoveCompleted;
        private FrameworkElement mobjDragSource;
        private bool mblnIsDragging;
        private bool mblnIsEnabled = true;
        private Point mobjStartingPoint;
        private FrameworkElement mobjRoorVisual;
        /// <summary>
        /// Application.Current.RootVisual must already be set when this runs, or the stored
        /// reference is null and GetPosition then measures against the whole plug-in content area.
        /// </summary>
        public DragManager(FrameworkElement objDragSource)
        {
            this.mobjDragSource = objDragSource;
              mobjDragSource.MouseLeftButtonDown += OnMouseLeftButtonDown;
            mobjDragSource.MouseMove += OnMouseMove;
            mobjDragSource.MouseLeftButtonUp += OnMouseLeftButtonUp;
            mobjRoorVisual = (FrameworkElement)Application.Current.RootVisual;
        }
        /// <summary>
        /// The final offset is measured from the last point recorded, which a move event resets.
        /// After any movement, it is only the distance since the last move, not the total drag.
        /// DragCompleted takes precedence. MoveCompleted fires only when DragCompleted has no
        /// handler but both DragDelta and MoveCompleted do.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mblnIsDragging)
            {
                e.Handled = true;
                mblnIsDragging = false;
                mobjDragSource.ReleaseMouseCapture();
                var blnSucceed = false;
                var objCurrentPoint = e.GetPosition(mobjRoorVisual);
                try
                {
                    if (this.DragCompleted != null)
                    {
                        DragCompleted(this, new DragCompletedEventArgs(objCurrentPoint.X - mobjStartingPoint.X, objCurrentPoint.Y - mobjStartingPoint.Y, false));
                    }
                    else if (this.DragDelta != null && this.MoveCompleted != null)
                    {
                        MoveCompleted(this, new DragCompletedEventArgs(objCurrentPoint.X - mobjStartingPoint.X, objCurrentPoint.Y - mobjStartingPoint.Y, false));
                    }
                    blnSucceed = true;
                }
                finally
                {
                    // Reached only when a completion handler threw; the exception still propagates
                    // after this block runs.
                    if (!blnSucceed)
                    {
                        this.CancelDrag();
                    }
                }
            }
        }
        /// <summary>
        /// Deltas are incremental: starting at x=10, moves to 15 and then 22 report 5 and then 7,
        /// because the reference point advances after every event.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mblnIsDragging)
            {
                e.Handled = true;
                var objCurrentPoint = e.GetPosition(mobjRoorVisual);
                if (this.DragDelta != null)
                {
                    DragDelta(this, new DragDeltaEventArgs(objCurrentPoint.X - mobjStartingPoint.X, objCurrentPoint.Y - mobjStartingPoint.Y));
                }
                mobjStartingPoint = objCurrentPoint;
            }
        }
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!mblnIsDragging)
            {
                e.Handled = true;
                mblnIsDragging = true;
                // Capturing the mouse keeps move and up events coming to this element even when
                // the pointer leaves it during the drag.
                mobjDragSource.CaptureMouse();
                mobjStartingPoint = e.GetPosition(mobjRoorVisual);
                if (this.DragStarted != null)
                {
                    DragStarted(this, new DragStartedEventArgs(mobjStartingPoint.X, mobjStartingPoint.Y));
                }
            }
        }
        public void CancelDrag()
        {
            if (this.mblnIsDragging)
            {
                this.mblnIsDragging = false;
                this.mobjDragSource.ReleaseMouseCapture();
            }
        }
        public bool IsDragging
        {
            get
            {
                return this.mblnIsDragging;
            }
            // Writing the flag directly neither captures nor releases the mouse, unlike the button
            // handlers and CancelDrag.
            set
            {
                this.mblnIsDragging = value;
            }
        }
        public bool IsEnabled
        {
            get
            {
                return mblnIsEnabled;
            }
            set
            {
                this.mblnIsEnabled = value;
            }
        }
    }

}
