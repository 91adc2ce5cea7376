/*
 * Provider whose licensing directory is the web application's Licenses folder, resolved through
 * the current HTTP context, and which wraps found license keys in RuntimeLicense.
 */
using System;
using System.ComponentModel;
using System.Web;

namespace Gizmox.WebGUI.Licensing
{
	/// <summary>
	/// Runtime Provider
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RuntimeLicenseProvider : LicenseProviderBase
	{
		//Directory when licenses are saved/loaded
		protected override string LicensingDirectory
		{
			get
			{
				// Maps the application-relative path, so it needs an active request;
				// HttpContext.Current is null outside one.
				return HttpContext.Current.Server.MapPath(@"~\Licenses");
			}
		}
		
		internal override System.ComponentModel.License GetLicenseInternal(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions)
		{			
			if(context.UsageMode == LicenseUsageMode.Runtime)
			{
				return new EmptyLicense(type);
			}
			//Use base class license
			return base.GetLicenseInternal(context, type, instance, allowExceptions);
		}

		protected override System.ComponentModel.License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
		{
			return new RuntimeLicense(strLicenseKey, objLicenseDefinitions);
		}
	}
}
