namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using EnvDTE;
    using Gizmox.VSIntegration.Windows.Serialization.Nodes;

    /// <summary>
    /// Tree view of serialization nodes whose top-level entries follow the add, remove and refresh
    /// events of a single SolutionNode root.
    /// </summary>
    public class SerializationTree : TreeView
    {

        /// <summary>
        /// The root is created once in the constructor and never replaced, so the event
        /// subscriptions made there stay valid for the life of the control.
        /// </summary>
        private SolutionNode mobjRoot = null;
        private bool mblnShowUIOnly = false;
        private bool mblnShowNonSerializableOnly = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializationTree"/> class.
        /// </summary>
        public SerializationTree()
        {
            this.mobjRoot = new SolutionNode();

            this.mobjRoot.NodeAdded += OnNodeAdded;
            this.mobjRoot.NodeRemoved += OnNodeRemoved;
            this.mobjRoot.NodeRefreshed += OnNodeRefreshed;

            // Storing the expanded state on both expand and collapse lets RestoreExpanded bring
            // back the same shape when a node is added again.
            this.AfterExpand += OnSerializationTreeAfterExpand;
            this.AfterCollapse += OnSerializationTreeAfterCollapse;
        }

        /// <summary>
        /// Called on control collapsed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void OnSerializationTreeAfterCollapse(object sender, TreeViewEventArgs e)
        {
            SerializationNode objSerializationNode = e.Node as SerializationNode;

            if (objSerializationNode != null)
            {
                objSerializationNode.StoreExpaned();
            }

        }

        /// <summary>
        /// Called on control expanded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void OnSerializationTreeAfterExpand(object sender, TreeViewEventArgs e)
        {
            SerializationNode objSerializationNode = e.Node as SerializationNode;

            if (objSerializationNode != null)
            {
                objSerializationNode.StoreExpaned();
            }
        }

        /// <summary>
        /// Sets the filters.
        /// </summary>
        /// <param name="blnShowUIOnly">if set to <c>true</c> [BLN show UI only].</param>
        /// <param name="blnShowNonSerializableOnly">if set to <c>true</c> [BLN show non serializable only].</param>
        public void SetFilters(bool blnShowUIOnly, bool blnShowNonSerializableOnly)
        {
            // The filters only affect nodes created after this call; nodes already in the tree
            // keep the filters they were built with.
            mblnShowNonSerializableOnly = blnShowNonSerializableOnly;
            mblnShowUIOnly = blnShowUIOnly;
        }

        /// <summary>
        /// Called on expand.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewCancelEventArgs"/> instance containing the event data.</param>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);

            // A single ConsoleEmptyNode child is a placeholder for children not yet loaded;
            // anything else means the children are already present, so loading happens at most
            // once per placeholder.
            if (e.Node.Nodes.Count == 1)
            {
                if (e.Node.Nodes[0] is ConsoleEmptyNode)
                {
                    // The status text is cleared right after loading; if LoadNodes throws, the
                    // loading message stays.
                    SerializationWindow.SetStatus("Loading '{0}' nodes.", e.Node.Text);
                    ((SerializationNode)e.Node).LoadNodes();
                    SerializationWindow.SetStatus();
                }
            }
        }

        /// <summary>
        /// Called on node refreshed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNodeArgs"/> instance containing the event data.</param>
        private void OnNodeRefreshed(object sender, ElementNodeArgs e)
        {
            // Only top-level tree nodes are searched, so an element that has no top-level node is
            // ignored.
            SerializationNode objNode = this.GetNode(e.Node);
            if (objNode != null)
            {
                objNode.Refresh();
            }
        }

        /// <summary>
        /// Called on node removed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNodeArgs"/> instance containing the event data.</param>
        private void OnNodeRemoved(object sender, ElementNodeArgs e)
        {
            SerializationNode objNode = this.GetNode(e.Node);
            if (objNode != null)
            {
                this.Nodes.Remove(objNode);
            }
        }

        /// <summary>
        /// Called on node added.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNodeArgs"/> instance containing the event data.</param>
        private void OnNodeAdded(object sender, ElementNodeArgs e)
        {
            AssemblyNode objAssemblyNode = e.Node as AssemblyNode;

            if (objAssemblyNode != null)
            {
                // Non-dynamic assemblies are skipped, so GetNode finds no node for them and later
                // refresh or remove events for them do nothing.
                if (!objAssemblyNode.IsDynamic)
                {
                    // Ignoring the none-dynamic assemblies in order to reduce the tree size
                    return;
                }
            }

            // The current filter values are captured when the node is created.
            SerializationNode objNode = new SerializationNode(e.Node, false, mblnShowUIOnly, mblnShowNonSerializableOnly);

            this.Nodes.Add(objNode);

            // The node must already be in the tree before its expanded state is restored.
            objNode.RestoreExpanded();
        }

        /// <summary>
        /// Adds the specified assembly to the tree.
        /// </summary>
        /// <param name="objAssembly">The assembly.</param>
        /// <param name="objProject">The project.</param>
        /// <param name="objAllAssemblies">All assemblies.</param>
        /// <param name="blnShowUIOnly">if set to <c>true</c> [BLN show UI only].</param>
        /// <param name="blnShowNonSerializableOnly">if set to <c>true</c> [BLN show non serializable only].</param>
        internal void Add(Assembly objAssembly, Project objProject, List<Assembly> objAllAssemblies, bool blnShowUIOnly, bool blnShowNonSerializableOnly)
        {
            // The assembly being added is left out of the list of other assemblies passed to the
            // root; every other entry is kept, including duplicates.
            List<Assembly> objFilteredAssemblies = new List<Assembly>();
            foreach (Assembly objFilterAssembly in objAllAssemblies)
            {
                if (objFilterAssembly != objAssembly)
                {
                    objFilteredAssemblies.Add(objFilterAssembly);
                }
            }

            this.mobjRoot.Add(objAssembly, objProject, objFilteredAssemblies.ToArray());
        }

        /// <summary>
        /// Refreshes the specified assembly.
        /// </summary>
        /// <param name="objAssembly">The assembly.</param>
        internal void Refresh(Assembly objAssembly)
        {
            mobjRoot.Refresh(objAssembly);
        }

        /// <summary>
        /// Deletes the specified assembly.
        /// </summary>
        /// <param name="objAssembly">The assembly.</param>
        internal void Delete(Assembly objAssembly)
        {
            mobjRoot.Delete(objAssembly);
        }

        /// <summary>
        /// Clears all.
        /// </summary>
        internal void ClearAll()
        {
            this.mobjRoot.Clear();
        }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <value>The solution.</value>
        public SolutionNode Solution
        {
            get
            {
                return mobjRoot;
            }
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <param name="objElementNode">The element node.</param>
        /// <returns></returns>
        private SerializationNode GetNode(ElementNode objElementNode)
        {
            // Nodes are matched by reference to their ElementNode, and the first match wins.
            foreach (TreeNode objTreeNode in this.Nodes)
            {
                SerializationNode objSerializationNode = objTreeNode as SerializationNode;

                if (objSerializationNode != null)
                {
                    if (objSerializationNode.ElementNode == objElementNode)
                    {
                        return objSerializationNode;
                    }
                }
            }

            return null;
        }

        internal void RefreshStates()
        {
            foreach (TreeNode objTreeNode in this.Nodes)
            {
                SerializationNode objSerializationNode = objTreeNode as SerializationNode;

                if (objSerializationNode != null)
                {
                    objSerializationNode.RefreshState();
                }
            }

        }
    }
}
