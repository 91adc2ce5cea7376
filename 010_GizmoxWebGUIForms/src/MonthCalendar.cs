namespace Gizmox.WebGUI.Forms
{
	/// <summary>
	/// A month calendar; its events hand it on in a MonthCalendarEventArgs.
	/// </summary>
	public class MonthCalendar : Control
	{
	}
}
