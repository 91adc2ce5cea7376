/*
 * Wraps another ElementNode and forwards nearly every overridable member to it, so the same
 * element can be shown in a second place in the tree. Children, exceptions, state, icons, names,
 * type data, code navigation and the serialization mark/unmark actions all come from the
 * referenced node. Solution, CodeProject, CodeProjectItem and CodeType are not overridden, so they
 * still walk this node's own parent chain. A state refresh on the referenced node is pushed to
 * this node's parent. The subscriptions made at construction are dropped when the parent rebuilds
 * its children and reports this node as removed.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    public class ReferenceNode : ElementNode
    {
        /// <summary>
        /// Every override below dereferences this field, so it must be set for the node to work.
        /// </summary>
        private readonly ElementNode mobjReference = null;

        /// <summary>
        /// The name is copied from the referenced node when the node is built. The event
        /// subscription keeps this node reachable until its parent removes it.
        /// </summary>
        public ReferenceNode(ElementNode objParent, ElementNode objReference)
            : base(objParent, objReference.Name)
        {
            mobjReference = objReference;
            if (mobjReference != null)
            {
                // Lets a state refresh in the referenced node reach OnReferenceStateRefreshed on
                // this node.
                mobjReference.NodeStateRefreshed += new EventHandler<ElementNodeArgs>(OnReferenceStateRefreshed);
            }
            if (objParent != null)
            {
                // The parent raises NodeRemoved for each old child in RecreateNodes before it
                // rebuilds its list, which is what ends this node's subscriptions.
                objParent.NodeRemoved += new EventHandler<ElementNodeArgs>(OnParentNodeRemoved);
            }
        }

        /// <summary>
        /// A node removed from its parent's children stops following the referenced node.
        /// </summary>
        private void OnParentNodeRemoved(object sender, ElementNodeArgs e)
        {
            // NodeRemoved fires once for every child of the parent, so each sibling's handler acts
            // only when the removed node is itself.
            if (e.Node == this)
            {
                // Unsubscribing with a new delegate instance works because delegates compare equal
                // when their target and method match.
                mobjReference.NodeStateRefreshed -= new EventHandler<ElementNodeArgs>(OnReferenceStateRefreshed);
                this.Parent.NodeRemoved -= new EventHandler<ElementNodeArgs>(OnParentNodeRemoved);
            }
        }

        /// <summary>
        /// The parent's RefreshState clears its cached state, raises NodeStateRefreshed and
        /// recurses up to the root, so the whole ancestor chain recomputes.
        /// </summary>
        private void OnReferenceStateRefreshed(object sender, ElementNodeArgs e)
        {
            ElementNode objParent = this.Parent;
            if (objParent != null)
            {
                objParent.RefreshState();
            }
        }

        public override string AssemblyName
        {
            get { return mobjReference.AssemblyName; }
        }

        internal override bool CheckExceptions
        {
            get { return mobjReference.CheckExceptions; }
        }

        internal override bool CheckExceptionsForParent
        {
            get { return mobjReference.CheckExceptionsForParent; }
        }

        /// <summary>
        /// Only this node's own EnsureNodes uses this, for example through Add; Nodes and NodeCount
        /// read the referenced node's list instead.
        /// </summary>
        internal override List<ElementNode> CreateNodes()
        {
            return mobjReference.CreateNodes();
        }

        /// <summary>
        /// Gets the referenced node.
        /// </summary>
        /// <value>The referenced node.</value>
        public ElementNode ReferencedNode
        {
            get { return mobjReference; }
        }

        public override ElementType ElementType
        {
            get { return mobjReference.ElementType; }
        }

        public override string Icon
        {
            get { return mobjReference.Icon; }
        }

        /// <summary>
        /// The tracker is passed on unchanged, so a node already visited through another path is
        /// skipped by the IsDone check in LoadChildExceptions.
        /// </summary>
        internal override void LoadExceptions(List<ElementRecord> objRecords, ElementNodeTracker objTracker)
        {
            mobjReference.LoadExceptions(objRecords, objTracker);
        }

        internal override void LoadChildExceptions(List<ElementRecord> objRecords, ElementNodeTracker objTracker)
        {
            mobjReference.LoadChildExceptions(objRecords, objTracker);
        }

        internal override void LoadLocalExceptions(List<ElementRecord> objRecords)
        {
            mobjReference.LoadLocalExceptions(objRecords);
        }

        internal override ElementNodeVisibility GetNodeVisibility()
        {
            return mobjReference.GetNodeVisibility();
        }

        /// <summary>
        /// The sibling comparer sorts by priority first, highest first, then by Name, which is
        /// copied from the referenced node, so this node sorts as the referenced node would.
        /// </summary>
        public override int NodePriority
        {
            get { return mobjReference.NodePriority; }
        }
        public override bool IsLocked
        {
            get { return mobjReference.IsLocked; }
        }

        /// <summary>
        /// Gets the state icon.
        /// </summary>
        /// <value>The state icon.</value>
        public override string StateIcon
        {
            get
            {
                return mobjReference.StateIcon;
            }
        }

        public override string TypeName
        {
            get
            {
                return mobjReference.TypeName;
            }
        }
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public override Type Type
        {
            get
            {
                return mobjReference.Type;
            }
        }

        /// <summary>
        /// Gets the type element.
        /// </summary>
        /// <value>The type element.</value>
        public override TypeNode TypeElementNode
        {
            get
            {
                return mobjReference.TypeElementNode;
            }
        }

        /// <summary>
        /// NodeRefreshed is raised by the referenced node with itself as sender; this node raises
        /// no event of its own.
        /// </summary>
        public override void Refresh()
        {
            mobjReference.Refresh();
        }

        internal override void RefreshNode()
        {
            mobjReference.RefreshNode();
        }

        /// <summary>
        /// Shows the code.
        /// </summary>
        public override void ShowCode()
        {
            mobjReference.ShowCode();
        }

        public override bool MarkNonSerialized()
        {
            return mobjReference.MarkNonSerialized();
        }
        public override bool MarkSerializable()
        {
            return mobjReference.MarkSerializable();
        }
        internal override bool UnmarkNonSerialized()
        {
            return mobjReference.UnmarkNonSerialized();
        }
        internal override bool UnmarkSerializable()
        {
            return mobjReference.UnmarkSerializable();
        }
        public override IEnumerable<ElementNode> Nodes
        {
            get
            {
                return mobjReference.Nodes;
            }
        }
        public override int NodeCount
        {
            get
            {
                return mobjReference.NodeCount;
            }
        }

        /// <summary>
        /// The State property on this node still caches the result in its own field, which is reset
        /// only when RefreshState runs on this node.
        /// </summary>
        internal override ElementState GetState()
        {
            return mobjReference.GetState();
        }

        internal override void RecreateNodes()
        {
            mobjReference.RecreateNodes();
        }

        /// <summary>
        /// The display text is the referenced node's, so both entries look the same.
        /// </summary>
        public override string ToString()
        {
            return mobjReference.ToString();
        }
    }
}
