using System;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
	/// <summary>
	/// Contains definition of Design/Runtime WebGUI Application licenses
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class CommonLicenses
	{				      
        /// <summary>
        /// A single instance is reused for every validation of the design-time license.
        /// </summary>
        private static VWGDesignTimeClass mobjVWGDesignTimeInstance = null;

        static CommonLicenses()
        {
            mobjVWGDesignTimeInstance = new VWGDesignTimeClass();
        }
		
		/// <summary>
		/// Contains an instance of the design time license.
		/// </summary>
		public static GenericLicense VWGDesingTimeLicense
		{
			get
			{
                // Validation runs on each access; nothing here caches the result.
                return LicensingHelper.Validate(typeof(VWGDesignTimeClass), mobjVWGDesignTimeInstance);
			}
		}

		/// <summary>
		/// Contains the design time license type.
		/// </summary>
		public static Type VWGDesingTimeType
		{
			get
			{
                return typeof(VWGDesignTimeClass);
			}
		}

        /// <summary>
        /// The agnostic provider checks the key in every usage mode, so this license never silently
        /// becomes empty.
        /// </summary>
        [LicenseProvider(typeof(AgnosticDesignLicenseProvider))]
        [LicenseDefinitions("VWGDesignTime.1.0.0", "{097C17C5-AA29-49ff-9DC6-5AA8F6A59B20}", EvaluationCode = "{7BDB7527-CD6D-43ea-BF78-4F8FB04E62A5}", EvalutationPeriod = 30, ProductName = "Visual WebGui Design Time", ProductVersion="6.4", LicenseVersion="6.3", LicenseAgreementName="StudioPro", ProductDescription="Provide design time integration into Visual Studio")]
        private class VWGDesignTimeClass
        {
        }
	}
}
