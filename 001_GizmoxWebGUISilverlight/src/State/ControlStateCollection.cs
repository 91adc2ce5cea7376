namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Represents a collection of controls
    /// </summary>
    public class ControlStateCollection : ObjectStateCollection<ControlState>
    {
        #region Ctor
        /// <summary>
        /// A new instance of the class.
        /// </summary>
        /// <param name="objOwner">The collection owner</param>
        public ControlStateCollection(object objOwner)
            : base(objOwner)
        {

        }
        #endregion
    }
}
