namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// A component registered with its context, known to the client by its id.
    /// </summary>
    public interface IRegisteredComponent
    {
        /// <summary>
        /// Gets the component's id.
        /// </summary>
        long Guid { get; }
    }
}
