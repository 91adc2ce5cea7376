/*
 * Holds a parameter's description, built up from pushed text, and writes it as an XML param
 * element named after the parameter.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    public class CodeParameter: CodeElement
    {
		internal CodeParameter(string strName,int intCodeLine)
            :base(strName,intCodeLine)
		{
		}

        internal override void Dump(XmlTextWriter objWriter)
        {
            objWriter.WriteStartElement("param");
            objWriter.WriteAttributeString("name", Name);
            objWriter.WriteString(Description);
            objWriter.WriteEndElement();
        }

        internal override void Push(string strDefinition)
        {
            // Fragments join with no separator, in call order.
            Description += strDefinition;
        }
    }
}
