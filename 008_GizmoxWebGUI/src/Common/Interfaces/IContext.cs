namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// The context of the current request as forms see it.
    /// </summary>
    public interface IContext
    {
        /// <summary>
        /// Gets the per-user session.
        /// </summary>
        ISession Session { get; }

        /// <summary>
        /// Gets or sets the application's main form; set to null to drop it.
        /// </summary>
        IForm MainForm { get; set; }

        /// <summary>
        /// Gets the server services.
        /// </summary>
        IServer Server { get; }
    }
}
