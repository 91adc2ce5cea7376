/*
 * The root of the serialization tree. Its children are AssemblyNodes, and it owns a cache that
 * gives each Type one shared TypeNode, handed to callers inside a new ReferenceNode. A TypeNode is
 * parented under the AssemblyNode for its assembly, or under the solution itself when that
 * assembly has no node. Clear and Delete remove children and raise removal notifications. Clear
 * also replaces the type cache, while Delete leaves cache entries for the removed assembly's types
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE80;
using EnvDTE;
using Gizmox.VSIntegration.Windows.Serialization.UI;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
#pragma warning disable 1591 // Ignore missing xml comment documentation
	public class SolutionNode : ElementNode
	{
		private Dictionary<Type, TypeNode> mobjTypes = null;

		/// <summary>
		/// Serializes lookups and inserts on mobjTypes inside GetTypeReference.
		/// </summary>
		private object mobjTypeCreationLock = new object();

		public SolutionNode(): base(null, "Solution")
		{
			this.mobjTypes = new Dictionary<Type, TypeNode>();
		}

		/// <summary>
		/// Each call returns a new ReferenceNode, but all references to one type share a single
		/// TypeNode.
		/// </summary>
		public ReferenceNode GetTypeReference(ElementNode objParent, Type objType)
		{
			TypeNode objTypeNode = null;

			// Guarded creation: the lookup is made inside the lock, so two callers cannot
			// create two TypeNodes for one type.
			lock (this.mobjTypeCreationLock)
			{
				if (this.mobjTypes.TryGetValue(objType, out objTypeNode) == false)
				{
					// The parent is resolved only on the first request. A type first requested
					// before its assembly is added stays parented under the solution.
					this.mobjTypes[objType] = objTypeNode = new TypeNode(GetTypeParentNode(objType), objType);
				}
			}

			if (objTypeNode != null)
			{
				return new ReferenceNode(objParent, objTypeNode);
			}
			else
			{
				return null;
			}
		}
		private ElementNode GetTypeParentNode(Type objType)
		{
			AssemblyNode objAssemblyNode = this.GetAssemblyNode(objType.Assembly);
			if (objAssemblyNode != null)
			{
				return objAssemblyNode;
			}
			else 
			{ 
				return this; 
			}
		}


		/// <summary>
		/// Gets the parent solution element.
		/// </summary>
		public override SolutionNode Solution
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Gets all the derived types.
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		internal List<Type> GetDerivedTypes(Type objType)
		{
			List<Type> objDerivedTypes = new List<Type>();
			// A type reachable from several assemblies, for example through a shared reference,
			// appears only once in the result.
			foreach (ElementNode objNode in this.Nodes)
			{
				AssemblyNode objAssemblyNode = objNode as AssemblyNode;
				if (objAssemblyNode != null)
				{
					foreach (Type objDerivedType in objAssemblyNode.GetDerivedTypes(objType))
					{
						if (objDerivedTypes.Contains(objDerivedType) == false)
						{
							objDerivedTypes.Add(objDerivedType);
						}
					}
				}
			}

			return objDerivedTypes;

		}

		/// <summary>
		/// Clears the console.
		/// </summary>
		public void Clear()
		{
			// Children are copied first, because removing from Nodes while enumerating it could
			// invalidate the enumerator.
			List<ElementNode> objNodes = new List<ElementNode>();
			foreach (ElementNode objNode in this.Nodes)
			{
				objNodes.Add(objNode);
			}

			foreach (ElementNode objNode in objNodes)
			{
				this.Remove(objNode);
				this.OnNodeRemoved(objNode);
			}

			// A new dictionary replaces the cache, so TypeNodes from the cleared tree are no
			// longer handed out.
			this.mobjTypes = new Dictionary<Type, TypeNode>();
		}

		public void Add(Assembly objAssembly, Project objProject, Assembly[] objReferences)
		{
			AssemblyNode objNode = new AssemblyNode(this, objAssembly, objProject, objReferences);
			// No existing node for the same assembly is checked for. Adding one assembly twice
			// gives two children, and lookups by assembly find the first one.
			this.Add(objNode);

			OnNodeAdded(objNode);
		}

		/// <summary>
		/// Refreshes the node.
		/// </summary>
		internal override void RefreshNode()
		{
		}

		/// <summary>
		/// Refresh the node elements.
		/// </summary>
		internal void Refresh(Assembly objAssembly)
		{
			// An assembly without a node is ignored.
			AssemblyNode objAssemblyNode = this.GetAssemblyNode(objAssembly);
			if (objAssemblyNode != null)
			{
				objAssemblyNode.Refresh();
			}
		}

		/// <summary>
		/// Deletes the node.
		/// </summary>
		internal void Delete(Assembly objAssembly)
		{
			AssemblyNode objAssemblyNode = this.GetAssemblyNode(objAssembly);

			if (objAssemblyNode != null)
			{
				this.Remove(objAssemblyNode);
				OnNodeRemoved(objAssemblyNode);
			}
		}

		/// <summary>
		/// Linear search comparing Assembly references. Returns the first match, or null when no
		/// child holds that assembly.
		/// </summary>
		private AssemblyNode GetAssemblyNode(Assembly objAssembly)
		{
			AssemblyNode objAssemblyNode = null;
			foreach (ElementNode objNode in this.Nodes)
			{
				AssemblyNode objCurrentAssemblyNode = objNode as AssemblyNode;
				if (objCurrentAssemblyNode != null)
				{
					if (objCurrentAssemblyNode.Assembly == objAssembly)
					{
						objAssemblyNode = objCurrentAssemblyNode;
						break;
					}
				}
			}

			return objAssemblyNode;
		}
	}
#pragma warning restore 1591 // Ignore missing xml comment documentation
}
