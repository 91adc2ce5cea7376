/*
 * A folder node that lists the assemblies referenced by one assembly. Each is loaded by full name
 * through AssemblyLoader and wrapped in a ReferencedAssemblyNode. A derived-type search walks
 * these children and adds their matches to the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EnvDTE80;
using Gizmox.VSIntegration.Windows.Serialization.UI;
using Gizmox.VSIntegration.Dialogs;
#pragma warning disable 1591 // Ignore missing xml comment documentation

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	public class ReferencedAssembliesFolderNode : ElementNode
	{
		private Assembly mobjAssembly = null;

		public ReferencedAssembliesFolderNode(ElementNode objParent, Assembly objAssembly)
			: base(objParent,  "Referenced Assemblies")
		{
			this.mobjAssembly = objAssembly;

		}
		
		/// <summary>
		/// Gets the children nodes
		/// </summary>
		/// <returns></returns>
		internal override List<ElementNode> CreateNodes()
		{
			List<ElementNode> objChildren = new List<ElementNode>();

			// A null assembly gives an empty folder.
			if (this.mobjAssembly != null)
			{
				foreach (AssemblyName objAssemblyName in this.mobjAssembly.GetReferencedAssemblies())
				{
					// References come from the assembly's own metadata, not from a project.
					// ReferencedAssemblyNode's constructor reads the assembly's name, so
					// LoadAssembly is expected to return a loaded assembly here.
					objChildren.Add(new ReferencedAssemblyNode(this, AssemblyLoader.LoadAssembly(objAssemblyName.FullName)));

				}
			}

			return objChildren;
		}

		/// <summary>
		/// Gets all derived types.
		/// </summary>
		/// <param name="objDerivedTypes"></param>
		/// <param name="objType"></param>
		internal override void GetDerivedTypes(List<Type> objDerivedTypes, Type objType)
		{
			// Each child is cast to ReferencedAssemblyNode, which holds because CreateNodes adds
			// only that kind of node.
			foreach (ReferencedAssemblyNode objAssemblyNode in this.Nodes)
			{
				objAssemblyNode.GetDerivedTypes(objDerivedTypes, objType);
			}
		}
	}
}
#pragma warning restore 1591 // Ignore missing xml comment documentation
