namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    public class FolderNode : ElementNode
    {
		private readonly string mstrIcon;

        public FolderNode(ElementNode objParent, string strName,string strIcon) : base(objParent, strName)
        {
            mstrIcon = strIcon;
        }

		/// <summary>
		/// Gets the image representing this node.
		/// </summary>
		public override string Icon
        {
            get
            {
                return mstrIcon;
            }
        }

		/// <summary>
		/// Gets tree node sort priority.
		/// </summary>
		/// <value>The node priority.</value>
		/// <remarks>Gets sort the priority between 1 (top) and 255 (bottom).</remarks>
		public override int NodePriority
		{
			get
			{
				// Priority 1 places folders above other nodes.
				return 1;
			}
		}

		/// <summary>
		/// An empty folder is hidden, and a non-empty one uses the base visibility rules.
		/// </summary>
		internal override ElementNodeVisibility GetNodeVisibility()
		{
			if (NodeCount > 0)
			{
				return base.GetNodeVisibility();
			}
			else
			{
				return ElementNodeVisibility.None;
			}
		}
	
	}
}
