// STAND-IN: the online licence activation server. There is no activation server here, so this
// stand-in refuses every request and never hands out a license key.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// Stand-in for the online activation server: always refuses.
    /// </summary>
    internal static class ActivationServer
    {
        /// <summary>
        /// Requests the license key of a license code; always refused here.
        /// </summary>
        /// <exception cref="LicenseException">Always.</exception>
        internal static string RequestLicenseKey(Type objType, Guid objLicenseCode, Dictionary<string, string> objActivationParams)
        {
            throw new LicenseException(objType, null, "The activation server refused the request: online activation is not available. Use offline activation.");
        }
    }
}
