/*
 * Wraps one package element of the configuration document and edits it in place: every property
 * reads or writes the XML element directly, so nothing is cached and changes show through any
 * other wrapper of the same element. Parent and Assemblies build new wrappers on each call, which
 * is why Equals and GetHashCode compare the wrapped element rather than the wrapper. The primary
 * package is marked by the parent element's primary attribute holding the package name, so a
 * rename must keep the two in step.
 */
using System.Collections.Generic;
using System.Xml;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// A Silverlight package (SilverlightPackages/SilverlightPackage, attribute name) and its
    /// assemblies (Assembly elements, attribute name).
    /// </summary>
    public class ConfigSilverlightPackageData
    {
        #region Members

        private ConfigData mobjConfigData = null;
        private XmlElement mobjData = null;

        #endregion

        #region C'Tor

        internal ConfigSilverlightPackageData(ConfigData objConfigData, XmlElement objData)
        {
            mobjConfigData = objConfigData;
            mobjData = objData;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return mobjData.GetAttribute("name"); }
            set
            {
                // IsPrimary compares the parent's primary attribute with the current name, so it
                // must be checked before the name changes; renaming a primary "A" to "B" first
                // sets primary to "B", then the name.
                if (this.IsPrimary)
                {
                    ((XmlElement)mobjData.ParentNode).SetAttribute("primary", value);
                }
                mobjData.SetAttribute("name", value);
            }
        }

        /// <summary>Whether this is the primary package.</summary>
        public bool IsPrimary
        {
            get
            {
                XmlElement objParent = mobjData.ParentNode as XmlElement;
                // An element with no element parent is never primary.
                return objParent != null && objParent.GetAttribute("primary") == this.Name;
            }
        }

        /// <summary>The package set the package belongs to.</summary>
        public ConfigSilverlightData Parent
        {
            get
            {
                XmlElement objParent = mobjData.ParentNode as XmlElement;
                return objParent != null ? new ConfigSilverlightData(mobjConfigData, objParent) : null;
            }
        }

        /// <summary>The package's assemblies.</summary>
        public ConfigSilverlightPackageAssemblyData[] Assemblies
        {
            get
            {
                List<ConfigSilverlightPackageAssemblyData> objAssemblies = new List<ConfigSilverlightPackageAssemblyData>();
                foreach (XmlNode objNode in mobjData.SelectNodes("Assembly"))
                {
                    // Each call yields new wrappers over the Assembly children only, in document
                    // order.
                    objAssemblies.Add(new ConfigSilverlightPackageAssemblyData(mobjConfigData, (XmlElement)objNode));
                }
                return objAssemblies.ToArray();
            }
        }

        public string Icon
        {
            get { return "package"; }
        }

        public int Indent
        {
            get { return 1; }
        }

        internal XmlElement Data
        {
            get { return mobjData; }
        }

        #endregion

        #region Methods

        /// <summary>Adds an assembly to the package.</summary>
        public ConfigSilverlightPackageAssemblyData AddAssembly(string strAssembly)
        {
            XmlElement objAssembly = mobjData.OwnerDocument.CreateElement("Assembly");
            objAssembly.SetAttribute("name", strAssembly);
            mobjData.AppendChild(objAssembly);
            return new ConfigSilverlightPackageAssemblyData(mobjConfigData, objAssembly);
        }

        /// <summary>Moves an assembly of another package into this package.</summary>
        public void AppendPackage(ConfigSilverlightPackageAssemblyData objAssembly)
        {
            // XmlNode.AppendChild first detaches the node from its current parent, so the assembly
            // leaves its old package and becomes the last child here.
            mobjData.AppendChild(objAssembly.Data);
        }

        /// <summary>Removes an assembly from the package.</summary>
        public void RemoveAssembly(ConfigSilverlightPackageAssemblyData objAssembly)
        {
            // Only a direct child of this package is removed; an assembly of another package is
            // left where it is.
            if (objAssembly.Data.ParentNode == mobjData)
            {
                mobjData.RemoveChild(objAssembly.Data);
            }
        }

        internal void CollecteSerializedData(List<object> objData)
        {
            // Flattens the package and its assemblies into one list, the package first and then
            // each assembly in document order.
            objData.Add(this);
            objData.AddRange(this.Assemblies);
        }

        public override bool Equals(object obj)
        {
            ConfigSilverlightPackageData objPackage = obj as ConfigSilverlightPackageData;
            // Two wrappers are equal when they wrap the same element instance, not when their
            // names match.
            return objPackage != null && objPackage.mobjData == mobjData;
        }

        public override int GetHashCode()
        {
            return mobjData.GetHashCode();
        }

        #endregion
    }
}
