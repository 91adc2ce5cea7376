/*
 * Holds the client settings read from the application configuration: the package collection built
 * from the "SilverlightPackages" section and the file extension from the "SilverlightExtension"
 * feature. GetInstance builds one instance on first call and keeps it in a static field, so the
 * configuration is read only while that field is null. GetThemeAssembly reads a theme's assembly
 * attribute and keeps only the text before the first comma.
 */
using System;

using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Server;

namespace Gizmox.WebGUI.Server.Silverlight.Configuration
{
    /// <summary>
    /// ClientConfig Class
    /// </summary>
    internal class ClientConfig
    {
        /// <summary>
        /// Theme attribute key read by GetThemeAssembly; the manifest writer reads the same
        /// attribute by its literal name.
        /// </summary>
        public const string SilverlightAssemblyAttribute = "SilverlightAssembly";

        private static ClientConfig m_objClientConfig;
        private ClientPackage.ClientPackageCollection m_objPackages;
        private string m_strExtension = ".swgx";

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientConfig()
        {
            m_objPackages = new ClientPackage.ClientPackageCollection();
            // Initialize accepts a missing section: a null element leaves the collection empty and
            // PrimaryPackage null.
            m_objPackages.Initialize(Context.Config.GetSection("SilverlightPackages"));
            // The configured value replaces the field initializer, falling back to the same
            // ".swgx".
            m_strExtension = Context.Config.GetFeatureValue("SilverlightExtension", ".swgx");
        }

        
        /// <summary>
        /// Primary (initial) package to run
        /// </summary>
        /// <value></value>
        public string PrimaryPackage
        {
            get
            {
                return m_objPackages.PrimaryPackage;
            }
        }

        /// <summary>
        /// SWGX file extension
        /// </summary>
        /// <value></value>
        public string Extension
        {
            get
            {
                return m_strExtension;
            }
        }

        /// <summary>
        /// Packages
        /// </summary>
        /// <value></value>
        public ClientPackage.ClientPackageCollection Packages
        {
            get
            {
                return m_objPackages;
            }
        }

        /// <summary>
        /// Singleton instance get
        /// </summary>
        /// <returns></returns>
        public static ClientConfig GetInstance()
        {
            if (m_objClientConfig == null)
            {
                m_objClientConfig = new ClientConfig();
            }

            return m_objClientConfig;
        }

        /// <summary>
        /// Gets the theme assembly.
        /// </summary>
        /// <param name="objServerTheme">The server theme.</param>
        /// <returns></returns>
        internal string GetThemeAssembly(Theme objServerTheme)
        {
            return GetClientName(objServerTheme[SilverlightAssemblyAttribute]);
        }

        private string GetClientName(string strTheme)
        {
            return strTheme.Split(',')[0];
        }
    }
}
