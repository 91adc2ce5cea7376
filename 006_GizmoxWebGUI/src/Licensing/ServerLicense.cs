/*
 * License type that ServerLicenseProvider creates for a license key it finds.
 */
namespace Gizmox.WebGUI.Licensing
{
	internal class ServerLicense : GenericLicense
	{		
		internal ServerLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions): base(strLicenseKey, objLicenseDefinitions)
		{}						
	}
}
