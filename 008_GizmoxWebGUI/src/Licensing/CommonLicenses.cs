/*
 * Exposes the design-time license through one private marker type. Its attributes describe the
 * product and name InternalDesignLicenseProvider as the provider. The static constructor creates
 * one shared instance of that type. Every read of VWGDesingTimeLicense passes the type and that
 * instance to LicensingHelper.Validate.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Used for identifying, instantiating and loading license trough framework
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class CommonLicenses
    {
       #region Class Members
       private static VWGDesingTimeLicenseType mobjVWGDesingTimeLicenseType;
        #endregion Class Members
        
        #region Static Ctors

        /// <summary>
        /// Class initializer
        /// </summary>
        static CommonLicenses()
        {
            mobjVWGDesingTimeLicenseType = new VWGDesingTimeLicenseType();
        }

        #endregion Static Ctors

        #region Properties
        /// <summary>
        /// Gets the Visual WebGui design time license.
        /// </summary>
        public static GenericLicense VWGDesingTimeLicense
        {
            get { return LicensingHelper.Validate(typeof(VWGDesingTimeLicenseType), mobjVWGDesingTimeLicenseType); }
        }

        public static Type VWGDesingTimeType
        {
            get { return typeof(VWGDesingTimeLicenseType); }
        }
        #endregion Properties

        #region ASP.NET Development Licenses
        /// <summary>
        /// The first argument is the license name, which also names the license file in the
        /// provider's licensing directory. The second is the license type, which a key must carry
        /// to be valid. EvalutationPeriod is used when a key has no evaluation-days value.
        /// </summary>
        [LicenseDefinitions("VWGDesignTime.1.0.0",
            "{097C17C5-AA29-49ff-9DC6-5AA8F6A59B20}",
            EvalutationPeriod = 30,
            ProductName = "Visual WebGui Design Time",
            ProductVersion = "6.4",
            ProductDescription = "Provide design time integration into Visual Studio",
            LicenseVersion = "6.3",
            LicenseAgreementName = "StudioPro",
            EvaluationCode = "{7BDB7527-CD6D-43ea-BF78-4F8FB04E62A5}")]
        [LicenseProvider(typeof(InternalDesignLicenseProvider))]
        private class VWGDesingTimeLicenseType
        {
            public VWGDesingTimeLicenseType() { }
        }
        #endregion ASP.NET Development Licenses

    }
}
