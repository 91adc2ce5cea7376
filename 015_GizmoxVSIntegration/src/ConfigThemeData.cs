namespace Gizmox.VSIntegration
{
    using System;
    using System.ComponentModel;
    using System.Xml;

    /// <summary>
    /// Config Theme Data
    /// </summary>
    public class ConfigThemeData : ConfigTypeData
    {
        private bool mblnSelected = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigThemeData"/> class.
        /// </summary>
        public ConfigThemeData()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigThemeData"/> class.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        public ConfigThemeData(Type objType)
        {
            if (objType != null)
            {
                Load(objType.AssemblyQualifiedName);
            }
        }

        /// <summary>
        /// Gets or sets if this theme is selected.
        /// </summary>
        /// <value><c>true</c> if this theme is selected; otherwise, <c>false</c>.</value>
        [Bindable(true)]
        public bool Selected
        {
            get { return mblnSelected; }
            set { mblnSelected = value; }
        }

        public override bool Equals(object objConfigThemeData)
        {
            // A null argument fails the type check, so only the Type value is compared.
            if (objConfigThemeData is ConfigThemeData && objConfigThemeData != null)
            {
                return this.Type == ((ConfigThemeData)objConfigThemeData).Type;
            }
            return false;
        }

        /// <summary>
        /// Gets the element name.
        /// </summary>
        /// <value>The name of the element.</value>
        protected override string ElementName
        {
            get
            {
                return "Theme";
            }
        }

        /// <summary>
        /// Saves the specified obj element.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        protected override void Save(XmlElement objElement)
        {
            objElement.SetAttribute("Name", this.Name);
            objElement.SetAttribute("Type", this.Type);

            // The selected theme is stored as a Selected attribute on the parent element and holds
            // the theme's Name, so it depends on theme names being unique.
            if (Selected && objElement.ParentNode != null && objElement.ParentNode is XmlElement)
            {
                ((XmlElement)objElement.ParentNode).SetAttribute("Selected", this.Name);
            }
        }

        /// <summary>
        /// Loads the specified obj element.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        protected override void Load(XmlElement objElement)
        {
            this.Type = objElement.GetAttribute("Type");
            this.Name = objElement.GetAttribute("Name");

            if (objElement.ParentNode != null && objElement.ParentNode is XmlElement)
            {
                // When no theme matches, GetAttribute returns an empty string and Selected stays
                // false unless Name is also empty.
                Selected = ((XmlElement)objElement.ParentNode).GetAttribute("Selected") == Name;
            }

        }
    }
}
