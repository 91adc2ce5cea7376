/*
 * Wraps the SilverlightPackages element of a ConfigData document and exposes its
 * SilverlightPackage children as ConfigSilverlightPackageData objects, with the element's primary
 * attribute naming the primary package. GetSilverlightData finds or creates that element, makes
 * sure a primary package exists, and builds the instance. Every read and edit goes straight to the
 * live XML. Revert restores the child markup and primary attribute captured by the latest Commit,
 * which the constructor calls once.
 */
using System.Collections.Generic;
using System.Xml;

namespace Gizmox.VSIntegration
{
    public class ConfigSilverlightData
    {
        #region Memebers

        private ConfigData mobjConfigData = null;
        private XmlElement mobjData = null;
        /// <summary>
        /// Snapshot of the child markup taken by Commit. InnerXml excludes the element's own
        /// attributes, so the primary attribute is saved in the next field.
        /// </summary>
        private string mstrOriginalData = string.Empty;
        private string mstrOriginalPrimaryPackage = string.Empty;

        #endregion

        internal ConfigSilverlightData(ConfigData objConfigData, XmlElement objData)
        {
            mobjConfigData = objConfigData;

            mobjData = objData;
            // Taking the snapshot here means a Revert before any explicit Commit returns the XML
            // to its state when this wrapper was built.
            this.Commit();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the configuration data.
        /// </summary>
        /// <value>The configuration data.</value>
        public ConfigData ConfigData
        {
            get
            {
                return mobjConfigData;
            }
            set
            {
                mobjConfigData = value;
            }
        }

        public string Name
        {
            get
            {
                return "Project";
            }
        }

        public string Icon
        {
            get
            {
                return "project";
            }
        }
        /// <summary>
        /// Gets the indent.
        /// </summary>
        /// <value>The indent.</value>
        public int Indent
        {
            get
            {
                return 0;
            }
        }

        public ConfigSilverlightPackageData PrimaryPackage
        {
            get
            {
                // An absent primary attribute reads as an empty string, so the lookup returns null
                // unless some package has an empty Name.
                return this.GetPackageByName(mobjData.GetAttribute("primary"));
            }
            set
            {
                if (value != null)
                {
                    mobjData.SetAttribute("primary", value.Name);
                }
                else
                {
                    mobjData.SetAttribute("primary", "");
                }
            }
        }

        private ConfigSilverlightPackageData GetPackageByName(string strPackageName)
        {
            foreach(ConfigSilverlightPackageData objPackageData in this.Packages)
            {
                if (objPackageData.Name == strPackageName) return objPackageData;
            }
            return null;
        }
        public ConfigSilverlightPackageData[] Packages
        {
            get
            {
                // Each read builds new wrapper objects over the current child elements, so two
                // reads never return the same instances, and XML edits show up on the next read.
                List<ConfigSilverlightPackageData> objPackageData = new List<ConfigSilverlightPackageData>();

                if (mobjData != null)
                {
                    foreach (XmlNode objNode in mobjData.SelectNodes("SilverlightPackage"))
                    {
                        XmlElement objElement = objNode as XmlElement;
                        if (objElement != null)
                        {
                            objPackageData.Add(new ConfigSilverlightPackageData(this.ConfigData, objElement));
                        }
                    }
                }
                return objPackageData.ToArray();
            }
        }

        public object[] SerializedData
        {
            get
            {
                List<object> objData = new List<object>();

                this.CollecteSerializedData(objData);

                return objData.ToArray();
            }
        }

        /// <summary>
        /// Appends this object first and then each package's own entries in document order, for
        /// example [project, entries of package A, entries of package B].
        /// </summary>
        internal void CollecteSerializedData(List<object> objData)
        {
            objData.Add(this);
            foreach (ConfigSilverlightPackageData objPackageData in this.Packages)
            {
                objPackageData.CollecteSerializedData(objData);
            }
        }
        #endregion

        #region Internal Static Methods
        internal static ConfigSilverlightData GetSilverlightData(ConfigData objConfigData)
        {
           XmlElement objData = objConfigData.GetElement(@"/configuration/WebGUI/SilverlightPackages", false);

            // Add silverlight packages element if missing
            if (objData == null) objData = objConfigData.GetElement(@"/configuration/WebGUI/SilverlightPackages", true);

            if (objData != null)
            {
                // Verify silverlight package exists
                if (objData.SelectNodes("SilverlightPackage[../@primary=@name]").Count == 0)
                {
                    // Reached when no child's name equals the parent's primary attribute,
                    // including when primary is absent. The default package becomes primary, and
                    // existing packages stay in place.
                    XmlElement objPackageData = objConfigData.CreateElement("SilverlightPackage");
                    if (objPackageData != null)
                    {
                        // Set default values
                        objPackageData.SetAttribute("name", "Gizmox.WebGUI.Silverlight");
                        objData.SetAttribute("primary", "Gizmox.WebGUI.Silverlight");
                    }
                    objData.AppendChild(objPackageData);
                }
                // The constructor's Commit snapshots the XML after the default package was added,
                // so a later Revert keeps that package.
                return new ConfigSilverlightData(objConfigData, objData);
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Commits the configuration data.
        /// </summary>
        public void Commit()
        {
            if (mobjData != null)
            {
                mstrOriginalData = mobjData.InnerXml;
                mstrOriginalPrimaryPackage = mobjData.GetAttribute("primary");
            }
        }

        /// <summary>
        /// Reverts the configuration data.
        /// </summary>
        public void Revert()
        {
            if (mobjData != null)
            {
                // Replacing InnerXml rebuilds all child nodes from the saved string, so element
                // objects taken from the tree before the call are no longer part of it.
                mobjData.InnerXml = mstrOriginalData;
                // Restored separately because InnerXml does not cover the element's attributes;
                // any other attributes on the element are left as they are.
                mobjData.SetAttribute("primary", mstrOriginalPrimaryPackage);
            }
        }

        public ConfigSilverlightPackageData AddPackage(string strPackage)
        {
            XmlElement objNewData = mobjData.OwnerDocument.CreateElement("SilverlightPackage");
            mobjData.AppendChild(objNewData);
            ConfigSilverlightPackageData objNewPackageData = new ConfigSilverlightPackageData(this.ConfigData, objNewData);
            objNewPackageData.Name = strPackage;
            return objNewPackageData;
        }

        /// <summary>
        /// A null argument is ignored. XmlNode.RemoveChild throws ArgumentException if the
        /// package's Data node is not a child of this element.
        /// </summary>
        public void RemovePackage(ConfigSilverlightPackageData objPackageData)
        {
            if (objPackageData != null)
            {
                mobjData.RemoveChild(objPackageData.Data);
            }
        }

        #endregion


    }
}
