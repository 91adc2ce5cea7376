/*
 * Two providers that use the shared local licenses folder, and both wrap found keys in
 * DesignLicense. DesignLicenseProvider returns an EmptyLicense, whose status is Absent, whenever
 * the usage mode is runtime, so it looks up keys only at design time.
 * AgnosticDesignLicenseProvider always passes the request to the base lookup, whatever the usage
 * mode.
 */
using System;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
	/// <summary>
	/// Designtime Provider
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DesignLicenseProvider : LocalLicenseProvider
	{				
		internal override System.ComponentModel.License GetLicenseInternal(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions)
		{			
			// At runtime no key lookup happens; the returned license carries only the type's
			// definitions attribute.
			if(context.UsageMode == LicenseUsageMode.Runtime)
			{
				return new EmptyLicense(type);
			}
			//Use base class license
			return base.GetLicenseInternal(context, type, instance, allowExceptions);
		}

		protected override System.ComponentModel.License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
		{
			return new DesignLicense(strLicenseKey, objLicenseDefinitions);
		}		
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class AgnosticDesignLicenseProvider : LocalLicenseProvider
	{
		/// <summary>
		/// Passes straight to the base lookup for both design time and runtime.
		/// </summary>
		internal override System.ComponentModel.License GetLicenseInternal(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions)
		{			
			//Use base class license
			return base.GetLicenseInternal(context, type, instance, allowExceptions);
		}

		protected override System.ComponentModel.License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
		{
			return new DesignLicense(strLicenseKey, objLicenseDefinitions);
		}		
	}
}
