/*
 * An error record for an IContainer field, and the only field record here that can be applied
 * automatically: Fix asks the field node to mark itself non-serialized. In the report, the type is
 * written as a linked type reference when a TypeNode can be found. Otherwise the plain base
 * message is written.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using EnvDTE80;
using EnvDTE;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using Gizmox.VSIntegration.PropertyPages;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
#pragma warning disable 1591 // Ignore missing xml comment documentation
	public class IContainerFieldErrorRecord : ElementErrorRecord
	{
		public IContainerFieldErrorRecord(FieldNode objElementNode)
			: base(objElementNode, "Field '{0}' of type '{1}' is an IContainer field that is usually unserializable and not required in runtime.", objElementNode.Field.Name, objElementNode.Field.DeclaringType.FullName)
		{
		}

		internal override void WriteReportMessage(SerializationReport objReport, XmlTextWriter objXmlWriter)
		{
			// TryGetTypeNode can return null. Only then is the base message written, so the report
			// gets a message in both cases.
			TypeNode objTypeNode = TypeNode.TryGetTypeNode(this.ElementNode.TypeElementNode);
			if (objTypeNode != null)
			{
				objXmlWriter.WriteString(String.Format("Field '{0}' of type ", this.FieldNode.Field.Name));
				objReport.WriteTypeReference(objXmlWriter, objTypeNode, false);
				objXmlWriter.WriteString(" is an IContainer field that is usually unserializable and not required in runtime.");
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
				return "Fields that are typed as IContainer which is usually unserializable and not required in runtime.";
			}
		}

		public override string FixMessage
		{
			get
			{
				// Names the field's declaring type, the same type the constructor message uses.
				return String.Format("Field '{0}' of type '{1}' is an IContainer field and will be marked as non serialized.", this.FieldNode.Field.Name, this.FieldNode.Field.DeclaringType.FullName);
			}
		}
		public override bool IsFixable
		{
			get
			{
				return true;
			}
		}

		protected override bool Fix()
		{
			// Passes on the result of MarkNonSerialized unchanged.
			return this.FieldNode.MarkNonSerialized();
		}

		/// <summary>
		/// The only constructor takes a FieldNode, so this cast holds as long as ElementNode is
		/// still the node that was passed in.
		/// </summary>
		private FieldNode FieldNode
		{
			get
			{
				return (FieldNode)this.ElementNode;
			}
		}

	}
#pragma warning restore 1591 // Ignore missing xml comment documentation
}
