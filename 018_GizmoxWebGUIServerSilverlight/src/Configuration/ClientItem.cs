using System.Xml;

namespace Gizmox.WebGUI.Server.Silverlight.Configuration
{
    /// <summary>
    /// ClientItem Class
    /// </summary>
    public class ClientItem
    {
        private XmlNode m_objNode;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientItem(XmlNode objNode)
        {
            m_objNode = objNode;
        }

        /// <summary>
        /// Gets the value of the named attribute, or an empty string.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string this[string name]
        {
            get
            {
                // Throws when the node has no attribute collection, as non-element nodes do.
                XmlNode objNode = m_objNode.Attributes.GetNamedItem(name);
                if (objNode != null)
                {
                    return objNode.Value;
                }

                // A missing attribute gives an empty string rather than null, so callers need no
                // null check.
                return string.Empty;
            }
        }
    }

    public class ClientAssembly : ClientItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ClientAssembly(XmlNode objNode)
            : base(objNode)
        {
        }

        public string Name
        {
            get
            {
                return this["name"];
            }
        }
    }
}
