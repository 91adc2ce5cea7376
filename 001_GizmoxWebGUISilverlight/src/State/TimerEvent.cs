namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Descibes a timer event.
    /// </summary>
    public class TimerEvent : Event
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimerEvent"/> class.
        /// </summary>
        /// <param name="strSource">The source.</param>
        public TimerEvent(string strSource)
            : base(strSource, "Timer", null, false, false)
        {
        }
    }
}
