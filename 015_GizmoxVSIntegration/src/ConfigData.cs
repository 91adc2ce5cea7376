/*
 * Every list and setting goes through GetElement with paths under the WebGUI section. Reads never
 * change the document, while writes create any missing elements on the way. List properties
 * rebuild their objects from XML on every get and replace the whole list element on every set; the
 * Available lists come from ProjectData instead. Changes stay in memory until Update writes them
 * out, and Commit then saves the Visual Studio buffer. Dispose releases the buffer, after which
 * the document can no longer be used. Members that touch the document need IsValid to be true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio.Shell.Interop;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// The WebGUI section of a project's web.config, read and written as the property pages,
    /// dialogs and build tasks use it. The lists live in /configuration/WebGUI/Applications,
    /// Controls, Themes, Directories, Includes, MetaData and SilverlightPackages; a single setting
    /// is an element under WebGUI named after it, holding its value in the attribute Value. The
    /// standard and Silverlight deployments are the handlers of their extensions in
    /// system.web/httpHandlers.
    /// Inside Visual Studio the file is edited through its text buffer (ConfigXmlDocumentProxy);
    /// otherwise it is read from and saved to the file itself.
    /// </summary>
    public class ConfigData : IDisposable
    {
        #region Members

        private const string mcntSection = "/configuration/WebGUI";
        private const string mcntHandlers = "/configuration/system.web/httpHandlers";

        private readonly IVsProject mobjVsProject;
        private readonly ProjectData mobjProject;
        /// <summary>
        /// Null when no web.config could be loaded, which makes IsValid false.
        /// </summary>
        private XmlDocument mobjDocument = null;
        private string mstrPath = null;
        private ConfigSilverlightData mobjSilverlightData = null;

        #endregion

        #region C'Tor

        public ConfigData(IVsProject objVsProject)
        {
            mobjVsProject = objVsProject;
            mobjProject = new ProjectData(objVsProject);
            mstrPath = VWGHelperMethods.GetProjectConfigPath(objVsProject);

            if (VWGHelperMethods.GetServiceProvider() != null)
            {
                ConfigXmlDocumentProxy objProxy = ConfigXmlDocumentProxy.CreateDocument(objVsProject, mstrPath);
                // A proxy that fails its own IsValid check is dropped, leaving the document null.
                mobjDocument = objProxy.IsValid ? objProxy : null;
            }
            else if (mstrPath != null && File.Exists(mstrPath))
            {
                mobjDocument = new XmlDocument();
                // Keeping whitespace lets Save write the file back in its original layout.
                mobjDocument.PreserveWhitespace = true;
                mobjDocument.Load(mstrPath);
            }
        }

        #endregion

        #region Document

        /// <summary>Whether the web.config was loaded.</summary>
        public bool IsValid
        {
            // Also needs a root element.
            get { return mobjDocument != null && mobjDocument.DocumentElement != null; }
        }

        /// <summary>The project the web.config belongs to.</summary>
        public ProjectData Project
        {
            get { return mobjProject; }
        }

        /// <summary>The project's folder.</summary>
        public string ProjectPath
        {
            get { return VWGHelperMethods.GetProjectDirectory(mobjVsProject); }
        }

        /// <summary>Gets the element at a path of /-separated names, creating the missing ones when asked.</summary>
        public XmlElement GetElement(string strPath, bool blnCreate)
        {
            // The path is an XPath query, but the creating branch treats its parts as plain
            // element names. Creation therefore only works for paths without predicates.
            XmlElement objElement = mobjDocument.SelectSingleNode(strPath) as XmlElement;
            if (objElement == null && blnCreate)
            {
                // Example: if "/configuration/WebGUI/Extension" is missing, this recurses for
                // "/configuration/WebGUI". If even "/configuration" is missing, its '/' is at
                // index 0, so the document itself becomes the parent and a new root is appended.
                int intIndex = strPath.LastIndexOf('/');
                XmlNode objParent = intIndex > 0 ? GetElement(strPath.Substring(0, intIndex), true) : (XmlNode)mobjDocument;
                // Created elements are appended at the end of their parent.
                objElement = (XmlElement)objParent.AppendChild(mobjDocument.CreateElement(strPath.Substring(intIndex + 1)));
            }
            return objElement;
        }

        /// <summary>Creates an element of the document.</summary>
        public XmlElement CreateElement(string strName)
        {
            return mobjDocument.CreateElement(strName);
        }

        /// <summary>Writes the document to the editor buffer (inside Visual Studio) or to the file.</summary>
        public void Update()
        {
            Update(false);
        }

        /// <summary>Writes the document to the editor buffer (inside Visual Studio) or to the file.</summary>
        public void Update(bool blnUpdateProject)
        {
            ConfigXmlDocumentProxy objProxy = mobjDocument as ConfigXmlDocumentProxy;
            if (objProxy != null)
            {
                objProxy.Update(blnUpdateProject);
            }
            else
            {
                mobjDocument.Save(mstrPath);
            }
        }

        /// <summary>Saves the edited buffer (inside Visual Studio); the file is already written otherwise.</summary>
        public void Commit()
        {
            ConfigXmlDocumentProxy objProxy = mobjDocument as ConfigXmlDocumentProxy;
            if (objProxy != null)
            {
                objProxy.Commit();
            }
        }

        public void Dispose()
        {
            ConfigXmlDocumentProxy objProxy = mobjDocument as ConfigXmlDocumentProxy;
            if (objProxy != null)
            {
                objProxy.Terminate();
            }
            // After this, IsValid is false and members that touch the document can no longer be
            // used.
            mobjDocument = null;
        }

        #endregion

        #region Lists

        public object[] Applications
        {
            // Each get parses the XML again, so the returned objects are fresh; edits to them
            // reach the document only through the setter.
            get { return LoadElements<ConfigApplicationData>("Applications"); }
            set { SaveElements("Applications", value); }
        }

        public object[] ApplicationsMetaData
        {
            get { return LoadElements<ConfigMetaDataData>("MetaData"); }
            set { SaveElements("MetaData", value); }
        }

        public object[] Controls
        {
            get { return LoadElements<ConfigControlData>("Controls"); }
            set { SaveElements("Controls", value); }
        }

        public object[] Themes
        {
            get { return LoadElements<ConfigThemeData>("Themes"); }
            set { SaveElements("Themes", value); }
        }

        public object[] Directories
        {
            get { return LoadElements<ConfigDirectoryData>("Directories"); }
            set { SaveElements("Directories", value); }
        }

        public object[] Includes
        {
            get { return LoadElements<ConfigIncludeData>("Includes"); }
            set { SaveElements("Includes", value); }
        }

        public object[] AvailableApplications
        {
            // These lists come from the project's types, not from the web.config.
            get { return mobjProject.GetApplications(); }
        }

        public object[] AvailableLogonApplications
        {
            get { return mobjProject.GetLogonApplications(); }
        }

        public object[] AvailableControls
        {
            get { return mobjProject.GetControls(); }
        }

        public object[] AvailableThemes
        {
            get { return mobjProject.GetThemes(); }
        }

        private object[] LoadElements<T>(string strList) where T : IConfigDataElement, new()
        {
            List<object> objItems = new List<object>();
            XmlElement objList = GetElement(mcntSection + "/" + strList, false);
            if (objList != null)
            {
                foreach (XmlNode objNode in objList.ChildNodes)
                {
                    // A new T is made for each child just to learn the element name it expects.
                    // Whitespace, comments and elements with other names are skipped.
                    T objItem = new T();
                    if (objNode is XmlElement && objNode.Name == objItem.Name)
                    {
                        objItem.Load((XmlElement)objNode);
                        objItems.Add(objItem);
                    }
                }
            }
            return objItems.ToArray();
        }

        private void SaveElements(string strList, object[] arrItems)
        {
            XmlElement objList = GetElement(mcntSection + "/" + strList, true);
            // RemoveAll drops the list's attributes along with its old entries; the items are then
            // written back in array order.
            objList.RemoveAll();
            // Each item must implement IConfigDataElement, or this cast throws
            // InvalidCastException.
            foreach (IConfigDataElement objItem in arrItems)
            {
                XmlElement objElement = (XmlElement)objList.AppendChild(CreateElement(objItem.Name));
                objItem.Save(objElement);
            }
        }

        #endregion

        #region Silverlight packages

        private ConfigSilverlightData SilverlightData
        {
            get
            {
                // Built on first use and then kept for the life of this object.
                if (mobjSilverlightData == null)
                {
                    mobjSilverlightData = ConfigSilverlightData.GetSilverlightData(this);
                }
                return mobjSilverlightData;
            }
        }

        public object[] SilverlightPackages
        {
            get { return SilverlightData.Packages; }
        }

        public object SilverlightPrimaryPackage
        {
            get { return SilverlightData.PrimaryPackage; }
        }

        /// <summary>The package set, its packages and their assemblies, as one list.</summary>
        public object[] SilverlightElements
        {
            get { return SilverlightData.SerializedData; }
        }

        #endregion

        #region Deployment

        public string Extension
        {
            // The default applies only when the setting element or its Value attribute is missing.
            get { return GetSetting("Extension", ".wgx"); }
            set { SetSetting("Extension", value); }
        }

        public string StandardExtension
        {
            // Returns the same value as Extension.
            get { return this.Extension; }
        }

        public string SilverlightExtension
        {
            get { return GetSetting("SilverlightExtension", ".swgx"); }
            set { SetSetting("SilverlightExtension", value); }
        }

        public string SilverlightRuntimeVersion
        {
            get { return GetSetting("SilverlightRuntimeVersion", "2.0.31005.0"); }
            set { SetSetting("SilverlightRuntimeVersion", value); }
        }

        public bool StandardEnabled
        {
            // Enabled means a handler whose path is "*" plus the current extension exists, for
            // example "*.wgx". The lookup follows Extension, so after the extension changes, a
            // handler registered under the old one no longer counts.
            get { return GetHandler(this.Extension) != null; }
            set { SetHandler(this.Extension, "Gizmox.WebGUI.Server.Router, Gizmox.WebGUI.Server", value); }
        }

        public bool SilverlightEnabled
        {
            get { return GetHandler(this.SilverlightExtension) != null; }
            set { SetHandler(this.SilverlightExtension, "Gizmox.WebGUI.Server.Silverlight.Router, Gizmox.WebGUI.Server.Silverlight", value); }
        }

        /// <summary>Declares the WebGUI section and registers the standard handler.</summary>
        public void EnableStandard()
        {
            // ASP.NET requires configSections to be the first child of configuration, so a missing
            // one is prepended rather than appended.
            XmlElement objSections = GetElement("/configuration/configSections", false)
                ?? (XmlElement)GetElement("/configuration", true).PrependChild(CreateElement("configSections"));
            // The section is declared only if absent, so calling EnableStandard again adds no
            // duplicate.
            if (objSections.SelectSingleNode("section[@name='WebGUI']") == null)
            {
                XmlElement objSection = (XmlElement)objSections.AppendChild(CreateElement("section"));
                objSection.SetAttribute("name", "WebGUI");
                objSection.SetAttribute("type", "Gizmox.WebGUI.Server.Config, Gizmox.WebGUI.Server");
            }
            // Makes sure the WebGUI element exists even before any setting is written.
            GetElement(mcntSection, true);
            this.StandardEnabled = true;
        }

        private XmlElement GetHandler(string strExtension)
        {
            return mobjDocument.SelectSingleNode(string.Format("{0}/add[@path='*{1}']", mcntHandlers, strExtension)) as XmlElement;
        }

        private void SetHandler(string strExtension, string strType, bool blnEnabled)
        {
            XmlElement objHandler = GetHandler(strExtension);
            // A handler is added only when absent and removed only when present, so setting the
            // same value twice changes nothing.
            if (blnEnabled && objHandler == null)
            {
                objHandler = (XmlElement)GetElement(mcntHandlers, true).AppendChild(CreateElement("add"));
                objHandler.SetAttribute("verb", "*");
                objHandler.SetAttribute("path", "*" + strExtension);
                objHandler.SetAttribute("type", strType);
            }
            else if (!blnEnabled && objHandler != null)
            {
                objHandler.ParentNode.RemoveChild(objHandler);
            }
        }

        #endregion

        #region General

        public string ForceHTTPS
        {
            get { return GetSetting("ForceHTTPS", "None"); }
            set { SetSetting("ForceHTTPS", value); }
        }

        public string ForceVirtualDirectory
        {
            get { return GetSetting("ForceVirtualDirectory", ""); }
            set { SetSetting("ForceVirtualDirectory", value); }
        }

        public string ForceDomain
        {
            get { return GetSetting("ForceDomain", ""); }
            set { SetSetting("ForceDomain", value); }
        }

        public string ForcePort
        {
            get { return GetSetting("ForcePort", ""); }
            set { SetSetting("ForcePort", value); }
        }

        public bool AnimationEnabled
        {
            // Booleans are compared to "True" exactly, the way bool.ToString writes them. A stored
            // "true" or "1" reads as false.
            get { return GetSetting("AnimationEnabled", "True") == "True"; }
            set { SetSetting("AnimationEnabled", value.ToString()); }
        }

        public bool WinFormsCompatible
        {
            get { return GetSetting("WinFormsCompatible", "False") == "True"; }
            set { SetSetting("WinFormsCompatible", value.ToString()); }
        }

        public bool ShowClientErrorsSwitch
        {
            get { return GetSetting("ShowClientErrorsSwitch", "False") == "True"; }
            set { SetSetting("ShowClientErrorsSwitch", value.ToString()); }
        }

        public bool GZipCompression
        {
            get { return GetSetting("GZipCompression", "False") == "True"; }
            set { SetSetting("GZipCompression", value.ToString()); }
        }

        public bool AspCompat
        {
            get { return GetSetting("AspCompat", "False") == "True"; }
            set { SetSetting("AspCompat", value.ToString()); }
        }

        public bool TracingThresholdSwitch
        {
            get { return GetSetting("TracingThresholdSwitch", "False") == "True"; }
            set { SetSetting("TracingThresholdSwitch", value.ToString()); }
        }

        /// <summary>The index of the session tracing level (Off, Error, Warning, Info, Verbose).</summary>
        public int SessionTracingSwitch
        {
            // int.Parse throws FormatException when the stored value is not a number.
            get { return int.Parse(GetSetting("SessionTracingSwitch", "0")); }
            set { SetSetting("SessionTracingSwitch", value.ToString()); }
        }

        /// <summary>The index of the tracing level (Off, Error, Warning, Info, Verbose).</summary>
        public int TracingSwitch
        {
            get { return int.Parse(GetSetting("TracingSwitch", "0")); }
            set { SetSetting("TracingSwitch", value.ToString()); }
        }

        private string GetSetting(string strName, string strDefault)
        {
            XmlElement objSetting = GetElement(mcntSection + "/" + strName, false);
            // A setting element without a Value attribute counts as unset and gives the default.
            return objSetting != null && objSetting.HasAttribute("Value") ? objSetting.GetAttribute("Value") : strDefault;
        }

        private void SetSetting(string strName, string strValue)
        {
            // Creates WebGUI and the setting element as needed, giving for example <Extension
            // Value=".wgx"/>.
            GetElement(mcntSection + "/" + strName, true).SetAttribute("Value", strValue);
        }

        #endregion

        #region Start page

        /// <summary>
        /// The start url of a form: the code of its application, which is registered first when
        /// no application has the form's type.
        /// </summary>
        public string GetStartupUrlFromForm(string strFullName, string strName, string strExtension)
        {
            // Copied into a list so a new entry can be appended.
            List<object> objApplications = new List<object>(this.Applications);
            foreach (ConfigApplicationData objApplication in objApplications)
            {
                // Matches on namespace plus name; the first match wins.
                if (objApplication.Namespace + "." + objApplication.Name == strFullName)
                {
                    return objApplication.Code + strExtension;
                }
            }
            ConfigApplicationData objNewApplication = new ConfigApplicationData();
            objNewApplication.Type = mobjProject.GetFullTypeName(strFullName);
            objNewApplication.Code = strName;
            objApplications.Add(objNewApplication);
            // The setter rewrites the whole Applications list, and Update then writes it to the
            // buffer or the file. Example: a form "Form1" with extension ".wgx" and no matching
            // application is registered with code "Form1" and returns "Form1.wgx".
            this.Applications = objApplications.ToArray();
            Update();
            return strName + strExtension;
        }

        #endregion
    }
}
