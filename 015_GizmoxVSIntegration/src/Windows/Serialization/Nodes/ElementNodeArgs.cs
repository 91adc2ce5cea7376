using System;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    /// <summary>
    /// The state of an element node, from its exceptions.
    /// </summary>
    public enum ElementState
    {
        Unknown,
        Valid,
        Messages,
        Warnings,
        Errors
    }

    /// <summary>
    /// In which trees an element node is shown.
    /// </summary>
    public enum ElementNodeVisibility
    {
        None,
        AnyTree,
        TypeTreeOnly,
        MemberTreeOnly,
        DesignTreeOnly
    }

    /// <summary>
    /// The kind of an element node.
    /// </summary>
    public enum ElementType
    {
        Unknown,
        Folder,
        Type,
        Field
    }

    /// <summary>
    /// Event data naming an element node.
    /// </summary>
    public class ElementNodeArgs : EventArgs
    {
        private readonly ElementNode mobjNode;

        public ElementNodeArgs(ElementNode objNode)
        {
            mobjNode = objNode;
        }

        /// <summary>The node the event is about.</summary>
        public ElementNode Node
        {
            get { return mobjNode; }
        }
    }
}
