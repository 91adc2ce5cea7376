/*
 * Groups a skin's method members under one documentation node that renders them as a linked table.
 * Its children come from the resources node through GetMemberNodes with typeof(CodeMethod). The
 * node counts as valid only while that list is non-empty, so a skin with no methods gets no table.
 */
namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    using System.IO;

    /// <summary>
    /// Represents the methods resource of a skin.
    /// </summary>
    internal class CodeProjectTypeMethodsNode : CodeProjectNode
    {
        #region Private Members

        /// <summary>
        /// Source of the method member nodes. It is set once in the constructor and never replaced.
        /// </summary>
        private readonly CodeProjectTypeResourcesNode mobjResources = null;

        #endregion Private Members

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the CodeProjectTypeMethodsNode class.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="objResources"></param>
        public CodeProjectTypeMethodsNode(CodeProjectNode objParent, CodeProjectTypeResourcesNode objResources, IReflectorConsole objConsole, IReflectorStorage objStorage)
            : base(objParent, "Methods", objConsole, objStorage)
        {
            this.mobjResources = objResources;
        }

        /// <summary>
        /// Gets the dump node name.
        /// </summary>
        protected override string DumpName
        {
            get
            {
                return "methods";
            }
        }

        internal override void WriteHTMLBodyAnchors(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            // The anchor's target "MethodsTable" is the id WriteHTMLBody gives its table, so the
            // link jumps to that table.
            this.WriteHTMLAnchor(objWriter, "Methods", "MethodsTable");
        }

        /// <summary>
        /// Gets the image name.
        /// </summary>
        internal override string ImageName
        {
            get
            {
                return "Method.gif";
            }
        }

        internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            // No header, columns or footer are written when there are no methods, so the page gets
            // no empty table.
            if (this.Nodes.Length > 0)
            {
                this.WriteHTMLTableHeader(objWriter, objCurrentNode, this.HTMLBodyNodesTitle, "MethodsTable");
                // Widths for the image, name, owner and description columns, in the same order the
                // titles and cells below use.
                this.WriteHTMLTableColumns(objWriter, 20, 200, 200, 0);
                this.WriteHTMLTableTitles(objWriter, null, "Name", "Owner", "Description");
                foreach (CodeProjectNode objNode in this.Nodes)
                {
                    // Invalid children are skipped. A table can therefore end up with only its
                    // header and footer when no child is valid.
                    if (objNode.IsValid)
                    {
                        this.WriteHTMLTableCells(objWriter, objNode.GetNodeImageHTML(objCurrentNode), objNode.GetNodeLinkHTML(objCurrentNode), objNode.GetNodeOwnerLinkHTML(objCurrentNode), GetHTMLTextOrMissingDocumentation(objNode.Description));
                    }
                }
                base.WriteHTMLTableFooter(objWriter);
            }
        }

        /// <summary>
        /// Loads the next sub nodes.
        /// </summary>
        /// <returns></returns>
        protected override CodeProjectNode[] LoadNodes()
        {
            // The list is used exactly as the resources node returns it for typeof(CodeMethod).
            // Nothing is filtered or sorted here.
            return this.mobjResources.GetMemberNodes(typeof(CodeMethod));
        }

        /// <summary>
        /// Gets the description for this node.
        /// </summary>
        public override string Description
        {
            get 
            { 
                return "Methods exposed by this skin.";
            }
        }

        internal override int ProjectIcon
        {
            get { return 17; }
        }

        /// <summary>
        /// Returns the title for the Html.
        /// </summary>
        protected override string HTMLBodyNodesTitle
        {
            get
            {
                return "Methods";
            }
        }

        internal override bool IsValid
        {
            get
            {
                // Valid only when at least one method node exists, which is the same check
                // WriteHTMLBody makes before writing its table.
                return this.Nodes.Length > 0;
            }
        }

        internal override bool IsGroupingNode
        {
            get
            {
                //Method node is only a grouping node.
                return true;
            }
        }
        #endregion Public Methods
    }
}
