namespace Gizmox.VSIntegration
{
    using System.Xml;

    /// <summary>
    /// Config meta data
    /// </summary>
    public class ConfigMetaDataData : ConfigDataElement
    {
        private string mstrName = string.Empty;
        private string mstrContent = string.Empty;
        private string mstrHttpEquiv = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigMetaDataData"/> class.
        /// </summary>
        public ConfigMetaDataData()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigMetaDataData"/> class.
        /// </summary>
        /// <param name="objConfigMetaDataData">The obj config meta data data.</param>
        public ConfigMetaDataData(ConfigMetaDataData objConfigMetaDataData)
        {
            // A null source leaves every field at its empty-string default.
            if (objConfigMetaDataData != null)
            {
                this.Name = objConfigMetaDataData.Name;
                this.Content = objConfigMetaDataData.Content;
                this.HttpEquiv = objConfigMetaDataData.HttpEquiv;
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content
        {
            get { return mstrContent; }
            set { mstrContent = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return mstrName; }
            set { mstrName = value; }
        }

        /// <summary>
        /// Gets or sets the http-equiv value.
        /// </summary>
        /// <value>The http-equiv value.</value>
        public string HttpEquiv
        {
            get { return mstrHttpEquiv; }
            set { mstrHttpEquiv = value; }
        }

        /// <summary>
        /// Gets the element name.
        /// </summary>
        /// <value>The name of the element.</value>
        protected override string ElementName
        {
            get
            {
                return "Meta";
            }
        }

        /// <summary>
        /// Determines whether the specified object holds the same meta data.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        public override bool Equals(object obj)
        {
            // All three fields must be equal; GetHashCode is not overridden to match.
            ConfigMetaDataData metaData = obj as ConfigMetaDataData;
            if (metaData != null)
            {
                return metaData.Name == this.Name && metaData.Content == this.Content && metaData.HttpEquiv == this.HttpEquiv;
            }
            return false;
        }

        /// <summary>
        /// Loads the specified obj element.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        protected override void Load(XmlElement objElement)
        {
            if (objElement != null)
            {
                // The XML attribute name is "Http-Equiv" with a hyphen, while the property is
                // named HttpEquiv.
                this.Name = GetAttributeValue(objElement, "Name");
                this.Content = GetAttributeValue(objElement, "Content");
                this.HttpEquiv = GetAttributeValue(objElement, "Http-Equiv");
            }
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        internal void LoadMetaData(XmlElement objElement)
        {
            this.Load(objElement);
        }

        /// <summary>
        /// Saves the XML.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        internal void SaveMetaData(XmlElement objElement)
        {
            this.Save(objElement);
        }
        /// <summary>
        /// Saves the specified obj element.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        protected override void Save(XmlElement objElement)
        {
            if (objElement != null)
            {
                // Empty or null values are left out of the XML, so empty and absent values are the
                // same after a save and reload.
                if (!string.IsNullOrEmpty(Name))
                {
                    objElement.SetAttribute("Name", Name);
                }

                if (!string.IsNullOrEmpty(Content))
                {
                    objElement.SetAttribute("Content", Content);
                }

                if (!string.IsNullOrEmpty(HttpEquiv))
                {
                    objElement.SetAttribute("Http-Equiv", HttpEquiv);
                }
            }
        }
    }
}
