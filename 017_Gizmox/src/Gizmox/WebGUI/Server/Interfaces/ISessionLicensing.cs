using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server.Interfaces
{
    /// <summary>
    /// Defines the requirements for a session object to work with licensing
    /// </summary>
    public interface ISessionLicensing 
    {
        /// <summary>
        /// Validates the current session license
        /// </summary>
        /// <param name="objContext">The Context of the current request</param>
        void ValidateLicense(IContext objContext);
    }
}
