using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Offline;

namespace Gizmox.WebGUI.Forms.Offline
{
    /// <summary>
    /// Represents the offline ScheduleBox control.
    /// </summary>
    public class OfflineScheduleBox : OfflineComponent
    {
        /// <summary>
        /// Gets or sets the first date.
        /// </summary>
        /// <value>
        /// The first date.
        /// </value>
        public OfflineValue FirstDate
        {
            // The getter does not read a value here; it wraps the script call in an expression so
            // it can be used inside generated client code.
            get { return new OfflineExpression(GetMethodInvocation("getFirstDate")); }
            // Each assignment appends another setFirstDate call, so setting twice emits two calls
            // in that order.
            set { AddMethodInvocation("setFirstDate", value); }
        }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        /// <value>
        /// The view.
        /// </value>
        public OfflineValue View
        {
            get { return new OfflineExpression(GetMethodInvocation("getView")); }
            set { AddMethodInvocation("setView", value); }
        }

        /// <summary>
        /// Gets or sets the date time format handler.
        /// </summary>
        /// <value>
        /// The date time format handler.
        /// </value>
        public OfflineValue DateTimeFormatHandler
        {
            // Unlike the other members, this getter and setter work on a handler object rather
            // than a date or view value.
            get { return new OfflineExpression(GetMethodInvocation("getDateTimeFormatHandler")); }
            set { AddMethodInvocation("setDateTimeFormatHandler", value); }
        }
    }
}
