namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    /// <summary>
    /// Base class for warning typed nodes
    /// </summary>
    public abstract class ElementWarningRecord : ElementRecord
    {
        /// <summary>
        /// A C'tor simpliyifed to just a string format message
        /// </summary>
        /// <param name="strMessage">The string format message that describe the record</param>
        /// <param name="arrMesageParams">The record's message params</param>
        public ElementWarningRecord(ElementNode objElementNode, string strMessage, params object[] arrMesageParams)
            : base(objElementNode, strMessage, arrMesageParams)
        {
        }

        /// <summary>
        /// A C'tor based on a string format message
        /// </summary>
        /// <param name="strMessage">The string message that describe the record</param>
        public ElementWarningRecord(ElementNode objElementNode, string strMessage)
            : base(objElementNode, strMessage)
        {
        }
    }
}
