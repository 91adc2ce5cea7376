using System.Xml;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// A resource included in every page (Includes/Include, attributes Source, SourceType and
    /// IncludeType).
    /// </summary>
    public class ConfigIncludeData : ConfigDataElement
    {
        #region Members

        private string mstrSource = string.Empty;
        private string mstrSourceType = "Url";
        private string mstrIncludeType = "Script";

        #endregion

        #region Properties

        /// <summary>The url or resource name of the include.</summary>
        public string Source
        {
            get { return mstrSource; }
            set { mstrSource = value; }
        }

        /// <summary>How the source is found (Url, Resource).</summary>
        public string SourceType
        {
            get { return mstrSourceType; }
            set { mstrSourceType = value; }
        }

        /// <summary>What is included (Script, Style).</summary>
        public string IncludeType
        {
            get { return mstrIncludeType; }
            set { mstrIncludeType = value; }
        }

        protected override string ElementName
        {
            get { return "Include"; }
        }

        #endregion

        #region Methods

        protected override void Load(XmlElement objElement)
        {
            mstrSource = GetAttributeValue(objElement, "Source");
            mstrSourceType = GetAttributeValue(objElement, "SourceType", "Url");
            mstrIncludeType = GetAttributeValue(objElement, "IncludeType", "Script");
        }

        protected override void Save(XmlElement objElement)
        {
            objElement.SetAttribute("Source", mstrSource);
            objElement.SetAttribute("SourceType", mstrSourceType);
            objElement.SetAttribute("IncludeType", mstrIncludeType);
        }

        #endregion
    }
}
