using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Configuration;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The WebGUI section of web.config, in the form the Visual Studio package writes it:
    /// Applications/Application (Code, Type, Authentication) and Directories/Directory (Code, Path).
    /// </summary>
    public class Config : IConfigurationSectionHandler
    {
        #region Members

        private XmlElement mobjSection = null;

        #endregion

        #region Methods

        /// <summary>
        /// Creates the config of the section (called by the configuration system).
        /// </summary>
        public object Create(object objParent, object objConfigContext, XmlNode objSection)
        {
            Config objConfig = new Config();
            objConfig.mobjSection = objSection as XmlElement;
            return objConfig;
        }

        /// <summary>
        /// Gets the element of a code in a list (e.g. "Applications/Application"), or null.
        /// </summary>
        private XmlElement GetElement(string strList, string strCode)
        {
            if (mobjSection == null)
            {
                return null;
            }
            foreach (XmlElement objElement in mobjSection.SelectNodes(strList))
            {
                if (string.Equals(objElement.GetAttribute("Code"), strCode, StringComparison.OrdinalIgnoreCase))
                {
                    return objElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the physical path of a configured directory, or an empty string when none is set.
        /// </summary>
        public string GetDirectory(string strCode)
        {
            XmlElement objElement = GetElement("Directories/Directory", strCode);
            if (objElement == null || objElement.GetAttribute("Path") == string.Empty)
            {
                return string.Empty;
            }
            return Path.Combine(HttpRuntime.AppDomainAppPath, objElement.GetAttribute("Path").Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Gets the form type of an application code, or null when the code is not registered.
        /// </summary>
        public Type GetApplicationType(string strCode)
        {
            XmlElement objElement = GetElement("Applications/Application", strCode);
            return objElement == null ? null : Type.GetType(objElement.GetAttribute("Type"), true);
        }

        /// <summary>
        /// Gets the log-on form type of an application: its Authentication names a form type;
        /// "None", "Default" or nothing mean no log-on form.
        /// </summary>
        public Type GetLogonType(string strCode)
        {
            XmlElement objElement = GetElement("Applications/Application", strCode);
            string strAuthentication = objElement == null ? string.Empty : objElement.GetAttribute("Authentication");
            if (strAuthentication == string.Empty || strAuthentication == "None" || strAuthentication == "Default")
            {
                return null;
            }
            return Type.GetType(strAuthentication, true);
        }

        #endregion
    }
}
