/*
 * Represents a license with no key. Both constructors pass an empty key to the base class, and
 * Status reports Absent unconditionally.
 */
using System;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Absent license implementation
    /// </summary>
    internal class AbsentLicense : GenericLicense
    {
        internal AbsentLicense(
                LicenseDefinitionsAttribute objLicenseDefinitions) 
            : base(string.Empty, objLicenseDefinitions)    
        {

        }

        internal AbsentLicense(
               Type objType)
            : base(string.Empty, LicensingHelper.GetLicenseAttribute(objType))
        {
        }

        public override LicenseStatus Status
        {
            get
            {
                // Returning directly skips the base status chain, which with an empty key would
                // also end at Absent.
                return LicenseStatus.Absent;
            }
        }
    }
}
