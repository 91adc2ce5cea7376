namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// The per-user state of a context.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Gets or sets whether the session has passed the application's log-on form.
        /// </summary>
        bool IsLoggedOn { get; set; }

        /// <summary>
        /// Gets or sets a session value.
        /// </summary>
        object this[string strName] { get; set; }
    }
}
