using System;
using Gizmox.WebGUI.Common;

namespace Gizmox.WebGUI.Forms
{
	/// <summary>
	/// MonthCalendar Event args.
	/// </summary>
	[Serializable]
	public class MonthCalendarEventArgs : EventArgs
	{
		#region Public Read-Only Fields

		/// <summary>
		/// The MonthCalendar which triggered the event
		/// </summary>
		public readonly MonthCalendar MonthCalendar;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="objMonthCalendar">The MonthCalendar which triggered the event</param>
		public MonthCalendarEventArgs(MonthCalendar objMonthCalendar)
		{
			// The field is readonly, so it is set only here. A null calendar is stored as given,
			// so handlers should not assume a value.
			this.MonthCalendar = objMonthCalendar;
		}
		#endregion
    }
}
