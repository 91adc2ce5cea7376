/*
 * Describes one Control entry of the WebGUI Controls list and reads and writes its Type attribute;
 * name, namespace and assembly come from the base ConfigTypeData. An entry whose Name is "*"
 * stands for a whole namespace. ControlsValidation compares registered entries with the project's
 * controls, using Contains for namespace entries and Equals for the rest.
 */
using System;
using System.Xml;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// A registered control (Controls/Control, attribute Type), or all controls of a namespace
    /// when its type name is "*".
    /// </summary>
    public class ConfigControlData : ConfigTypeData
    {
        #region Members

        private const string mcntNamespaceName = "*";

        private Type mobjInnerType = null;

        private bool mblnSelected = false;

        #endregion

        #region C'Tor

        public ConfigControlData()
        {
        }

        /// <summary>
        /// Keeps the type and hands its assembly-qualified name to the base Load.
        /// </summary>
        public ConfigControlData(Type objType)
        {
            mobjInnerType = objType;
            Load(objType.AssemblyQualifiedName);
        }

        #endregion

        #region Properties

        /// <summary>The control type it was created from.</summary>
        public Type InnerType
        {
            get { return mobjInnerType; }
        }

        /// <summary>Whether the entry stands for all controls of its namespace.</summary>
        public bool IsNamespace
        {
            get { return this.Name == mcntNamespaceName; }
        }

        public bool Selected
        {
            get { return mblnSelected; }
            set { mblnSelected = value; }
        }

        protected override string ElementName
        {
            get { return "Control"; }
        }

        #endregion

        #region Methods

        /// <summary>The entry registering the whole namespace of this control.</summary>
        public ConfigControlData CreateNamespaceData()
        {
            ConfigControlData objNamespaceData = new ConfigControlData();
            // Example: namespace "My.Controls" and assembly "MyLib" give "My.Controls.*, MyLib".
            objNamespaceData.Type = string.Format("{0}.{1}, {2}", this.Namespace, mcntNamespaceName, this.Assembly);
            return objNamespaceData;
        }

        /// <summary>Whether this namespace entry covers a control.</summary>
        public bool Contains(ConfigControlData objControl)
        {
            // Only a namespace entry can contain anything. Namespaces are compared whole, so a
            // control in a child namespace does not match.
            return this.IsNamespace && objControl != null && objControl.Namespace == this.Namespace && GetShortAssembly(objControl.Assembly) == GetShortAssembly(this.Assembly);
        }

        private static string GetShortAssembly(string strAssembly)
        {
            return VWGHelperMethods.GetAssemblyShortName(strAssembly);
        }

        public override bool Equals(object obj)
        {
            ConfigControlData objControl = obj as ConfigControlData;
            // Assemblies on both sides go through GetShortAssembly instead of being compared as
            // written.
            return objControl != null && objControl.Name == this.Name && objControl.Namespace == this.Namespace && GetShortAssembly(objControl.Assembly) == GetShortAssembly(this.Assembly);
        }

        public override int GetHashCode()
        {
            // Uses only the namespace and name, which equal entries always share, so equal entries
            // hash alike even when their assembly strings differ.
            return (this.Namespace + "." + this.Name).GetHashCode();
        }

        protected override void Load(XmlElement objElement)
        {
            this.Type = GetAttributeValue(objElement, "Type");
        }

        protected override void Save(XmlElement objElement)
        {
            objElement.SetAttribute("Type", this.Type);
        }

        #endregion
    }
}
