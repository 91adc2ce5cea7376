namespace Gizmox.WebGUI.Server.Interfaces
{
    /// <summary>
    /// Defines the requirements for a request object to work with licensing
    /// </summary>
    public interface IRequestLicensing 
    {
        /// <summary>
        /// Gets whether or not the current request is a licensed request if 
        /// it has a valid session an ApplicationServer object is in the context
        /// if its a dynamic resources it is having an unique ID
        /// </summary>
        bool IsLicensedRequest { get; }
    }
}
