using System;
using System.IO;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using System.Configuration;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The WebGUI section of web.config, in the form the Visual Studio package writes it:
    /// Applications/Application (Code, Type, Authentication) and Directories/Directory (Code, Path);
    /// Controls/Control (Type), Themes/Theme and SilverlightPackages as the packager writes them;
    /// a single setting (feature) is an element named after it with its value in Value.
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

        /// <summary>
        /// Gets a child element of the section by name, or null.
        /// </summary>
        public XmlElement GetSection(string strName)
        {
            return mobjSection == null ? null : mobjSection[strName];
        }

        /// <summary>
        /// Gets the value of a feature, or the default when it is not set.
        /// </summary>
        public string GetFeatureValue(string strName, string strDefault)
        {
            XmlElement objElement = GetSection(strName);
            return objElement == null || !objElement.HasAttribute("Value") ? strDefault : objElement.GetAttribute("Value");
        }

        /// <summary>
        /// Gets the configured control types (the types that can't be loaded are left out).
        /// </summary>
        public Type[] Controls
        {
            get
            {
                List<Type> objTypes = new List<Type>();
                if (mobjSection != null)
                {
                    foreach (XmlElement objElement in mobjSection.SelectNodes("Controls/Control"))
                    {
                        Type objType = Type.GetType(objElement.GetAttribute("Type"), false);
                        if (objType != null)
                        {
                            objTypes.Add(objType);
                        }
                    }
                }
                return objTypes.ToArray();
            }
        }

        /// <summary>
        /// Gets the configured themes.
        /// </summary>
        public Theme[] Themes
        {
            get
            {
                List<Theme> objThemes = new List<Theme>();
                if (mobjSection != null)
                {
                    foreach (XmlElement objElement in mobjSection.SelectNodes("Themes/Theme"))
                    {
                        objThemes.Add(new Theme(objElement));
                    }
                }
                return objThemes.ToArray();
            }
        }

        #endregion
    }
}
