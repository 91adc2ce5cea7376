using System;
using System.Collections;
using System.Configuration.Install;
using Gizmox.WebGUI.Installers.Silverlight.Versions;
using Microsoft.Win32;
using Xunit;

namespace Gizmox.Tests.Installers
{
    public class InstallersTests
    {
        private const string SdkKey = "SOFTWARE\\Gizmox\\Visual WebGui SDK .NET {0}";

        /// <summary>
        /// Runs the check as an installer host does: the /DP and /CV parameters in the install context.
        /// </summary>
        private static void Install(string strDP, string strCV)
        {
            using (VWGVersionsChecker objChecker = new VWGVersionsChecker())
            {
                objChecker.Context = new InstallContext();
                objChecker.Context.Parameters["DP"] = strDP;
                objChecker.Context.Parameters["CV"] = strCV;
                objChecker.Install(new Hashtable());
            }
        }

        [Fact]
        public void VersionsCheckerPassesOnlyWhenTheInstalledSdkVersionsMatch()
        {
            // Under Mono the registry is file based; the installed SDK versions are written as setup would.
            Registry.SetValue("HKEY_LOCAL_MACHINE\\" + string.Format(SdkKey, "2.0"), "Version", "6.4.0 ");
            Registry.SetValue("HKEY_LOCAL_MACHINE\\" + string.Format(SdkKey, "3.5"), "Version", "6.3.0");
            try
            {
                Install("1", "6.4.0");
                Assert.Throws<PlatformNotSupportedException>(() => Install("3", "6.4.0"));
                Assert.Throws<PlatformNotSupportedException>(() => Install("1", "6.5.0"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(string.Format(SdkKey, "2.0"), false);
                Registry.LocalMachine.DeleteSubKeyTree(string.Format(SdkKey, "3.5"), false);
            }
        }
    }
}
