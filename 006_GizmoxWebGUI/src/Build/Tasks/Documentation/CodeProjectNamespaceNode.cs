namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a node that represents a namespace in class/Module hierarchy.
    /// </summary>
    public class CodeProjectNamespaceNode : CodeProjectNode
    {
        #region memberFields

        /// <summary>
        /// The types are kept as given and turned into child nodes only when LoadNodes runs.
        /// </summary>
        Type[] marrTypes = null;
        readonly string mstrNodeNamespace = null;
        #endregion


        #region Public methods

        /// <summary>
        /// Initializes a new instance of the CodeProjectNamespaceNode class.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="strNamespace"></param>
        /// <param name="arrTypes"></param>
        public CodeProjectNamespaceNode(CodeProjectNode objParent,string strNamespace, Type[] arrTypes, IReflectorConsole objConsole, IReflectorStorage objStorage)
            :base(objParent, strNamespace,objConsole,objStorage)
        {
            this.mstrNodeNamespace = strNamespace;
            this.marrTypes = arrTypes;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the namespace this node represents.
        /// </summary>
        /// 
        public string NodeNamespace
        {
            get
            {
                return this.mstrNodeNamespace;
            }
        } 

        /// <summary>
        /// Loads subnodes.
        /// </summary>
        /// <returns></returns>
        protected override CodeProjectNode[] LoadNodes()
        {
            List<CodeProjectNode> objNodes = new List<CodeProjectNode>();
            //Add all types
            foreach (Type objType in this.marrTypes)
            {
                // Only types that report themselves as valid get a child node.
                CodeProjectTypeNode objTypeNode = new CodeProjectTypeNode(this, objType, Console, Storage);
                if (objTypeNode.IsValid)
                {
                    objNodes.Add(objTypeNode);
                }
            }
            //Return nodes
            return objNodes.ToArray();
        }

        /// <summary>
        /// Gets the dump node name.
        /// </summary>
        protected override string DumpName
        {
            get
            {
                return "namespace";
            }
        }

        /// <summary>
        /// Gets if this node is a valid node.
        /// This node is a valid node if contains valid nested types.
        /// </summary>
        internal override bool IsValid
        {
            get
            {
                // A namespace with no types loads no nodes and is treated as not valid.
                return this.Nodes.Length > 0;
            }
        }

        /// <summary>
        /// Returns the title for the Html.
        /// </summary>
        protected override string HTMLBodyNodesTitle
        {
            get
            {
                return "Types";
            }
        }

        internal override int ProjectIcon
        {
            // Icon index used by the project output; the template and method grouping nodes use
            // 17.
            get { return 23; }
        }

        protected override string ProjectNodeType
        {
            get { return "Namespace"; }
        }

        /// <summary>
        /// Gets the image name.
        /// </summary>
        internal override string ImageName
        {
            get
            {
                return "Namespace.gif";
            }
        }

        
        #endregion
    }
}
