/*
 * A record whose message names a field and its type's full name, warning that EventArgs-derived
 * values should usually not be stored. It only informs: IsFixable is false, Fix changes nothing
 * and returns false, and such records are grouped under one heading.
 */
using System;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.UI;
using Gizmox.VSIntegration.Dialogs;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	public class FieldEventArgsMessageRecord : ElementMessageRecord
	{
		/// <summary>
		/// Constructs a field event args message record.
		/// </summary>
		/// <param name="objFieldNode"></param>
		internal FieldEventArgsMessageRecord(FieldNode objFieldNode):
			base(objFieldNode, "Field '{0}' is typed '{1}' which inherits EventArgs and in most cases should not be stored.", objFieldNode.Field.Name, objFieldNode.Field.FieldType.FullName)
        {

        }


		/// <summary>
		/// Keeps the base text unchanged.
		/// </summary>
		public override string FixMessage
		{
			get
			{
				return base.FixMessage;
			}
		}
		public override bool IsFixable
		{
			get
			{
				return false;
			}
		}


		protected override bool Fix()
		{
			return false;
		}

		public override string FixGroupingMessage
		{
			get
			{
				return "Fields typed as EventArgs";
			}
		}
	}

}
