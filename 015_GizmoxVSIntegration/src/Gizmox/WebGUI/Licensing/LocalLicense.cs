using Gizmox.WebGUI.Licensing;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Represents a local license.
    /// </summary>
	internal class LocalLicense : GenericLicense
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalLicense"/> class.
		/// </summary>
		/// <param name="strLicenseKey">The STR license key.</param>
		/// <param name="objLicenseDefinitions">The obj license definitions.</param>
		internal LocalLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
            : base(strLicenseKey, objLicenseDefinitions)
        {
        }
    }

    /// <summary>
    /// Represents a design license.
    /// </summary>
	internal class DesignLicense : LocalLicense
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="DesignLicense"/> class.
		/// </summary>
		/// <param name="strLicenseKey">The STR license key.</param>
		/// <param name="objLicenseDefinitions">The obj license definitions.</param>
		internal DesignLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
            : base(strLicenseKey, objLicenseDefinitions)
        {
        }
    }

    /// <summary>
    /// Represents a runtime license.
    /// </summary>
	internal class RuntimeLicense : GenericLicense
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="RuntimeLicense"/> class.
		/// </summary>
		/// <param name="strLicenseKey">The STR license key.</param>
		/// <param name="objLicenseDefinitions">The obj license definitions.</param>
		internal RuntimeLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
            : base(strLicenseKey, objLicenseDefinitions)
        {
        }
    }

    /// <summary>
    /// Represents a server license.
    /// </summary>
	internal class ServerLicense : GenericLicense
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ServerLicense"/> class.
		/// </summary>
		/// <param name="strLicenseKey">The STR license key.</param>
		/// <param name="objLicenseDefinitions">The obj license definitions.</param>
		internal ServerLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
            : base(strLicenseKey, objLicenseDefinitions)
        {
        }
    }
}
