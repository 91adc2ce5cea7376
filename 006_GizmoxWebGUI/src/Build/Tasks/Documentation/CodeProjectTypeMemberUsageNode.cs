namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// A use of a member by another member or by a resource; it links to the using node's page
	/// and has no page of its own.
	/// </summary>
	public class CodeProjectTypeMemberUsageNode : CodeProjectNode
	{
		/// <summary>
		/// The member or resource node using the owner.
		/// </summary>
		private readonly CodeProjectNode mobjUsingNode = null;

		/// <summary>
		/// Creates a usage of the owner node by the using node.
		/// </summary>
		/// <param name="objOwnerNode">The member used.</param>
		/// <param name="objUsingNode">The member or resource node using it.</param>
		/// <param name="objConsole"></param>
		/// <param name="objStorage"></param>
		public CodeProjectTypeMemberUsageNode(CodeProjectNode objOwnerNode, CodeProjectNode objUsingNode, IReflectorConsole objConsole, IReflectorStorage objStorage)
			: base(objOwnerNode, objUsingNode.Name, objConsole, objStorage)
		{
			mobjUsingNode = objUsingNode;
		}

		/// <summary>
		/// Gets whether a member uses the owner.
		/// </summary>
		internal bool IsMember
		{
			get { return mobjUsingNode is CodeProjectTypeMemberNode; }
		}

		/// <summary>
		/// Gets whether a resource uses the owner.
		/// </summary>
		internal bool IsResource
		{
			get { return mobjUsingNode is CodeProjectTypeResourceNode; }
		}

		internal override bool IsLinkNode
		{
			get { return true; }
		}

		internal override string ProjectFile
		{
			get { return mobjUsingNode.ProjectFile; }
		}

		internal override string ImageName
		{
			get { return mobjUsingNode.ImageName; }
		}

		internal override string DisplayName
		{
			get { return mobjUsingNode.DisplayName; }
		}

		public override string Description
		{
			get { return mobjUsingNode.Description; }
		}

		internal override string GetNodeOwnerLinkHTML(CodeProjectNode objCurrentNode)
		{
			return mobjUsingNode.GetNodeOwnerLinkHTML(objCurrentNode);
		}

		protected override string DumpName
		{
			get { return "usage"; }
		}
	}
}
