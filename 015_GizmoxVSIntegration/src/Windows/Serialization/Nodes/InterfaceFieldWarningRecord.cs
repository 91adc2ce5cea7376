/*
 * A warning for a field whose messages describe its type as an interface. It is never applied
 * automatically. The constructor's plain message names the field, its declaring type and its field
 * type. The report version replaces both type names with links, which needs a TypeNode for the
 * field's type and one for the element. If either is missing, the plain message is written
 * instead.
 */
using System;
using System.Xml;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using Gizmox.VSIntegration.Windows.Serialization.UI;
using Gizmox.VSIntegration.Dialogs;
using EnvDTE80;
using EnvDTE;
using Gizmox.VSIntegration.PropertyPages;
using System.Windows.Forms;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.OLE.Interop;



#pragma warning disable 1591 // Ignore missing xml comment documentation
namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	public class InterfaceFieldWarningRecord : ElementWarningRecord
	{
		public InterfaceFieldWarningRecord(FieldNode objElementNode)
			: base(objElementNode, "Field '{0}' of type '{1}' is typed as '{2}' which is an interface, might be unserializable in runtime and cannot be refactored.", objElementNode.Field.Name, objElementNode.Field.DeclaringType.FullName, objElementNode.Field.FieldType.FullName)
		{

		}

		internal override void WriteReportMessage(SerializationReport objReport, XmlTextWriter objXmlWriter)
		{
			// One lookup starts from the field's type node and the other from this record's own
			// element node. The report links both results.
			TypeNode objFieldTypeNode = TypeNode.TryGetTypeNode(this.FieldNode.FieldTypeNode);
			TypeNode objTypeNode = TypeNode.TryGetTypeNode(this.ElementNode);
			// If either lookup returns null, the whole message falls back to the base text instead
			// of mixing linked and plain type names.
			if ((objFieldTypeNode != null) && (objTypeNode != null))
			{
				objXmlWriter.WriteString(String.Format("Field '{0}' of type ", this.FieldNode.Field.Name));
				objReport.WriteTypeReference(objXmlWriter, objTypeNode, false);
				objXmlWriter.WriteString(" is typed as ");
				objReport.WriteTypeReference(objXmlWriter, objFieldTypeNode, false);
				objXmlWriter.WriteString(" which is an interface, might be unserializable in runtime and cannot be refactored.");
			}
			else
			{
				base.WriteReportMessage(objReport, objXmlWriter);
			}
		}
		public override string FixGroupingMessage
		{
			get
			{
				return "Fields which are typed as object, might be unserializable in runtime and cannot be refactored.";
			}
		}
		public override bool IsFixable
		{
			get
			{
				// Always false, so the field is listed but never changed automatically.
				return false;
			}
		}

		public override string FixMessage
		{
			get
			{
				return String.Format("Field '{0}' of type '{1}' is typed as '{2}' which is an interface and might be unserializable in runtime.", this.FieldNode.Field.Name, this.FieldNode.Field.DeclaringType.FullName, this.FieldNode.Field.FieldType.FullName);
			}
		}

		/// <summary>
		/// The only constructor takes a FieldNode, so this cast holds as long as ElementNode is
		/// still that node.
		/// </summary>
		private FieldNode FieldNode
		{
			get
			{
				return (FieldNode)this.ElementNode;
			}
		}
	}
}
#pragma warning restore 1591 // Ignore missing xml comment documentation
