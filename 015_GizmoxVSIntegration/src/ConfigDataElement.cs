using System.Xml;
using System.Windows.Forms;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// Base for a node that is read from and written to one XML element of the configuration file.
    /// Subclasses supply the element name and override Load and Save for their own attributes.
    /// </summary>
    public abstract class ConfigDataElement : IConfigDataElement
    {
        #region Members

        /// <summary>
        /// Holds the element last passed to Load or Save through the interface. It stays null until
        /// one of them has run.
        /// </summary>
        private XmlElement mobjElement = null;

        #endregion

        #region Abstract Methods
        protected abstract string ElementName { get; }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Loads the specific form data.
        /// </summary>
        /// <param name="objElement">The element.</param>
        protected virtual void Load(XmlElement objElement)
        {
        }

        /// <summary>
        /// Saves the specific form data.
        /// </summary>
        /// <param name="objElement">The element.</param>
        protected virtual void Save(XmlElement objElement)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Gets the value in the attribute in the specified element.
        /// </summary>
        /// <param name="objElement">The element.</param>
        /// <param name="strAttributeName">Name of the attribute.</param>
        /// <param name="strDefault">The default.</param>
        /// <returns></returns>
        protected string GetAttributeValue(XmlElement objElement, string strAttributeName, string strDefault)
        {
            // A missing attribute gives the default, but an attribute that is present and empty
            // gives an empty string, not the default.
            string strValue = strDefault;

            // A null element is allowed and simply yields the default, so callers need no null
            // check of their own.
            if (objElement != null && objElement.HasAttribute(strAttributeName))
            {
                strValue = objElement.GetAttribute(strAttributeName);
            }

            return strValue;
        }

        /// <summary>
        /// Gets the value in the attribute in the specified element.
        /// </summary>
        /// <param name="objElement">The element.</param>
        /// <param name="strAttributeName">Name of the attribute.</param>
        /// <returns></returns>
        protected string GetAttributeValue(XmlElement objElement, string strAttributeName)
        {
            // A missing attribute is reported as an empty string.
            return GetAttributeValue(objElement, strAttributeName, string.Empty);
        }
        #endregion

        #region IConfigDataElement Methods

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string IConfigDataElement.Name
        {
            get
            {
                return ElementName;
            }
        }

        /// <summary>
        /// Loads the specified XML element.
        /// </summary>
        /// <param name="objElement">The XML element.</param>
        void IConfigDataElement.Load(XmlElement objElement)
        {
            // The element is stored before the virtual Load runs, so an override that reads
            // Element through the interface sees the current node.
            mobjElement = objElement;
            Load(objElement);
        }

        /// <summary>
        /// Saves the specified XML element.
        /// </summary>
        /// <param name="objElement">The XML element.</param>
        void IConfigDataElement.Save(XmlElement objElement)
        {
            // Saving rebinds this object to the target element. After a Save, Element returns the
            // last element written, not the one loaded.
            mobjElement = objElement;
            Save(objElement);
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <value>The element.</value>
        XmlElement IConfigDataElement.Element
        {
            get
            {
                return mobjElement;
            }
        }
        #endregion
    }
}
