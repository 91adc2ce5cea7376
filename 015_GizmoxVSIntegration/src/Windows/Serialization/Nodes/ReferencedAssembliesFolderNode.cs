/*
 * A folder node that shows the parent assembly node's referenced assemblies as
 * ReferencedAssemblyNode children. It is visible only in the type tree and only when there is at
 * least one reference, and it lets callers collect derived types across those children.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	/// <summary>
	/// This folder will display all referenced assemblies of an assembly.
	/// </summary>
	public class ReferencedAssembliesFolderNode : FolderNode
	{
		private Assembly[] mobjReferences = null;

		public ReferencedAssembliesFolderNode(AssemblyNode objParent, Assembly objAssembly)
			: base(objParent, "References", "References")
		{
			// The reference list is taken from the parent node and read once, when the folder is
			// constructed.
			this.mobjReferences = objParent.ReferencedAssemblies;
		}

		internal override List<ElementNode> CreateNodes()
		{
			List<ElementNode> objNodes = new List<ElementNode>();

			foreach (Assembly objReference in mobjReferences)
			{
				objNodes.Add(new ReferencedAssemblyNode(this,objReference));
			}

			return objNodes;
		}

		internal override ElementNodeVisibility GetNodeVisibility()
		{
			// Make sure that there are referenced assemblies.
			if (NodeCount > 0)
			{
				return ElementNodeVisibility.TypeTreeOnly;
			}
			else
			{
				return ElementNodeVisibility.None;
			}
		}

		public override ElementType ElementType
		{
			get
			{
				return ElementType.Folder;
			}
		}

		public override string StateIcon
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Appends to the caller's list by asking each ReferencedAssemblyNode child in turn;
		/// children of other node types are skipped.
		/// </summary>
		internal void GetDerivedTypes(List<Type> objDerivedTypes, Type objType)
		{
			foreach (ElementNode objNode in Nodes)
			{
				ReferencedAssemblyNode objReferencedAssemblyNode = objNode as ReferencedAssemblyNode;
				if (objReferencedAssemblyNode != null)
				{
					objReferencedAssemblyNode.GetDerivedTypes(objDerivedTypes, objType);
				}
			}
		}

		internal override Boolean CheckExceptionsForParent
		{
			get
			{
				return false;
			}
		}
	}
}
