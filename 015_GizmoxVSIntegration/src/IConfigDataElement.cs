using System.Xml;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// An entry of the WebGUI section that loads from and saves to its own element.
    /// </summary>
    public interface IConfigDataElement
    {
        /// <summary>The element name of the entry.</summary>
        string Name { get; }

        /// <summary>The element the entry was last loaded from or saved to.</summary>
        XmlElement Element { get; }

        void Load(XmlElement objElement);

        void Save(XmlElement objElement);
    }
}
