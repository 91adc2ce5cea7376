using System;

namespace Gizmox.WebGUI.Forms
{
	#region Delegates

	/// <summary>
	/// The MonthCalendar event handler
	/// </summary>
	public delegate void MonthCalendarEventHandler(object objSource, MonthCalendarEventArgs objArgs);

  #endregion
}
