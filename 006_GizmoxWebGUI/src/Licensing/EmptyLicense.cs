/*
 * License with an empty key whose Status is always Absent. It takes its definitions either
 * directly or from a type's definitions attribute found through LicensingHelper.
 */
using System;

namespace Gizmox.WebGUI.Licensing
{	
	/// <summary>
	/// Summary description for EmptyLicense.
	/// </summary>
	internal class EmptyLicense : GenericLicense
	{
		#region Constructors
		internal EmptyLicense(LicenseDefinitionsAttribute objLicenseDefinitions) : base(string.Empty, objLicenseDefinitions)
		{}				

		internal EmptyLicense(Type objType) : base(string.Empty, LicensingHelper.GetLicenseAttribute(objType))
		{}				
		#endregion

		#region Overriden Public Properties                                
		public override LicenseStatus Status
		{
			get
			{
				return LicenseStatus.Absent;
			}
		}
		#endregion
	}
}
