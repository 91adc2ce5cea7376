namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    /// <summary>
    /// Base class for message typed nodes
    /// </summary>
    public abstract class ElementMessageRecord : ElementRecord
    {
        /// <summary>
        /// A C'tor simpliyifed to just a string format message
        /// </summary>
        /// <param name="strMessage">The string format message that describe the record</param>
        /// <param name="arrMesageParams">The record's message params</param>
        public ElementMessageRecord(ElementNode objElementNode, string strMessage, params object[] arrMesageParams)
            : base(objElementNode, strMessage, arrMesageParams)
        {
        }

        /// <summary>
        /// A C'tor based on a string format message
        /// </summary>
        /// <param name="strMessage">The string message that describe the record</param>
        public ElementMessageRecord(ElementNode objElementNode, string strMessage)
            : base(objElementNode, strMessage)
        {
        }

        /// <summary>
        /// Gets a value indicating whether to IsFixable
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is fixable; otherwise, <c>false</c>.
        /// </value>
        public override bool IsFixable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the fix message
        /// </summary>
        public override string FixMessage
        {
            get 
            { 
                // With nothing to fix, the fix text is just the record's own message, so anything
                // that shows fix messages still displays the notice instead of an empty entry.
                return this.Message; 
            }
        }
    }
}
