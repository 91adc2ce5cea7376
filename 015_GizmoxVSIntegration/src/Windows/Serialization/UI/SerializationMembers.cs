/*
 * A tree view that shows one element's members, either as its field children or as the unlocked
 * types named by its exception records. Load rebuilds the top level from scratch. It adds only
 * nodes that pass the UI-only and non-serializable-only filters and restores each node's saved
 * expansion state. Expanding and collapsing store that state back on the node. A node whose only
 * child is a placeholder loads its real children just before it expands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using Microsoft.VisualStudio.Editors.PropertyPages;
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Design;
using Gizmox.VSIntegration.Dialogs;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
#pragma warning disable 1591 // Ignore missing xml comment documentation
	/// <summary>
	/// A custom tree view of serialization members.
	/// </summary>
	public class SerializationMembers : TreeView
    {
        public SerializationMembers()
        {
            // Both handlers store the state after the change, so the saved value matches what the
            // user sees.
            this.AfterExpand += this.OnSerializationTreeAfterExpand;
            this.AfterCollapse += this.OnSerializationTreeAfterCollapse;
		}
        
        private void OnSerializationTreeAfterCollapse(object sender, TreeViewEventArgs e)
        {
			SerializationNode objNode = e.Node as SerializationNode;
			if (objNode != null)
            {
                objNode.StoreExpaned();
            }
        }

        private void OnSerializationTreeAfterExpand(object sender, TreeViewEventArgs e)
        {
			SerializationNode objNode = e.Node as SerializationNode;
            if (objNode != null)
            {
                objNode.StoreExpaned();
            }
        }

        /// <summary>
        /// The two flags are passed to the visibility check and to each new SerializationNode, so
        /// nested levels are filtered the same way as the top level.
        /// </summary>
        public void Load(ElementNode objNode, SerializationMembersView enmView, bool blnShowUIOnly, bool blnShowNonSerializableOnly)
        {
            try
            {
                this.SuspendLayout();

                // Old nodes are cleared even when objNode is null, which leaves the view empty.
                this.Nodes.Clear();
                if (objNode != null)
                {
					List<ElementNode> objNodes = new List<ElementNode>();
					// Any view value other than Fields or Types yields no nodes.
					if (enmView == SerializationMembersView.Fields)
					{

						foreach (ElementNode objChildNode in objNode.Nodes)
						{
							ElementNode objChildElementNode = objChildNode;
							if (objChildElementNode.ElementType == ElementType.Field)
							{
								objNodes.Add(objChildElementNode);
							}

						}

					}
					else if (enmView == SerializationMembersView.Types)
					{

						// Types come from the exception records, not from the children, so a type
						// appears only when some record points at it. A type with several records
						// is listed once.
						foreach (ElementRecord objElementError in objNode.Exceptions)
						{
							ElementNode objChildElementNode = objElementError.ElementNode;
							if (objChildElementNode != null)
							{
								if (objChildElementNode.ElementType == ElementType.Type)
								{
									// Locked types are left out of this view.
									if (objChildElementNode.IsLocked == false)
									{
										if (objNodes.Contains(objChildElementNode) == false)
										{
											objNodes.Add(objChildElementNode);
										}
									}
								}
							}
						}

					}

                    foreach (ElementNode objChildNode in objNodes)
                    {
						ElementNode objChildElementNode = objChildNode;
						// Nodes that fail the UI-only or non-serializable-only filter get no tree
						// node at all.
						if (SerializationNode.IsVisibleNode(objChildElementNode, blnShowUIOnly, blnShowNonSerializableOnly))
                        {
							SerializationNode objChildSerializationNode = new SerializationNode(objChildElementNode, true, blnShowUIOnly, blnShowNonSerializableOnly);
							this.Nodes.Add(objChildSerializationNode);
							// Expansion is restored only after the node has been added to this
							// tree.
							objChildSerializationNode.RestoreExpanded();
						}
                    }
                }
            }
            finally
            {
                // Layout is resumed even when loading throws, so the control is not left
                // suspended.
                this.ResumeLayout();
            }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // A single ConsoleEmptyNode child marks a node whose children are not loaded yet.
            // LoadNodes then runs synchronously before expansion, with a status message shown
            // meanwhile. The cast assumes such parents are SerializationNodes.
            base.OnBeforeExpand(e);
            // If node is a console empty node load child nodes
            if (e.Node.Nodes.Count == 1)
            {
                if (e.Node.Nodes[0] is ConsoleEmptyNode)
                {
                    SerializationWindow.SetStatus("Loading '{0}' nodes.", e.Node.Text);
                    ((SerializationNode)e.Node).LoadNodes();
                    SerializationWindow.SetStatus();
                }
            }
        }

        internal void ClearAll()
        {
            this.Nodes.Clear();
        }

        /// <summary>
        /// Only top-level nodes are visited, and entries that are not SerializationNodes are
        /// skipped.
        /// </summary>
        internal void RefreshStates()
        {
			foreach (TreeNode objNode in this.Nodes)
            {
                SerializationNode objSerializationNode = objNode as SerializationNode;
                if (objSerializationNode != null)
                {
                    objSerializationNode.RefreshState();
                }
            }
        }

#pragma warning restore 1591 // Ignore missing xml comment documentation
    }
}
