/*
 * Checks, on a machine with no licences, that the design time type and a test component carrying
 * the licensing attributes both report an absent licence. It also checks that activating a made-up
 * key throws a LicenseException with an inner "Invalid license key." message and writes no licence
 * file. The file path is worked out by reflection: the design time type's LicenseProvider is
 * instantiated, and its non-public LicensingDirectory is joined with the LicenseName plus .lic.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Gizmox.WebGUI.Licensing;
using Xunit;

namespace Gizmox.Tests.Licensing
{
    public class LicensingTests
    {
        /// <summary>
        /// These two attributes give the otherwise empty class a provider and a licence name, so it
        /// can be passed to LicensingHelper.Validate as a licensed type.
        /// </summary>
        [LicenseProvider(typeof(DesignLicenseProvider))]
        [LicenseDefinitions("Tests.Product.1.0.0", "Runtime")]
        private class LicensedComponent
        {
        }

        /// <summary>
        /// The file that the design time type's own provider reads and writes its licence in.
        /// </summary>
        private static string LicenseFile
        {
            get
            {
                Type objType = CommonLicenses.VWGDesingTimeType;
                // Activator.CreateInstance needs a public parameterless constructor on the
                // provider type, and the attribute is read without looking at base types.
                var objProvider = Activator.CreateInstance(((LicenseProviderAttribute)Attribute.GetCustomAttribute(objType, typeof(LicenseProviderAttribute), false)).LicenseProvider);
                string strDirectory = (string)typeof(LicenseProviderBase).GetProperty("LicensingDirectory", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objProvider);
                return Path.Combine(strDirectory, ((LicenseDefinitionsAttribute)Attribute.GetCustomAttribute(objType, typeof(LicenseDefinitionsAttribute))).LicenseName) + ".lic";
            }
        }

        [Fact]
        public void LicensedTypesReportNoLicenseHere()
        {
            // A license object is always handed out; its status tells whether the type is licensed.
            Assert.False(File.Exists(LicenseFile));
            Assert.Equal(LicenseStatus.Absent, CommonLicenses.VWGDesingTimeLicense.Status);
            Assert.Equal(LicenseStatus.Absent, LicensingHelper.Validate(typeof(LicensedComponent), new LicensedComponent()).Status);
        }

        [Fact]
        public void ActivatingAMadeUpKeyIsRefused()
        {
            string strKey = "<L><S>MCwCFHk9bWFkZSB1cCBzaWduYXR1cmUCFBJ0ZXN0IGtleSBvbmx5IGhlcmU=</S><D>bWFkZSB1cA==</D></L>";

            LicenseException objException = Assert.Throws<LicenseException>(() => LicensingHelper.Activate(CommonLicenses.VWGDesingTimeType, strKey));
            Assert.Contains("Activation failed", objException.Message);
            Assert.Equal("Invalid license key.", objException.InnerException.Message);
            // The file must still be absent and the status unchanged, so a refused key writes
            // nothing to disk.
            Assert.False(File.Exists(LicenseFile));
            Assert.Equal(LicenseStatus.Absent, CommonLicenses.VWGDesingTimeLicense.Status);
        }
    }
}
