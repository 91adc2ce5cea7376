using System;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// Licensing UI helper methods.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Gets the name of the license agreement of a licensed type (the registry key name under
        /// which its agreement files are listed).
        /// </summary>
        /// <exception cref="System.ComponentModel.LicenseException">The type has no license definitions.</exception>
        internal static string GetLicenseAgreementName(Type objType)
        {
            return LicensingHelper.GetLicenseAttribute(objType).LicenseAgreementName;
        }
    }
}
