using System;
using System.Collections.Generic;
using System.Reflection;
using EnvDTE;
using EnvDTE80;


namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	/// <summary>
	/// A referenced assembly node.
	/// </summary>
	public class ReferencedAssemblyNode : ElementNode
	{
		/// <summary>
		/// Used only to search for derived types; its children are not created here.
		/// </summary>
		private Assembly mobjAssembly = null;

		/// <summary>
		/// Constructs a referenced assembly node.
		/// </summary>
		/// <param name="objParentNode"></param>
		/// <param name="objAssembly"></param>
		internal ReferencedAssemblyNode(ElementNode objParentNode, Assembly objAssembly)
			: base(objParentNode, objAssembly.GetName().Name)
		{
			mobjAssembly = objAssembly;
		}

		/// <summary>
		/// Gets the icon for this node
		/// </summary>
		public override string Icon
		{
			get
			{
				return "Assembly";
			}
		}

		/// <summary>
		/// Gets the state icon for this node
		/// </summary>
		public override string StateIcon
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Gets the assembly.
		/// </summary>
		public Assembly Assembly
		{
			get
			{
				return this.mobjAssembly;
			}
		}


		/// <summary>
		/// Gets all derived types.
		/// </summary>
		/// <param name="objDerivedTypes"></param>
		/// <param name="objType"></param>
		internal void GetDerivedTypes(List<Type> objDerivedTypes, Type objType)
		{
			Assembly objAssembly = this.Assembly;
			if (objAssembly != null)
			{
				// Reuses the same search as the project assemblies, so matches are deduplicated
				// into the shared list.
				Gizmox.VSIntegration.Windows.Serialization.Nodes.AssemblyNode.GetDerivedTypes(objAssembly, objDerivedTypes, objType);
			}
		}
	}
}
