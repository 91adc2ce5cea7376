namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a node for a skin resource.
    /// </summary>
    public class CodeProjectTypeResourceNode : CodeProjectNode
    {
        #region Private Members

        private CodeFile mobjFile = null;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Initializes a new instance of the CodeProjectTypeResourceNode class.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="objFile"></param>
        public CodeProjectTypeResourceNode(CodeProjectNode objParent, CodeFile objFile, IReflectorConsole objConsole, IReflectorStorage objStorage)
            : base(objParent, objFile.Name, objConsole, objStorage)
        {
            this.mobjFile = objFile;
        }

        /// <summary>
        /// Gets the image name.
        /// </summary>
        internal override string ImageName
        {
            get
            {
                return "Resource.gif";
            }
        }

        internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            WriteHTMLCollapsableSectionHeader(objWriter, this, "Code", "CodeSection");
            // The colorizer picks a token reader from the file's extension, so the extension
            // decides how this resource is coloured and linked.
            CodeProjectColorizer.WriteHTMLBodyCode(objWriter, this.mobjFile.GetStreamReader(), objCurrentNode, this.mobjFile.Extension);
            CodeProjectNode.WriteHTMLCollapsableSectionFooter(objWriter);
        }

        /// <summary>
        /// Loads the next sub nodes.
        /// </summary>
        /// <returns></returns>
        protected override CodeProjectNode[] LoadNodes()
        {
            List<CodeProjectNode> objNodes = new List<CodeProjectNode>();
            foreach (CodeMember objMember in this.mobjFile.Members)
            {
                objNodes.Add(new CodeProjectTypeMemberNode(this, objMember, Console, Storage));
            }
            return objNodes.ToArray();
        }

        internal override void LoadReferencingNodes(List<CodeProjectNode> objReferencingNodes, CodeProjectNode objOwnerNode, CodeReferenceType enmReferenceType, string strMemberName)
        {
            // A usage node is added once for each matching reference, so a file naming the member
            // twice appears twice.
            foreach (CodeMemberReference objReference in mobjFile.References)
            {
                if (objReference.Type == enmReferenceType)
                {
                    if (objReference.Name == strMemberName)
                    {
                        objReferencingNodes.Add(new CodeProjectTypeMemberUsageNode(objOwnerNode, this, Console, Storage));
                    }
                }
            }
            // This file's members are searched through the type's methods, classes and templates
            // nodes, which hold the same member nodes; searching them here too listed each twice.
        }


        /// <summary>
        /// Gets the owning node url.
        /// </summary>
        /// <param name="objCurrentNode"></param>
        /// <returns></returns>
        internal override string GetNodeOwnerLinkHTML(CodeProjectNode objCurrentNode)
        {
            // A resource is its own owner, so the owner link is the link to this node.
            return GetNodeLinkHTML(objCurrentNode);
        }

        /// <summary>
        /// Dumps this file to the specified stream.
        /// </summary>
        /// <param name="objStream"></param>
        internal void Write(Stream objStream)
        {
            this.mobjFile.Write(objStream);
        }


        /// <summary>
        /// Gets the description for this node.
        /// </summary>
        public override string Description
        {
            get
            {
                return this.mobjFile.Description;
            }
        }

        /// <summary>
        /// Gets the actual file this node represents.
        /// </summary>
        internal string ActualFile
        {
            get
            {
                if (this.Parent != null)
                {
                    // Path is built with a backslash separator; with no parent it falls under
                    // "Files".
                    return string.Format("{0}\\{1}", this.Parent.ProjectPath, this.Name);
                }
                else
                {
                    return string.Format("Files\\{0}", this.Name);
                }
            }
        }

        /// <summary>
        /// Gets the dump node name.
        /// </summary>
        protected override string DumpName
        {
            get
            {
                return "file";
            }
        }

        protected override string ProjectNodeType
        {
            get { return "Resource"; }
        }

        internal override string ProjectPathName
        {
            get
            {
                return string.Format("{0}.Members", base.ProjectPathName);
            }
        }

        internal bool IsImage
        {
            get
            {
                switch (this.mobjFile.Extension)
                {
                    case ".jpg":
                    case ".jpeg":
                    case ".gif":
                    case ".png":
                    case ".bmp":
                        return true;
                }
                return false;
            }
        }

        internal bool IsStyleSheet
        {
            get
            {
                return (this.mobjFile.Extension == ".css");
            }
        }

        internal bool IsScript
        {
            get
            {
                return (this.mobjFile.Extension == ".js");
            }
        }

        internal bool IsMiscellaneous
        {
            get
            {
                // A resource is miscellaneous only when it is not an image, style sheet, template
                // or script.
                return (!IsImage) && (!this.IsStyleSheet) && (!this.IsStyleSheet) && (!this.IsTemplate) && (!this.IsScript);
            }
        }

        internal bool IsTemplate
        {
            get
            {
                // ".xaml" counts as a template here, but the colorizer has no reader for it, so it
                // is shown as plain text.
                return (this.mobjFile.Extension == ".xsl") || (this.mobjFile.Extension == ".xslt") || (this.mobjFile.Extension == ".xaml");
            }
        }

        #endregion Public Members
    }
}
