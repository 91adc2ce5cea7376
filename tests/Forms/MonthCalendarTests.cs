/*
 * Checks that a MonthCalendarEventHandler, called directly, receives the MonthCalendarEventArgs
 * built around a calendar, and that those args give back that same calendar instance.
 */
using Gizmox.WebGUI.Forms;
using Xunit;

namespace Gizmox.Tests.Forms
{
    public class MonthCalendarTests
    {
        [Fact]
        public void HandlerReceivesTheEventArgsWithTheCalendar()
        {
            MonthCalendar objCalendar = new MonthCalendar();
            MonthCalendarEventArgs objReceived = null;
            MonthCalendarEventHandler objHandler = (objSource, objArgs) => objReceived = objArgs;

            objHandler(objCalendar, new MonthCalendarEventArgs(objCalendar));

            Assert.Same(objCalendar, objReceived.MonthCalendar);
        }
    }
}
