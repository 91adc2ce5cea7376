using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Forms.Offline;

namespace Gizmox.WebGUI.Forms.Offline
{
    /// <summary>
    /// Represents the offline ScheduleBoxEvent.
    /// </summary>
    public class OfflineScheduleBoxEvent : OfflineComponent
    {
        /// <summary>
        /// Converts OfflineVariable to OfflineScheduleBoxEvent.
        /// </summary>
        /// <param name="objOfflineVariable">The offline variable.</param>
        /// <returns></returns>
        public static implicit operator OfflineScheduleBoxEvent(OfflineVariable objOfflineVariable)
        {
            // Passes null as the component so the event is addressed only by the variable's name
            // within the same context.
            return new OfflineScheduleBoxEvent(objOfflineVariable.Context, null, objOfflineVariable.Name);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfflineScheduleBoxEvent" /> class.
        /// </summary>
        /// <param name="objContext">The context.</param>
        /// <param name="objComponent">The component interface.</param>
        /// <param name="strVariableName">Name of the variable.</param>
        internal OfflineScheduleBoxEvent(OfflineContext objContext, IOfflineComponent objComponent, string strVariableName) : base(objContext, objComponent, strVariableName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfflineScheduleBoxEvent" /> class.
        /// </summary>
        public OfflineScheduleBoxEvent()
        {
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public OfflineValue StartDate
        {
            // Returns an expression rather than a date, so it cannot be compared or formatted in
            // C# code.
            get { return new OfflineExpression(GetMethodInvocation("getStartDate")); }
            // The value is passed through as given; no check that it falls before EndDate is made
            // here.
            set { AddMethodInvocation("setStartDate", value); }
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public OfflineValue EndDate
        {
            get { return new OfflineExpression(GetMethodInvocation("getEndDate")); }
            // Setting StartDate and EndDate emits two separate calls in the order they are
            // assigned.
            set { AddMethodInvocation("setEndDate", value); }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        public OfflineValue Subject
        {
            // Reads the subject when the client script runs, not when this property is read.
            get { return new OfflineExpression(GetMethodInvocation("getSubject")); }
            set { AddMethodInvocation("setSubject", value); }
        }
    }
}
