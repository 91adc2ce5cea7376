/*
 * An error record for a type that inherits System.MarshalByRefObject, which the messages say
 * cannot go into session state. It is never applied automatically. The constructor message uses
 * the short type name. The report links the type through a TypeNode when one is found and
 * otherwise writes that base message.
 */
using System;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.UI;
using Gizmox.VSIntegration.Dialogs;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using System.Xml;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	public class MarshalByRefObjectTypeErrorRecord : ElementErrorRecord
	{
		public MarshalByRefObjectTypeErrorRecord(TypeNode objElementNode)
			: base(objElementNode, "Type '{0}' inherits System.MarshalByRefObject and cannot be serialized in session state.", objElementNode.Type.Name)
		{
			
		}
		internal override void WriteReportMessage(SerializationReport objReport, XmlTextWriter objXmlWriter)
		{
			// A null result from the lookup selects the base message, so a report entry is written
			// either way.
			TypeNode objTypeNode = TypeNode.TryGetTypeNode(this.ElementNode.TypeElementNode);
			if (objTypeNode != null)
			{
				objXmlWriter.WriteString("Type ");
				objReport.WriteTypeReference(objXmlWriter, objTypeNode, false);
				objXmlWriter.WriteString(" inherits System.MarshalByRefObject and cannot be serialized in session state.");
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
				return "Types that inherit System.MarshalByRefObject and cannot be serialized in session state.";
			}
		}
		public override bool IsFixable
		{
			get
			{
				return false;
			}
		}

		public override string FixMessage
		{
			get
			{
				// Uses the short Name, matching the constructor message.
				return String.Format("Type '{0}' inherits System.MarshalByRefObject and cannot be refactored automaticly.", this.ElementNode.Type.Name);
			}
		}
	}
}
