/*
 * An installer step that aborts setup unless the Visual WebGui SDK versions recorded in the
 * registry match a required version passed in as install parameters. Install reads the environment
 * selection (DP) and the required version (CV) from Context.Parameters, reads the .NET 2.0 and
 * .NET 3.5 SDK version values, and compares each selected one with CV. Any mismatch becomes a
 * PlatformNotSupportedException, which fails the install.
 */
namespace Gizmox.WebGUI.Installers.Silverlight.Versions
{
    using System.Collections;
    using System.Configuration.Install;
    using Microsoft.Win32;
    using System.ComponentModel;
    using System;

    /// <summary>
    ///Checks for required versions of Visual WebGui and SL according to feature selection
    /// </summary>
    [RunInstaller(true)]
    public class VWGVersionsChecker : Installer
    {
        private IContainer components = null;

        public VWGVersionsChecker()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Check for Visual WebGui versions
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            bool bChkSuccess = true;
            // DP selects the checks: 1 checks .NET 2.0, 2 checks .NET 3.5, and 3 checks both. A
            // missing DP or missing Context gives 0, which skips every check. A non-numeric DP
            // makes int.Parse throw.
            int iDotNetVersion = Context == null || Context.Parameters["DP"] == null ? 0 : int.Parse(Context.Parameters["DP"].ToString());
            string strVWGVersion = Context == null || Context.Parameters["CV"] == null ? "": Context.Parameters["CV"].ToString();
            string strDotNet20VWGVersion = null;
            string strDotNet35VWGVersion = null;
            try
            {
                // If the key is absent, GetValue returns null and ToString throws. The catch then
                // leaves null, which fails any check that needs this version. An existing key
                // without a Version value yields "" instead.
                strDotNet20VWGVersion = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Gizmox\\Visual WebGui SDK .NET 2.0","Version","").ToString().Trim();
            }
            catch
            {
                ;
            }
            try
            {
                strDotNet35VWGVersion = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Gizmox\\Visual WebGui SDK .NET 3.5", "Version", "").ToString().Trim();
            }
            catch
            {
                ;
            }
            if (iDotNetVersion == 1 || iDotNetVersion==3)
            {
                // For example, with DP=3 and CV "6.3", a 2.0 value of "6.3" passes, but an absent
                // 3.5 key still fails the whole check.
                if (strDotNet20VWGVersion == null || strDotNet20VWGVersion.Trim() != strVWGVersion)
                {
                    bChkSuccess = false;
                }
            }
            if (iDotNetVersion == 2 || iDotNetVersion == 3)
            {
                if (strDotNet35VWGVersion == null || strDotNet35VWGVersion.Trim() != strVWGVersion)
                {
                    bChkSuccess = false;
                }
            }

            // All selected checks run before this single throw.
            if (!bChkSuccess)
            {
                throw new System.PlatformNotSupportedException(
                            string.Format("This VWG/Silverlight SDK version requires VWG version {0} for .NET 2.0 or .NET 3.5 or both (depending on your selected environments).\nIn order to overcome the problem, you can download a suitable VWG SDK version from Visual WebGui site www.sdk-downloads.example",
                            strVWGVersion));
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
