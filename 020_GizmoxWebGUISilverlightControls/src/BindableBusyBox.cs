/*
 * Shows an overlay that blocks input while the application is busy. After a delay it also shows an
 * hourglass that follows the mouse pointer. IBusyBox.Show makes the box visible, captures the
 * mouse and, if the template supplied an hourglass canvas, starts a 500 ms one-shot timer. When
 * the timer ticks, ShowHourGlass reveals the canvas and begins its storyboard. IBusyBox.Hide
 * releases the capture, stops the timer and hides the hourglass. It collapses the whole box too,
 * unless only the hourglass is to be hidden. OnApplyTemplate must run before Show for the
 * hourglass to appear at all.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a busy box control.
    /// </summary>
    [TemplatePart(Name = HOURGLASS_ELEMENT_NAME, Type = typeof(Canvas))] 
    [TemplatePart(Name = BUSYSTATE_ELEMENT_NAME, Type = typeof(Storyboard))] 
    public class BindableBusyBox
        : Control, IBusyBox
    {
        private const string HOURGLASS_ELEMENT_NAME = "ELEMENT_HourGlass";
        private const string BUSYSTATE_ELEMENT_NAME = "ELEMENT_BusyState";

        /// <summary>
        /// One-shot delay timer. Show starts it, and Hide or the first tick stops it.
        /// </summary>
        private DispatcherTimer mobjTimer = null;
        private Canvas mobjHourGlass = null;
        /// <summary>
        /// Guards ShowHourGlass and HideHourGlass so that the canvas and storyboard are toggled
        /// only when their state actually changes.
        /// </summary>
        private bool mblnHorGlassVisible = false;
        /// <summary>
        /// True only when CaptureMouse succeeded, so Hide releases a capture that this control
        /// really holds.
        /// </summary>
        private bool mblnCaptured = false;
        /// <summary>
        /// Set and cleared together with mblnHorGlassVisible. OnMouseMove reads it so the hourglass
        /// tracks the pointer only while it is shown.
        /// </summary>
        private bool mblnHourGlassVisible = false;
        private bool mblnBusyBoxActive = false;
        private Storyboard mobjStoryboard = null;

        public BindableBusyBox()
        {
            DefaultStyleKey = typeof(BindableBusyBox);
            ThemeManager.ApplyTheme(this);
            this.mobjTimer = new DispatcherTimer();
            this.mobjTimer.Tick += new EventHandler(OnTimerTick);
            // Both handlers need the mouse events that the capture in Show routes to this control.
            this.MouseMove += new System.Windows.Input.MouseEventHandler(OnMouseMove);
            this.MouseEnter += new System.Windows.Input.MouseEventHandler(OnMouseEnter);
        }

        /// <summary>
        /// Positions the canvas even while it is hidden, so that it appears next to the pointer
        /// when the timer fires. For example, a pointer at (100, 50) places the canvas at left 110,
        /// top 40.
        /// </summary>
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.mobjHourGlass != null)
            {
                Point oPoint = e.GetPosition(this);
                Canvas.SetLeft(this.mobjHourGlass, oPoint.X + 10);
                Canvas.SetTop(this.mobjHourGlass, oPoint.Y - 10);
            }
        }
        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.mblnHourGlassVisible && this.mobjHourGlass != null)
            {
                Point oPoint = e.GetPosition(this);
                Canvas.SetLeft(this.mobjHourGlass, oPoint.X + 10);
                Canvas.SetTop(this.mobjHourGlass, oPoint.Y - 10);
            }
        }

        /// <summary>
        /// Hides the BusyBox.
        /// </summary>
        void IBusyBox.Hide(bool blnHourGlassOnly)
        {
            // Capture may have failed in Show, so only a successful capture is released.
            if (this.mblnCaptured)
            {
                this.ReleaseMouseCapture();
                this.mblnCaptured = false;
            }

            // With blnHourGlassOnly the overlay stays visible and active and keeps blocking input;
            // only the hourglass goes away.
            if (!blnHourGlassOnly)
            {
                this.Visibility = Visibility.Collapsed;
                this.IsActive = false;
            }

            // The timer is stopped before the hourglass is hidden. Otherwise a pending tick could
            // show the hourglass again after Hide returned.
            this.UnschedualProcess();
            this.HideHourGlass();

        }
        void IBusyBox.Hide()
        {
            ((IBusyBox)this).Hide(false);
        }

        /// <summary>
        /// Shows the BusyBox.
        /// </summary>
        void IBusyBox.Show()
        {
            this.Visibility = Visibility.Visible;
            this.IsActive = true;
            // CaptureMouse returns false when the capture is refused; the result is kept for Hide.
            this.mblnCaptured = this.CaptureMouse();

            if (this.mobjHourGlass != null)
            {
                // Without an hourglass canvas from the template, no timer is started and the box
                // shows no indicator.
                this.SchedualProcess(500);
            }

        }
        /// <summary>
        /// Gets or sets the BusyBoxActive state
        /// </summary>
        public bool IsActive
        {
            get { return this.mblnBusyBoxActive; }
            set { this.mblnBusyBoxActive = value; }
        }
        /// <summary>
        /// Schedule process.
        /// </summary>
        /// <param name="intInterval"></param>
        private void SchedualProcess(int intInterval)
        {
            // An interval of zero or less leaves the timer stopped.
            if (intInterval > 0)
            {
                this.mobjTimer.Interval = TimeSpan.FromMilliseconds(intInterval);
                this.mobjTimer.Start();
            }
        }
        /// <summary>
        ///  Unschedules process.
        /// </summary>
        private void UnschedualProcess()
        {
            this.mobjTimer.Stop();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each Show produces a single tick.
            this.mobjTimer.Stop();
            this.ShowHourGlass();
        }
        /// <summary>
        /// Show HourGlass
        /// </summary>
        private void ShowHourGlass()
        {
            // The box may have been collapsed by Hide(false) meanwhile; in that case the hourglass
            // stays hidden.
            if (this.Visibility == Visibility.Visible && !this.mblnHorGlassVisible)
            {
                this.mobjHourGlass.Visibility = Visibility.Visible;
                this.mblnHourGlassVisible = true;
                if (this.mobjStoryboard != null)
                {
                    this.mobjStoryboard.Begin();
                }
                this.mblnHorGlassVisible = true;
            }
        }
        /// <summary>
        /// Hide HourGlass
        /// </summary>
        private void HideHourGlass()
        {
            if (this.mobjHourGlass != null && this.mblnHorGlassVisible)
            {
                this.mobjHourGlass.Visibility = Visibility.Collapsed;
                this.mblnHourGlassVisible = false;
                if (this.mobjStoryboard != null)
                {
                    this.mobjStoryboard.Stop();
                }
                this.mblnHorGlassVisible = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Looks up the template parts by the names declared in the TemplatePart attributes. A
            // template lacking the canvas leaves both fields null, and the storyboard is looked up
            // in the canvas's own resources.
            this.mobjHourGlass = GetTemplateChild(HOURGLASS_ELEMENT_NAME) as Canvas;
            if (this.mobjHourGlass != null)
            {
                this.mobjStoryboard = this.mobjHourGlass.Resources[BUSYSTATE_ELEMENT_NAME] as Storyboard;
            }
        }
    }
}
