/*
 * License type that RuntimeLicenseProvider creates for a license key it finds.
 */
namespace Gizmox.WebGUI.Licensing
{
	internal class RuntimeLicense : GenericLicense
	{		
		internal RuntimeLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions): base(strLicenseKey, objLicenseDefinitions)
		{}						
	}
}
