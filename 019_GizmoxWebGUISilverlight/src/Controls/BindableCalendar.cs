using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Calendar whose date, enabled state and first weekday come from server state through its
	/// binding delegate, and which reports date changes back to the server as a ValueChange event.
	/// </summary>
	public class BindableCalendar : Calendar
	{
		/// <summary>
		/// Starts true so the first date notification, raised while the initial bindings are
		/// applied, is swallowed and not sent back to the server.
		/// </summary>
		private bool mblnIgnoreSelection = true;

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableCalendar"/> class.
		/// </summary>
		public BindableCalendar()
		{
			// Apply the theme
			ThemeManager.ApplyTheme(this);

			// Set the delegate type to the bindable calendar delegate
			BindingManager.SetDelegate(this, typeof(BindableCalendarDelegate));

			// Bind the value property to the internal value
			this.SetBinding(SelectedDateProperty, new Binding("Delegate.SelectedDate"));
			// Display date follows the selected date so the visible month jumps to whatever the
			// server picks.
			this.SetBinding(DisplayDateProperty, new Binding("Delegate.SelectedDate"));
			this.SetBinding(IsEnabledProperty, new Binding("Delegate.IsEnabled"));
			this.SetBinding(Calendar.FirstDayOfWeekProperty, new Binding("Delegate.FirstDayOfWeek"));

			//Register to the update events
			this.DateSelected += OnDateSelected;
			// Paging the months is not a date change; only a display date equal to the selected
			// date is reported.
			this.DisplayDateChanged += OnDisplayDateChanged;
		}
		#endregion
		#region Methods

		private void OnDisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
		{
			if (e.AddedDate.HasValue && this.SelectedDate.HasValue && e.AddedDate.Value.Date == this.SelectedDate.Value.Date)
			{
				RaiseDateSelected(sender, e);
			}
		}

		private void OnDateSelected(object sender, CalendarDateChangedEventArgs e)
		{
			RaiseDateSelected(sender, e);
		}

		private void RaiseDateSelected(object sender, CalendarDateChangedEventArgs e)
		{
			// Only one notification is ever skipped; after that every date change is reported.
			if (mblnIgnoreSelection)
			{
				mblnIgnoreSelection = false;
				return;
			}

			// If the component was binded to the server
			if ((BindingManager.IsBinded(this)) && !BindingManager.IsSuspended)
			{
				// Create day/month/year attributes for the browser javascript UI
				string strDay = ((DateTime)e.AddedDate).Day.ToString();
				string strMonth = ((DateTime)e.AddedDate).Month.ToString();
				string strYear = e.AddedDate.Value.Year.ToString();

				// Create the event
				Event oEvent = BindingManager.CreateEvent(this, "ValueChange", true);

				// Add the args to the event
				oEvent.SetProperty("Day", strDay);
				oEvent.SetProperty("Month", strMonth);
				oEvent.SetProperty("Year", strYear);

				// Raise any critical events
				BindingManager.RaiseEvents();
			}
		}
		#endregion


		/// <summary>
		/// Exposes the calendar's server state attributes as bindable properties and raises change
		/// notifications when those attributes update.
		/// </summary>
		public class BindableCalendarDelegate : BindingDelegate
		{
			#region Properties

			public DateTime SelectedDate
			{
				get {
				  // DT holds the date as ticks; a missing or non-numeric value makes long.Parse
				  // throw.
				  string strTick = this.State.GetAttribute("DT");
					DateTime objDate = new DateTime(long.Parse(strTick));
				  return objDate; 
				}
			}

			public bool IsEnabled
			{
				get { return GetValue("En",true); }
			}

			public DayOfWeek FirstDayOfWeek
			{
				get { 
				  // The attribute name is spelled exactly as the server sends it; values run 1 for
				  // Sunday to 7 for Saturday, e.g. "2" gives Monday.
				  string strValue = this.State.GetAttribute("DisplatFirstWeekDay","1");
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
            // Anything outside 1 to 7 falls back to Sunday, the same as the default "1".
            default:
							return DayOfWeek.Sunday;
					}
				 }
			}

			#endregion


			#region OnStateChange

			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				// Each attribute name maps to the property bound in the constructor; renaming
				// either side breaks the update.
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
			#endregion
		}
	}
}
