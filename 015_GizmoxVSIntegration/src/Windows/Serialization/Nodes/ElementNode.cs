using System;
using System.Collections.Generic;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    /// <summary>
    /// A node in the serialization tree. Children are built lazily by CreateNodes, and state and
    /// exception results are cached per node. Context such as project, type and assembly is
    /// inherited from the parent unless a subclass overrides it.
    /// </summary>
    public class ElementNode : IComparer<ElementNode>
    {
        private readonly string mstrName;
        private readonly ElementNode mobjParent;

        public event EventHandler<ElementNodeArgs> NodeRemoved;
        public event EventHandler<ElementNodeArgs> NodeAdded;
        public event EventHandler<ElementNodeArgs> NodeRefreshed;
        public event EventHandler<ElementNodeArgs> NodeStateRefreshed;

        private List<ElementNode> mobjNodes = null;
        private ElementState menmState = ElementState.Unknown;
        private ElementState menmLocalState = ElementState.Unknown;
        private ElementRecord[] mobjAllExceptions = null;
        private ElementRecord[] mobjLocalExceptions = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="ElementNode"/> class.
        /// </summary>
        /// <param name="objParent">The obj parent.</param>
        /// <param name="strName">Name of the STR.</param>
        public ElementNode(ElementNode objParent, string strName)
        {
            mobjParent = objParent;
            mstrName = strName;
        }

        protected void OnNodeRemoved(ElementNode objNode)
        {
            // The null check is needed because raising an event with no subscribers would throw
            // NullReferenceException.
            if (NodeRemoved != null)
            {
                NodeRemoved(this, new ElementNodeArgs(objNode));
            }
        }

        protected void OnNodeAdded(ElementNode objNode)
        {
            if (NodeAdded != null)
            {
                NodeAdded(this, new ElementNodeArgs(objNode));
            }
        }

        protected void OnNodeRefreshed(ElementNode objNode)
        {
            if (NodeRefreshed != null)
            {
                NodeRefreshed(this, new ElementNodeArgs(objNode));
            }
        }

        /// <summary>
        /// Rebuilds the children, which raises Removed and Added events, before raising
        /// NodeRefreshed for this node.
        /// </summary>
        public virtual void Refresh()
        {
            RefreshNode();

            OnNodeRefreshed(this);
        }

        internal virtual void RefreshNode()
        {
            RecreateNodes();
        }

        /// <summary>
        /// Clears only the cached overall State, raises NodeStateRefreshed, and then repeats on
        /// each ancestor up to the root. Cached exception arrays and LocalState are left as they
        /// are, so the next read of State ranks the same cached Exceptions again.
        /// </summary>
        public void RefreshState()
        {
            menmState = ElementState.Unknown;

            if (NodeStateRefreshed != null)
            {
                NodeStateRefreshed(this, new ElementNodeArgs(this));
            }
            if (mobjParent != null)
            {
                mobjParent.RefreshState();
            }
        }

        /// <summary>
        /// Does nothing until the children have been built once; unbuilt children are created
        /// lazily on first access instead. Removed events fire for every old child before the list
        /// is rebuilt, then Added events fire for every new one.
        /// </summary>
        internal virtual void RecreateNodes()
        {
            if (mobjNodes != null)
            {
                //Remove Nodes
                foreach (ElementNode objNode in mobjNodes)
                {
                    OnNodeRemoved(objNode);
                }

                //Recreate Nodes
                mobjNodes = null;

                //Ensure Nodes
                EnsureNodes();

                //Add Nodes
                foreach (ElementNode objNode in mobjNodes)
                {
                    OnNodeAdded(objNode);
                }
            }
        }
        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public virtual string Icon
        {
            get
            {
                return "Assembly";
            }
        }
        /// <summary>
        /// Gets the state icon.
        /// </summary>
        /// <value>The state icon.</value>
        public virtual string StateIcon
        {
            get
            {
                // Any state not listed here, including Unknown, is shown as Valid.
                switch (State)
                {
                    case ElementState.Errors:
                        return "Errors";

                    case ElementState.Messages:
                        return "Messages";

                    case ElementState.Warnings:
                        return "Warnings";
                }
                return "Valid";
            }
        }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <value>The solution.</value>
        public virtual SolutionNode Solution
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.Solution;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        public ElementState State
        {
            get
            {
                // Unknown means "not computed yet". A GetState override that returns Unknown is
                // therefore run again on every read.
                if (menmState == ElementState.Unknown)
                {
                    menmState = GetState();
                }
                return menmState;
            }
        }
        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        public ElementState LocalState
        {
            get
            {
                if (menmLocalState == ElementState.Unknown)
                {
                    menmLocalState = GetLocalState();
                }
                return menmLocalState;
            }
        }
        /// <summary>
        /// Gets the exceptions.
        /// </summary>
        /// <value>The exceptions.</value>
        public virtual ElementRecord[] Exceptions
        {
            get
            {
                // The result is cached after the first calculation and a status line is posted
                // only then. Nothing in this class resets it afterwards.
                if (mobjAllExceptions == null)
                {
                    SerializationWindow.SetStatus("Calculating exceptions for '{0}'.", Name);

                    List<ElementRecord> objRecords = new List<ElementRecord>();
                    // One tracker is shared by the whole recursive load below, so every level sees
                    // the same record of finished nodes.
                    ElementNodeTracker objTracker = new ElementNodeTracker();
                    LoadExceptions(objRecords, objTracker);
                    mobjAllExceptions = objRecords.ToArray();
                }
                return mobjAllExceptions;
            }
        }
        /// <summary>
        /// Gets the exceptions.
        /// </summary>
        /// <value>The exceptions.</value>
        public ElementRecord[] LocalExceptions
        {
            get
            {
                if (mobjLocalExceptions == null)
                {
                    List<ElementRecord> objRecords = new List<ElementRecord>();

                    LoadLocalExceptions(objRecords);

                    mobjLocalExceptions = objRecords.ToArray();
                }
                return mobjLocalExceptions;
            }
        }
        /// <summary>
        /// Loads the exceptions.
        /// </summary>
        /// <param name="objRecords">The obj records.</param>
        internal virtual void LoadExceptions(List<ElementRecord> objRecords, ElementNodeTracker objTracker)
        {
            // Local records always come before child records in the combined list.
            objRecords.AddRange(LocalExceptions);
            LoadChildExceptions(objRecords, objTracker);
        }

        internal virtual void LoadLocalExceptions(List<ElementRecord> objRecords)
        {
        }

        /// <summary>
        /// A child adds its records only when it opts in through CheckExceptionsForParent and the
        /// shared tracker does not report it as done.
        /// </summary>
        internal virtual void LoadChildExceptions(List<ElementRecord> objRecords, ElementNodeTracker objTracker)
        {
            foreach (ElementNode objNode in Nodes)
            {
                if (objNode.CheckExceptionsForParent)
                {
                    if (!objTracker.IsDone(objNode))
                    {
                        objNode.LoadExceptions(objRecords, objTracker);
                    }
                }
            }
        }
        /// <summary>
        /// Gets the local state.
        /// </summary>
        /// <returns></returns>
        private ElementState GetLocalState()
        {
            if (CheckExceptions)
            {
                return GetStateFromExceptions(LocalExceptions);
            }
            return ElementState.Valid;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <returns></returns>
        internal virtual ElementState GetState()
        {
            if (CheckExceptions)
            {
                return GetStateFromExceptions(Exceptions);
            }
            return ElementState.Valid;
        }

        /// <summary>
        /// Gets the state from exceptions.
        /// </summary>
        /// <param name="objElementRecords">The obj element records.</param>
        /// <returns></returns>
        private static ElementState GetStateFromExceptions(ElementRecord[] objElementRecords)
        {
            // Severity ranking: fixed records are skipped, an unfixed error returns Errors at
            // once, a warning outranks messages, and an empty array yields Valid. For example,
            // [message, warning, message] gives Warnings, and [warning, fixed error] also gives
            // Warnings.
            ElementState enmState = ElementState.Valid;
            foreach (ElementRecord objRecord in objElementRecords)
            {
                if (objRecord.IsFixed)
                {
                    //Nothing to do
                }
                else
                {
                    if (objRecord is ElementErrorRecord)
                    {
                        return ElementState.Errors;
                    }
                    else
                    {
                        if (objRecord is ElementMessageRecord)
                        {
                            // This guard keeps a message that comes after a warning from lowering
                            // the state back to Messages.
                            if (enmState != ElementState.Warnings)
                            {
                                enmState = ElementState.Messages;
                            }
                        }
                        else
                        {
                            if (objRecord is ElementWarningRecord)
                            {
                                enmState = ElementState.Warnings;
                            }
                        }
                    }
                }
            }
            return enmState;
        }
        /// <summary>
        /// Gets a value indicating whether [check exceptions].
        /// </summary>
        /// <value><c>true</c> if [check exceptions]; otherwise, <c>false</c>.</value>
        internal virtual bool CheckExceptions
        {
            get
            {
                //Return false unless overridden
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether [check exceptions for parent].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [check exceptions for parent]; otherwise, <c>false</c>.
        /// </value>
        internal virtual bool CheckExceptionsForParent
        {
            get
            {
                //Return false unless overridden
                return false;
            }
        }
        /// <summary>
        /// Gets the node visibility.
        /// </summary>
        /// <value>The node visibility.</value>
        public ElementNodeVisibility NodeVisibility
        {
            // A child of a FolderNode takes the folder's visibility, overriding its own
            // GetNodeVisibility.
            get
            {
                FolderNode objFolderNode = Parent as FolderNode;
                if (objFolderNode != null)
                {
                    return objFolderNode.NodeVisibility;
                }
                return GetNodeVisibility();
            }
        }
        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        public virtual ElementType ElementType
        {
            get
            {
                //Return ElementType.Unknown unless overridden
                return ElementType.Unknown;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        public virtual bool IsLocked
        {
            // Walks up to the root, and a root that does not override this reports locked.
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.IsLocked;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets the node visibility.
        /// </summary>
        /// <returns></returns>
        internal virtual ElementNodeVisibility GetNodeVisibility()
        {
            //Return ElementNodeVisibility.AnyTree unless overridden 
            return ElementNodeVisibility.AnyTree;
        }

        /// <summary>
        /// Determines whether this element has subnodes.
        /// </summary>
        /// <param name="blnIsMembersTree">if set to <c>true</c> [BLN is members tree].</param>
        /// <returns>
        /// 	<c>true</c> if this instance has nodes; otherwise, <c>false</c>.
        /// </returns>
        internal bool HasNodes(bool blnIsMembersTree)
        {
            foreach (ElementNode objNode in Nodes)
            {
                if ((objNode.NodeVisibility == ElementNodeVisibility.MemberTreeOnly) && (!blnIsMembersTree))
                {
                    continue;
                }

                if ((objNode.NodeVisibility == ElementNodeVisibility.TypeTreeOnly) && (blnIsMembersTree))
                {
                    continue;
                }

                FolderNode objFolder = objNode as FolderNode;
                if (objFolder != null)
                {
                    if (objFolder.HasNodes(blnIsMembersTree))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public ElementNode Parent
        {
            get
            {
                return mobjParent;
            }
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public string Name
        {
            get
            {
                return mstrName;
            }
        }
        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public virtual string TypeName
        {
            get
            {
                ElementNode objParent = Parent;
                if (objParent != null)
                {
                    return objParent.TypeName;
                }
                return "";
            }
        }
        /// <summary>
        /// Gets the name of the assembly.
        /// </summary>
        /// <value>The name of the assembly.</value>
        public virtual string AssemblyName
        {
            get
            {
                ElementNode objParent = Parent;
                if (objParent != null)
                {
                    return objParent.AssemblyName;
                }
                return "";
            }
        }
        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <value>The assembly.</value>
        public virtual System.Reflection.Assembly Assembly
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.Assembly;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the code project.
        /// </summary>
        /// <value>The code project.</value>
        public virtual EnvDTE.Project CodeProject
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.CodeProject;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the code project item.
        /// </summary>
        /// <value>The code project item.</value>
        public virtual EnvDTE.ProjectItem CodeProjectItem
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.CodeProjectItem;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the type of the code.
        /// </summary>
        /// <value>The type of the code.</value>
        public virtual EnvDTE.CodeType CodeType
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.CodeType;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the code field.
        /// </summary>
        /// <value>The code field.</value>
        public virtual EnvDTE.CodeVariable CodeField
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public virtual Type Type
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.Type;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the type element.
        /// </summary>
        /// <value>The type element.</value>
        public virtual TypeNode TypeElementNode
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.TypeElementNode;
                }
                return null;
            }
        }

        public virtual bool MarkSerializable()
        {
            return false;
        }

        public virtual bool MarkNonSerialized()
        {
            return false;
        }
        /// <summary>
        /// Determines whether the specified code model has using.
        /// </summary>
        /// <param name="objCodeModel">The obj code model.</param>
        /// <param name="strUsing">The STR using.</param>
        /// <returns>
        /// 	<c>true</c> if the specified code model has using; otherwise, <c>false</c>.
        /// </returns>
        protected bool HasUsing(EnvDTE.FileCodeModel objCodeModel, string strUsing)
        {
            if (objCodeModel != null)
            {
                foreach (EnvDTE.CodeElement objCodeElement in objCodeModel.CodeElements)
                {
                    EnvDTE80.CodeImport objCodeImport = objCodeElement as EnvDTE80.CodeImport;
                    if (objCodeImport != null)
                    {
                        if (objCodeImport.Namespace == strUsing)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Determines whether this instance is non serialized code.
        /// </summary>
        /// <param name="objCodeAttributes">The obj code attributes.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is non serialized code; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsNonSerializedCode(EnvDTE.CodeElements objCodeAttributes)
        {
            foreach (EnvDTE.CodeElement objCodeElement in objCodeAttributes)
            {
                if (objCodeElement.Kind == EnvDTE.vsCMElement.vsCMElementAttribute)
                {
                    EnvDTE.CodeAttribute objCodeAttribute = objCodeElement as EnvDTE.CodeAttribute;
                    if (objCodeAttribute != null)
                    {
                        // Only these two exact, case-sensitive spellings are recognised.
                        if (objCodeAttribute.Name == "NonSerialized")
                        {
                            return true;
                        }
                        if (objCodeAttribute.Name == "System.NonSerialized")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Determines whether this instance is serializable code.
        /// </summary>
        /// <param name="objCodeAttributes">The obj code attributes.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is serializable code; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsSerializableCode(EnvDTE.CodeElements objCodeAttributes)
        {
            foreach (EnvDTE.CodeElement objCodeElement in objCodeAttributes)
            {
                if (objCodeElement.Kind == EnvDTE.vsCMElement.vsCMElementAttribute)
                {
                    EnvDTE.CodeAttribute objCodeAttribute = objCodeElement as EnvDTE.CodeAttribute;
                    if (objCodeAttribute != null)
                    {
                        // Only these two exact, case-sensitive spellings are recognised.
                        if (objCodeAttribute.Name == "Serializable")
                        {
                            return true;
                        }
                        if (objCodeAttribute.Name == "System.Serializable")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Determines whether [is struct or class] [the specified obj type].
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <returns>
        /// 	<c>true</c> if [is struct or class] [the specified obj type]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsStructOrClass(Type objType)
        {
            if (objType == null)
            {
                return false;
            }
            // A null type returns false.
            return objType.IsValueType || objType.IsClass;
        }
        /// <summary>
        /// Determines whether the specified type is VWGUI inherited.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj type is VWGUI inherited; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsVWGUIInheritedType(Type objType)
        {
            if (objType == null)
            {
                return false;
            }
            if (objType == typeof(object))
            {
                return false;
            }

            // GetInterfaces also returns interfaces inherited from base types. Matching on the
            // full name string needs no compile-time reference to the assembly that declares the
            // interface.
            foreach (Type objInterface in objType.GetInterfaces())
            {
                if (objInterface.FullName == "Gizmox.WebGUI.Common.Interfaces.IRegisteredComponent")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the code.
        /// </summary>
        public virtual void ShowCode()
        {
            ShowCode(CodeProjectItem);
        }
        /// <summary>
        /// Shows the code.
        /// </summary>
        /// <param name="objProjectItem">The obj project item.</param>
        public virtual void ShowCode(EnvDTE.ProjectItem objProjectItem)
        {
            // Opens the item in a text view and activates it, then hands its selection to the
            // TextSelection overload to position the caret. A null item or window does nothing.
            if (objProjectItem != null)
            {
                EnvDTE.Window objWindow = objProjectItem.Open(EnvDTE.Constants.vsViewKindTextView);
                if (objWindow != null)
                {
                    objWindow.Activate();

                    ShowCode(objProjectItem.Document.Selection as EnvDTE.TextSelection);
                }
            }
        }
        /// <summary>
        /// Shows the code.
        /// </summary>
        /// <param name="objTextSelection">The obj text selection.</param>
        public virtual void ShowCode(EnvDTE.TextSelection objTextSelection)
        {
        }

        /// <summary>
        /// Gets the nodes.
        /// </summary>
        /// <value>The nodes.</value>
        public virtual IEnumerable<ElementNode> Nodes
        {
            get
            {
                EnsureNodes();
                return mobjNodes;
            }
        }

        /// <summary>
        /// Gets the node count.
        /// </summary>
        /// <value>The node count.</value>
        public virtual int NodeCount
        {
            get
            {
                EnsureNodes();
                return mobjNodes.Count;
            }
        }
        /// <summary>
        /// Gets the node priority.
        /// </summary>
        /// <value>The node priority.</value>
        public virtual int NodePriority
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Ensures the nodes.
        /// </summary>
        private void EnsureNodes()
        {
            // The list is sorted once, right after creation. Later calls to Add append to the end
            // without sorting again.
            if (mobjNodes == null)
            {
                mobjNodes = CreateNodes();
                mobjNodes.Sort(this);
            }
        }
        /// <summary>
        /// Adds the specified obj node.
        /// </summary>
        /// <param name="objNode">The obj node.</param>
        public void Add(ElementNode objNode)
        {
            EnsureNodes();

            if (mobjNodes != null)
            {
                mobjNodes.Add(objNode);
            }
        }
        /// <summary>
        /// Removes the specified obj node.
        /// </summary>
        /// <param name="objNode">The obj node.</param>
        public void Remove(ElementNode objNode)
        {
            // Unlike Add, this never builds the list. Removing before the children exist has no
            // effect, and no NodeRemoved event is raised.
            if (mobjNodes != null)
            {
                mobjNodes.Remove(objNode);
            }
        }
        /// <summary>
        /// Creates the nodes.
        /// </summary>
        /// <returns></returns>
        internal virtual List<ElementNode> CreateNodes()
        {
            return new List<ElementNode>();
        }

        /// <summary>
        /// Compares the specified type x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        int IComparer<ElementNode>.Compare(ElementNode x, ElementNode y)
        {
            if ((x != null) && (y != null))
            {
                if (x.NodePriority > y.NodePriority)
                {
                    return -1;
                }
                else if (x.NodePriority < y.NodePriority)
                {
                    return 1;
                }
                else
                {
                    return x.Name.CompareTo(y.Name);
                }
            }
            else
            {
                return 0;
            }
        }

        internal virtual bool UnmarkNonSerialized()
        {
            return false;
        }

        internal virtual bool UnmarkSerializable()
        {
            return false;
        }
    }
}
