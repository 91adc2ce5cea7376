/*
 * A warning for a field typed as object that is never applied automatically. Unlike the interface
 * and IContainer records, it does not override the report output, so the report uses the base
 * message built from the field name and the field type's full name.
 */
using System;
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
	public class ObjectFieldWarningRecord : ElementWarningRecord
	{
		public ObjectFieldWarningRecord(FieldNode objElementNode)
			: base(objElementNode, "Field '{0}' of type '{1}' is an object and might be unserializable in runtime.", objElementNode.Field.Name, objElementNode.Field.FieldType.FullName)
		{

		}

		public override string FixGroupingMessage
		{
			get
			{
				return "Fields that are typed as object and might be unserializable in runtime.";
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
				// Names the declaring type in its second slot, where the constructor message puts
				// the field type.
				return String.Format("Field '{0}' of type '{1}' is typed as '{2}' which is an object, might be unserializable in runtime and cannot be refactored.", this.FieldNode.Field.Name, this.FieldNode.Field.DeclaringType.FullName, this.FieldNode.Field.FieldType.FullName);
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
