/*
 * A modal busy overlay that blocks input while work is in progress. Show makes it visible, marks
 * it active and captures the mouse, then, if the template supplied an hour-glass canvas, starts a
 * 100 ms timer whose single tick reveals the hour glass and starts its animation. Mouse handlers
 * keep the hour glass beside the pointer. Hide releases the mouse capture, stops the timer and
 * hides the hour glass, and Hide(true) leaves the overlay itself visible.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Windows.Threading;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Implements a control busy box.
	/// </summary>
	public class BindableBusyBox : Control, IBusyBox
	{
		private DispatcherTimer mobjTimer;
		private Canvas mobjHourGlass;
		/// <summary>
		/// Guards ShowHourGlass and HideHourGlass so each runs its work only once per state change.
		/// </summary>
		private Boolean mblnHorGlassVisible = false;
		private Boolean mblnCaptured = false;
		/// <summary>
		/// Lets OnMouseMove track the pointer only while the hour glass is shown.
		/// </summary>
		private Boolean mblnHourGlassVisible = false;
		private Boolean mblnBusyBoxActive = false;
        private Storyboard mobjStoryboard;

		public BindableBusyBox()
		{
			ThemeManager.ApplyTheme(this);

			mobjTimer = new DispatcherTimer();
			mobjTimer.Tick += new EventHandler(OnTimerTick);

			this.MouseMove += new MouseEventHandler(OnMouseMove);
			this.MouseEnter += new MouseEventHandler(OnMouseEnter);
		}

		void OnMouseEnter(object sender, MouseEventArgs e)
		{
			if(mobjHourGlass != null)
			{
				Point objPosition = e.GetPosition(this);

				// Positions the hour glass even while it is hidden, so it appears at the pointer
				// when it is later shown; a pointer at (50, 40) places it at left 60, top 30.
				Canvas.SetLeft(mobjHourGlass, objPosition.X + 10);
				Canvas.SetTop(mobjHourGlass, objPosition.Y - 10);
			}
		}

		void OnMouseMove(object sender, MouseEventArgs e)
		{
			if(mblnHourGlassVisible && (mobjHourGlass != null))
			{
				Point objPosition = e.GetPosition(this);

				Canvas.SetLeft(mobjHourGlass, objPosition.X + 10);
				Canvas.SetTop(mobjHourGlass, objPosition.Y - 10);
			}
		}


		#region IBusyBox Members

        void IBusyBox.Hide(bool blnHourGlassOnly)
		{
			// Capture is released only if CaptureMouse succeeded in Show.
			if(mblnCaptured)
			{
				this.ReleaseMouseCapture();
				mblnCaptured = false;
			}

			if(blnHourGlassOnly == false)
			{
				this.Visibility = Visibility.Collapsed;
				this.IsActive = false;
			}

			// Stopping the timer first means a pending tick cannot reveal the hour glass after
			// Hide.
			UnschedualProcess();
			HideHourGlass();
		}

        void IBusyBox.Hide()
		{
            (this as IBusyBox).Hide(false);
		}

        void IBusyBox.Show()
		{
            this.Visibility = Visibility.Visible;
			this.IsActive = true;

			// CaptureMouse returns false when capture is refused, and Hide relies on this flag.
			mblnCaptured = this.CaptureMouse();

			if(mobjHourGlass != null )
			{
				SchedualProcess(100);
			}
		}

		#endregion

		
        #region Public Methods and Properties

        public bool IsActive
        {
            get
            {
                return mblnBusyBoxActive;
            }
            set
            {
                mblnBusyBoxActive = value;
            }
        }

		#endregion Public Methods and Properties


		#region Protected Methods

		/// <summary>
		/// Schedule user interface process
		/// </summary>
		/// <param name="intInterval">The interval in milliseconds.</param>
		private void SchedualProcess(int intInterval)
		{
			// Zero or negative intervals leave the timer stopped.
			if (intInterval > 0)
			{
				mobjTimer.Interval = TimeSpan.FromMilliseconds(intInterval);			
				mobjTimer.Start();
			}
		}

		private void UnschedualProcess()
		{
			mobjTimer.Stop();
		}

		#endregion

		#region Event handling

		private void OnTimerTick(object sender, EventArgs e)
		{
			// Stopping here makes the timer fire once per Show.
			mobjTimer.Stop();
			ShowHourGlass();
		}

		#endregion

		#region Private Methods


		private void ShowHourGlass()
		{	
			// If the box was hidden before the tick fired, nothing is shown.
			if(this.Visibility == Visibility.Visible && !mblnHorGlassVisible)
			{
				mobjHourGlass.Visibility = Visibility.Visible;
				mblnHourGlassVisible = true;

				if( mobjStoryboard != null )
				{
					mobjStoryboard.Begin();
				}

				mblnHorGlassVisible = true;
			}
		}

		private void HideHourGlass()
		{
			if( mobjHourGlass != null )
			{
				if (mblnHorGlassVisible)
				{
					mobjHourGlass.Visibility = Visibility.Collapsed;
					mblnHourGlassVisible = false;

					if( mobjStoryboard != null )
					{
						mobjStoryboard.Stop();
					}

					mblnHorGlassVisible = false;
				}
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

            // A missing or non-Canvas part leaves the field null, so Show never schedules the hour
            // glass.
            this.mobjHourGlass = GetTemplateChild("ELEMENT_HourGlass") as Canvas;

			if( mobjHourGlass != null )
			{
				mobjStoryboard = mobjHourGlass.Resources["BusyState"] as Storyboard;
            }
		}

		#endregion
	}
}
