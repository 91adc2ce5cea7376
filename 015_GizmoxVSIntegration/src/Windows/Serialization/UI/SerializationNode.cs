using System.Collections.Generic;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
	public class SerializationNode : TreeNode
	{
		/// <summary>
		/// Expanded state is shared by every tree in the process and keyed by UniqueID, so it
		/// outlives the nodes that set it and survives a reload.
		/// </summary>
		private static Dictionary<string, bool> mobjExpandedNodes = new Dictionary<string, bool>();
		private readonly ElementNode mobjElementNode;
		/// <summary>
		/// Nesting counter, not a flag: while it is above zero SetExpanded records nothing, so
		/// expanding from stored state never writes back into the store.
		/// </summary>
		private static int mintSuspendExpanded = 0;
		private bool mblnIsMembersTree = false;
		private bool mblnShowUIOnly = false;
		private bool mblnShowNonSerializableOnly = false;

		/// <summary>
		/// Gets the lement node.
		/// </summary>
		/// <value>The element node.</value>
		public ElementNode ElementNode {
			get { return mobjElementNode; }
		}


		/// <summary>
		/// Gets the unique ID.
		/// </summary>
		/// <value>The unique ID.</value>
		public string UniqueID {
			// The prefix keeps the two trees apart: the same FullPath in the members tree
			// ("M:A\B") and the type tree ("T:A\B") gets two separate expanded entries.
			get {
				if (mblnIsMembersTree) {
					return string.Format("M:{0}", this.FullPath);
				} else {
					return string.Format("T:{0}", this.FullPath);
				}
			}
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="SerializationNode"/> class.
		/// </summary>
		/// <param name="objElementNode">The obj element node.</param>
		/// <param name="blnIsMembersTree">if set to <c>true</c> [BLN is members tree].</param>
		/// <param name="blnShowUIOnly">if set to <c>true</c> [BLN show UI only].</param>
		/// <param name="blnShowNonSerializableOnly">if set to <c>true</c> [BLN show non serializable only].</param>
		public SerializationNode(ElementNode objElementNode, bool blnIsMembersTree, bool blnShowUIOnly, bool blnShowNonSerializableOnly) {
			this.mblnIsMembersTree = blnIsMembersTree;
			this.mblnShowUIOnly = blnShowUIOnly;
			this.mblnShowNonSerializableOnly = blnShowNonSerializableOnly;

			this.mobjElementNode = objElementNode;
			// The node subscribes to its element and never unsubscribes, so the element keeps this
			// tree node alive for as long as the element itself lives.
			this.mobjElementNode.NodeAdded += OnNodeAdded;
			this.mobjElementNode.NodeRemoved += OnNodeRemoved;

			this.Text = this.mobjElementNode.Name;
			this.ImageKey = this.mobjElementNode.Icon;
			this.SelectedImageKey = this.mobjElementNode.Icon;
			this.StateImageKey = this.mobjElementNode.StateIcon;

			// A placeholder child makes the expand glyph show before the real children load;
			// LoadNodes clears it first.
			if (this.mobjElementNode.HasNodes(blnIsMembersTree)) {
				this.Nodes.Add(new ConsoleEmptyNode());
			}
		}


		/// <summary>
		/// Loads the nodes.
		/// </summary>
		internal void LoadNodes() {
			// Clearing first drops both the placeholder and any children from an earlier load, so
			// calling this again does not duplicate nodes.
			this.Nodes.Clear();

			foreach (ElementNode objChildElementNode in this.mobjElementNode.Nodes) {
				if (IsVisibleNode(objChildElementNode, this.mblnShowUIOnly, this.mblnShowNonSerializableOnly)) {
					// The filter flags only decide whether the state qualifies; visibility per
					// tree is checked after, and None hides the node in both trees.
					if (objChildElementNode.NodeVisibility == ElementNodeVisibility.None) {
						continue;
					}
					if (objChildElementNode.NodeVisibility == ElementNodeVisibility.DesignTreeOnly && !this.mblnIsMembersTree) {
						continue;
					}
					if (objChildElementNode.NodeVisibility == ElementNodeVisibility.TypeTreeOnly && this.mblnIsMembersTree) {
						continue;
					}
					SerializationNode objSerializationNode = new SerializationNode(objChildElementNode, this.mblnIsMembersTree, this.mblnShowUIOnly, this.mblnShowNonSerializableOnly);
					this.Nodes.Add(objSerializationNode);
					// Restore runs only after the node is in the collection, because UniqueID
					// comes from FullPath, which depends on the parent chain.
					objSerializationNode.RestoreExpanded();
				}
			}
		}


		/// <summary>
		/// Called when [node refreshed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNodeArgs"/> instance containing the event data.</param>
		private void OnNodeRefreshed(object sender, ElementNodeArgs e) {
			SerializationNode objNode = this.GetNode(e.Node);
			if (objNode != null) {
				objNode.Refresh();
			}
		}


		/// <summary>
		/// Called when [node removed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNodeArgs"/> instance containing the event data.</param>
		private void OnNodeRemoved(object sender, ElementNodeArgs e) {
			SerializationNode objNode = this.GetNode(e.Node);
			if (objNode != null) {
				this.Nodes.Remove(objNode);
			}
		}


		/// <summary>
		/// Called when [node added].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNodeArgs"/> instance containing the event data.</param>
		private void OnNodeAdded(object sender, ElementNodeArgs e) {
			// Children not loaded yet: the placeholder stays and LoadNodes picks up the new child.
			if (this.Nodes.Count == 1 && this.Nodes[0] is ConsoleEmptyNode) {
				return;
			}
			if (IsVisibleNode(e.Node, this.mblnShowUIOnly, this.mblnShowNonSerializableOnly)) {
				// Unlike LoadNodes, this path ignores NodeVisibility and does not restore the
				// expanded state of the new node.
				this.Nodes.Add(new SerializationNode(e.Node, this.mblnIsMembersTree, this.mblnShowUIOnly, this.mblnShowNonSerializableOnly));
			}
		}


		/// <summary>
		/// Determines whether [is visible node] [the specified obj element node].
		/// </summary>
		/// <param name="objElementNode">The obj element node.</param>
		/// <param name="blnShowUIOnly">if set to <c>true</c> [BLN show UI only].</param>
		/// <param name="blnShowNonSerializableOnly">if set to <c>true</c> [BLN show non serializable only].</param>
		/// <returns>
		/// 	<c>true</c> if [is visible node] [the specified obj element node]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsVisibleNode(ElementNode objElementNode, bool blnShowUIOnly, bool blnShowNonSerializableOnly) {
			// With the non-serializable filter off every node passes; with it on only nodes whose
			// state is not Valid pass. The UI-only flag has no effect here.
			return !blnShowNonSerializableOnly || !(objElementNode.State == ElementState.Valid);
		}


		/// <summary>
		/// Refreshes this instance.
		/// </summary>
		internal void Refresh() {
		}


		/// <summary>
		/// Gets the node.
		/// </summary>
		/// <param name="objElementNode">The obj element node.</param>
		/// <returns></returns>
		private SerializationNode GetNode(ElementNode objElementNode) {
			// Compares by reference and returns the first match only; children that are not
			// SerializationNode, such as the placeholder, are skipped.
			SerializationNode objResult;
			foreach (TreeNode objNode in this.Nodes) {
				objResult = objNode as SerializationNode;
				if (objResult != null) {
					if (objResult.ElementNode == objElementNode) {
						return objResult;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Refreshes the state.
		/// </summary>
		internal void RefreshState() {
			// Recursive over children already loaded; children not yet loaded get a current icon
			// from the constructor when they are created.
			this.StateImageKey = this.mobjElementNode.StateIcon;

			SerializationNode objResult;
			foreach (TreeNode objNode in this.Nodes) {
				objResult = objNode as SerializationNode;
				if (objResult != null) {
					objResult.RefreshState();
				}
			}
		}


		/// <summary>
		/// Restores the expanded.
		/// </summary>
		public void RestoreExpanded() {
			if (GetExpanded(this)) {
				SuspendExpanded();
				// The finally restores the counter even if Expand throws, otherwise the store
				// would stay suspended for every node from then on.
				try {
					this.Expand();
				}
				finally {
					ResumeExpanded();
				}
			}
		}

		/// <summary>
		/// Stores the expaned.
		/// </summary>
		public void StoreExpaned() {
			SetExpanded(this, this.IsExpanded);
		}


		/// <summary>
		/// Suspends the expanded.
		/// </summary>
		private static void SuspendExpanded() {
			mintSuspendExpanded++;
		}


		/// <summary>
		/// Resumes the expanded.
		/// </summary>
		private static void ResumeExpanded() {
			mintSuspendExpanded--;
		}


		/// <summary>
		/// Gets the expanded.
		/// </summary>
		/// <param name="objNode">The obj node.</param>
		/// <returns></returns>
		private static bool GetExpanded(SerializationNode objNode) {
			bool blnExpanded = false;
			// A node with no entry counts as collapsed.
			if (mobjExpandedNodes.TryGetValue(objNode.UniqueID, out blnExpanded)) {
				return blnExpanded;
			} else {
				return false;
			}
		}


		/// <summary>
		/// Sets the expanded.
		/// </summary>
		/// <param name="objNode">The obj node.</param>
		/// <param name="blnExpanded">if set to <c>true</c> [BLN expanded].</param>
		private static void SetExpanded(SerializationNode objNode, bool blnExpanded) {
			if (mintSuspendExpanded == 0) {
				mobjExpandedNodes[objNode.UniqueID] = blnExpanded;
			}
		}
	}
}
