/*
 * An error record for a type without the serializable marking. It can be applied only while the
 * node is unlocked, and Fix then adds the marking through TypeNode.MarkSerializable. The report
 * links the type when a TypeNode is found and otherwise writes the base message.
 */
using System;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.UI;
using Gizmox.VSIntegration.Dialogs;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using System.Xml;



#pragma warning disable 1591 // Ignore missing xml comment documentation
namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	public class NonSerializableTypeErrorRecord : ElementErrorRecord
	{
		public NonSerializableTypeErrorRecord(TypeNode objElementNode)
			: base(objElementNode, "Type '{0}' is not marked as serializable.", objElementNode.Type.Name)
		{
			
		}

		internal override void WriteReportMessage(SerializationReport objReport, XmlTextWriter objXmlWriter)
		{
			TypeNode objTypeNode = TypeNode.TryGetTypeNode(this.ElementNode.TypeElementNode);
			if (objTypeNode != null)
			{
				objXmlWriter.WriteString("Type ");
				objReport.WriteTypeReference(objXmlWriter, objTypeNode, false);
				objXmlWriter.WriteString(" is not marked as serializable.");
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
				return "Types which are not marked as serializable.";
			}
		}
		public override bool IsFixable
		{
			get
			{
				// Follows the node's lock state, so a type on a locked node is listed but not
				// offered for change.
				return this.ElementNode.IsLocked == false;
			}
		}

		public override string FixMessage
		{
			get
			{
				// Uses the full name, while the constructor message uses the short Name.
				return String.Format("Type '{0}' will be added a serializable attribute.", this.ElementNode.Type.FullName);
			}
		}
		protected override bool Fix()
		{
			// Fix checks the cast and the lock again instead of relying on IsFixable. It returns
			// false for a node that is not a TypeNode or is locked, and otherwise returns the
			// result of MarkSerializable.
			TypeNode objTypeNode = this.ElementNode as TypeNode;
			if (objTypeNode != null)
			{
				if (objTypeNode.IsLocked == false)
				{
					return objTypeNode.MarkSerializable();
				}
			}
			return false;
		}
	}
}
#pragma warning restore 1591 // Ignore missing xml comment documentation
