namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    using System.IO;

    /// <summary>
    /// Represents the templates resource of a skin.
    /// </summary>
    internal class CodeProjectTypeTemplatesNode : CodeProjectNode
    {
        #region Private Members

        private readonly CodeProjectTypeResourcesNode mobjResources = null;

        #endregion Private Members

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the CodeProjectTypeTemplatesNode class.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="objResources"></param>
        /// <param name="objConsole"></param>
        /// <param name="objStorage"></param>
        public CodeProjectTypeTemplatesNode(CodeProjectNode objParent, CodeProjectTypeResourcesNode objResources, IReflectorConsole objConsole, IReflectorStorage objStorage)
            : base(objParent, "Templates", objConsole, objStorage)
        {
            this.mobjResources = objResources;
        }

        /// <summary>
        /// Gets the image name.
        /// </summary>
        internal override string ImageName
        {
            get
            {
                return "Template.gif";
            }
        }

        /// <summary>
        /// Gets the dump node name.
        /// </summary>
        protected override string DumpName
        {
            get
            {
                // This uses the same dump name as the methods group, so both show as "methods"
                // elements in the dump.
                return "methods";
            }
        }

        /// <summary>
        /// Loads the next sub nodes.
        /// </summary>
        /// <returns></returns>
        protected override CodeProjectNode[] LoadNodes()
        {
            // The child nodes are the skin's resource members that are templates; the resources
            // node does the filtering.
            return this.mobjResources.GetMemberNodes(typeof(CodeTemplate));
        }

        /// <summary>
        /// Gets the description for this node.
        /// </summary>
        public override string Description
        {
            get 
            { 
                return "Templates exposed by this skin.";
            }
        }

        /// <summary>
        /// Returns the title for the Html.
        /// </summary>
        protected override string HTMLBodyNodesTitle
        {
            get
            {
                return "Templates";
            }
        }

        internal override void WriteHTMLBodyAnchors(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            this.WriteHTMLAnchor(objWriter, "Templates", "TemplatesTable");
        }

        internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            // Nothing at all is written, not even the header, when the skin has no templates.
            if (this.Nodes.Length > 0)
            {
                this.WriteHTMLTableHeader(objWriter, objCurrentNode, this.HTMLBodyNodesTitle, "TemplatesTable");
                this.WriteHTMLTableColumns(objWriter, 20, 200, 200, 0);
                this.WriteHTMLTableTitles(objWriter, null, "Name", "Owner", "Description");
                foreach (CodeProjectNode objNode in this.Nodes)
                {
                    // Invalid children are skipped, but the table header is still written whenever
                    // any child exists, so it may end up with no rows.
                    if (objNode.IsValid)
                    {
                        this.WriteHTMLTableCells(objWriter, objNode.GetNodeImageHTML(objCurrentNode), objNode.GetNodeLinkHTML(objCurrentNode), objNode.GetNodeOwnerLinkHTML(objCurrentNode), GetHTMLTextOrMissingDocumentation(objNode.Description));
                    }
                }
                base.WriteHTMLTableFooter(objWriter);
            }
        }

        

        internal override int ProjectIcon
        {
            get { return 17; }
        }

        internal override bool IsValid
        {
            get
            {
                // A templates group with no templates is not valid, so its owner can leave it out.
                return this.Nodes.Length > 0;
            }
        }

        internal override bool IsGroupingNode
        {
            get
            {
                //Template node is only a grouping node.
                return true;
            }
        }
        #endregion Public Methods
    }
}
