/*
 * License type that holds a key and its definitions, with no behavior beyond GenericLicense.
 */
namespace Gizmox.WebGUI.Licensing
{		
	/// <summary>
	/// Summary description for LocalLicense.
	/// </summary>
	internal class LocalLicense : GenericLicense
	{
		#region Constructors
		internal LocalLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions): base(strLicenseKey, objLicenseDefinitions)
		{}		
		#endregion
    }
}
