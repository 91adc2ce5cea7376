/*
 * Provider that uses the shared local licenses folder. At design time it returns an EmptyLicense,
 * whose status is Absent. Otherwise it passes the request to the base lookup and wraps found keys
 * in ServerLicense.
 */
using System;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ServerLicenseProvider : LocalLicenseProvider
	{				
		internal override System.ComponentModel.License GetLicenseInternal(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions)
		{			
			if(context.UsageMode == LicenseUsageMode.Designtime)
			{
				return new EmptyLicense(type);
			}
			//Use base class license
			return base.GetLicenseInternal(context, type, instance, allowExceptions);
		}

		protected override System.ComponentModel.License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
		{
			return new ServerLicense(strLicenseKey, objLicenseDefinitions);
		}				
	}
}
