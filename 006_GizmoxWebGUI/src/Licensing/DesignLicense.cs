/*
 * License type that both design-time providers create for a license key they find.
 */
namespace Gizmox.WebGUI.Licensing
{
	internal class DesignLicense : LocalLicense
	{		
		internal DesignLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions): base(strLicenseKey, objLicenseDefinitions)
		{}		
	}
}
