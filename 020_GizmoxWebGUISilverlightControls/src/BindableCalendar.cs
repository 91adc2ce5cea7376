using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Silverlight calendar that responds to incoming changes in the client side state instead of dependency
    /// </summary>
    [TemplateTheme("CalendarStyle")]
	public partial class BindableCalendar : Calendar
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableCalendar"/> class.
        /// </summary>
        /// <remarks>Calendar attributes are binded bi-directionally with the calendar delegate created on the server side, to which they are unique- not as appear in the control state created in the client side</remarks>
        public BindableCalendar()
		{
			ThemeManager.ApplyTheme(this);

			//Binding the calendar component to the server side delegate.
			BindingManager.SetDelegate(this, typeof(BindableCalendarDelegate));
			
			//Setting the attributes of the binded delegate.
			SetBinding(SelectedDateProperty, new Binding("Delegate.SelectedDate"));
			// The displayed month follows the selected date from the state.
			SetBinding(DisplayDateProperty, new Binding("Delegate.SelectedDate"));
			SetBinding(IsEnabledProperty, new Binding("Delegate.IsEnabled"));
			SetBinding(FirstDayOfWeekProperty, new Binding("Delegate.FirstDayOfWeek"));

			// Selection reports a date to the server; navigation only reports the selected date itself.
			this.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(OnDateSelected);
            this.DisplayDateChanged += new EventHandler<CalendarDateChangedEventArgs>(OnDisplayDateChanged);
		}

		/// <summary>
		/// OnApplyTemplate method
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

            //Apply theme.
			BindingManager.ApplyFont(this);
		}

        #region Active methods

        /// <summary>
        /// Handles the DateSelected event of the calendarControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnDateSelected(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				// Only the first newly selected date is reported.
				DateTime SelectedDate = (DateTime)e.AddedItems[0];
				RaiseDateSelected(SelectedDate);
			}
		}

        /// <summary>
        /// Called when [display date changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.CalendarDateChangedEventArgs"/> instance containing the event data.</param>
        private void OnDisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
        {
            // Paging the displayed month is not a date change; only the selected date itself is reported.
            if (e.AddedDate.HasValue && this.SelectedDate.HasValue && e.AddedDate.Value.Date == this.SelectedDate.Value.Date)
            {
                DateTime SelectedDate = (DateTime)e.AddedDate;
                RaiseDateSelected(SelectedDate);
            }
        }

        /// <summary>
        /// Raises the date selected.
        /// </summary>
        /// <param name="objNewDate">The new date.</param>
        private void RaiseDateSelected(DateTime objNewDate)
        {
            // The first date notification after construction is swallowed, and so is no other.
            if (mblnIgnoreSelection)
            {
                mblnIgnoreSelection = false;
                return;
            }

            // Nothing is reported while the calendar is unbound or while binding is suspended.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
			{
				string strDay;
				string strMonth;
				string strYear;

				// Sends day, month and year as separate strings with no time part. For example, 5
				// March 2010 gives "5", "3" and "2010".
				strDay = objNewDate.Day.ToString();
				strMonth = objNewDate.Month.ToString();
				strYear = objNewDate.Year.ToString();

				Event objEvent = BindingManager.CreateEvent(this, "ValueChange", true);

				objEvent.SetProperty("Day", strDay);
				objEvent.SetProperty("Month", strMonth);
				objEvent.SetProperty("Year", strYear);
				
                // Date changes are always sent at once, without any critical check.
                BindingManager.RaiseEvents();
			}
		}
        
        /// <summary>
		/// The private mblnIgnoreSelection flag
		/// </summary>
		private bool mblnIgnoreSelection = true;

        #endregion

        #region Nested Types

        /// <summary>
		/// BindableCalendarDelegate Class.
		/// </summary>
		public class BindableCalendarDelegate : BindingDelegate
		{
			
            /// <summary>
            /// Gets the State Selected Date.
            /// </summary>
            /// <value>The State Selected Date.</value>
            public DateTime SelectedDate
			{
				get
				{
					string strValue = this.State.GetAttribute("DT");
					// "DT" holds ticks. A missing or non-numeric value makes long.Parse throw.
					DateTime dtTemp = new DateTime(long.Parse(strValue));
					return dtTemp;
				}
			}

            /// <summary>
            /// Gets the enabled state of calendar (enabled existance).
            /// </summary>
            /// <value>The Enabled state</value>
            public bool IsEnabled
            {
                get
                {
                    // Enabled unless "En" says otherwise.
                    return GetValue("En", true);
                }
            }

            /// <summary>
            /// Gets the first day of week.
            /// </summary>
            /// <value>The first day of week</value>
            public DayOfWeek FirstDayOfWeek
            {
                get
                {
                    // Reads "1" to "7" as Sunday to Saturday; a missing or unknown value falls
                    // back to Sunday.
                    string strValue = State.GetAttribute("DisplatFirstWeekDay", "1");
                    switch (strValue)
                    {
                        case "1":
                            return DayOfWeek.Sunday;
                        case "2":
                            return DayOfWeek.Monday;
                        case "3":
                            return DayOfWeek.Tuesday;
                        case "4":
                            return DayOfWeek.Wednesday;
                        case "5":
                            return DayOfWeek.Thursday;
                        case "6":
                            return DayOfWeek.Friday;
                        case "7":
                            return DayOfWeek.Saturday;
                        default:
                            return DayOfWeek.Sunday;
                    }
                }
            }
			/// <summary>
            /// Raise property change notification after an attribute has changed.
            /// </summary>
            /// <param name="strAttribute">The Attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				if (strAttribute == "DT")
				{
					OnPropertyChanged("SelectedDate");
                }
                else if (strAttribute == "DisplatFirstWeekDay")
                {
                    OnPropertyChanged("FirstDayOfWeek");
                }
                else if (strAttribute == "En")
                {
                    OnPropertyChanged("IsEnabled");
                }
			}
		}

        #endregion
    }
}
