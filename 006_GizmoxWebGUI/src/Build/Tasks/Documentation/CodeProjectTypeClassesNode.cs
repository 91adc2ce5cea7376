namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	using System.IO;

	/// <summary>
	/// A project node that renders a type classes section
	/// </summary>
	internal class CodeProjectTypeClassesNode : CodeProjectNode
	{
		/// <summary>
		/// Shared with the sibling methods and templates nodes of the same type. This node takes
		/// only its CodeClass members.
		/// </summary>
		private readonly CodeProjectTypeResourcesNode mobjResources = null;

		//Creates a new instance
		public CodeProjectTypeClassesNode(CodeProjectNode objParent, CodeProjectTypeResourcesNode objResources, IReflectorConsole objConsole, IReflectorStorage objStorage)
			: base(objParent, "Classes", objConsole, objStorage)
		{
			mobjResources = objResources;
		}

		#region Properties

		/// <summary>
		/// The image name.
		/// </summary>
		internal override string ImageName
		{
			get { return "Class.gif"; }
		}

		/// <summary>
		/// File name suffix
		/// </summary>
		protected override string DumpName
		{
			get
			{
				return "classes";
			}
		}

		#endregion

		#region HTML

		/// <summary>
		/// Render the html content
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		internal override void WriteHTMLBodyAnchors(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			//Render anchor
			WriteHTMLAnchor(objWriter, "Classes", "ClassesTable");
		}

		/// <summary>
		/// Render the html content
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			//Check if we have any content
			if (this.Nodes.Length > 0)
			{
				//Write Section header
				WriteHTMLTableHeader(objWriter, objCurrentNode, this.HTMLBodyNodesTitle, "ClassesTable");
				//Write columns
				base.WriteHTMLTableColumns(objWriter, 20, 200, 200, 0);
				//Write titles
				base.WriteHTMLTableTitles(objWriter, null, "Name", "Owner", "Description");

				//Iterate items
				foreach (CodeProjectNode objNode in this.Nodes)
				{
					//Verify node is valid
					if (objNode.IsValid)
					{
						//Write content
						base.WriteHTMLTableCells(objWriter, objNode.GetNodeImageHTML(objCurrentNode), objNode.GetNodeLinkHTML(objCurrentNode), objNode.GetNodeOwnerLinkHTML(objCurrentNode), GetHTMLTextOrMissingDocumentation(objNode.Description));
					}
				}

				//Write Section footer
				WriteHTMLTableFooter(objWriter);
			}
		}

		#endregion

		/// <summary>
		/// Gets the tree node subnodes
		/// </summary>
		/// <returns></returns>
		protected override CodeProjectNode[] LoadNodes()
		{
			// Only resource members of type CodeClass become class entries.
			return mobjResources.GetMemberNodes(typeof(CodeClass));
		}

		/// <summary>
		/// Override this property to return a node description
		/// </summary>
		public override string Description
		{
			get
			{
				return "Methods exposed by this skin.";
			}
		}

		#region CodeProjectNode Members

		/// <summary>
		/// Returns the project icon
		/// </summary>
		internal override int ProjectIcon
		{
			get
			{
				return 17;
			}
		}

		/// <summary>
		/// Gets the html title of the nodes section
		/// </summary>
		protected override string HTMLBodyNodesTitle
		{
			// Used as the table header. The table has four columns, widths 20, 200, 200 and 0, and
			// the image column gets no title.
			get
			{
				return "Classes";
			}
		}

		/// <summary>
		/// Gets whether the node is valid.
		/// </summary>
		internal override bool IsValid
		{
			get
			{
				// An empty classes node is invalid, and it writes no table since WriteHTMLBody
				// skips it when there are no nodes.
				return this.Nodes.Length > 0;
			}
		}

		#endregion
	}
}
