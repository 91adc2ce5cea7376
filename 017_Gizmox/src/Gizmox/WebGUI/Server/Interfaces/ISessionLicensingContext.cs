namespace Gizmox.WebGUI.Server.Interfaces
{
    /// <summary>
    /// Defines the requirements for a session context to work with licensing
    /// </summary>
    public interface ISessionLicensingContext
    {
        /// <summary>
        /// Registers a user as an active session
        /// </summary>
        /// <param name="strSessionID">The key of the session</param>
        void RegisterSession(string strSessionID);
        /// <summary>
        /// Re-registers an active session as an active session
        /// </summary>
        /// <param name="strSessionID">The key of the session</param>
        void ReregisterSession(string strSessionID);
        /// <summary>
        /// Removes the registration from an active session
        /// </summary>
        /// <param name="strSessionID">The key of the session</param>
        void UnregisterSession(string strSessionID);
    }
}
