namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Describes a keep connected event.
    /// </summary>
    public class KeepConnectedEvent : Event
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KeepConnectedEvent"/> class.
        /// </summary>
        /// <param name="strSource">The source.</param>
        public KeepConnectedEvent(string strSource)
            : base(strSource, "KeepConnected", null, false, false)
        {
        }
    }
}
