#region Using Directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

#endregion

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Represents an Assembly node
	/// </summary>
	public class CodeProjectAssemblyNode : CodeProjectNode
	{
		#region Properties
		/// <summary>
		/// Return the image name
		/// </summary>
		internal override String ImageName
		{
			get { return "Assembly.gif"; }
		}

		/// <summary>
		/// Holds the loaded assembly
		/// </summary>
		private readonly Assembly mobjNodeAssembly = null;
		
		#endregion

		#region C'Tor/D'Tor
		
		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="objNodeAssembly"></param>
		/// <param name="objConsole"></param>
		/// <param name="objStorage"></param>
		public CodeProjectAssemblyNode(CodeProjectNode objParent, Assembly objNodeAssembly, IReflectorConsole objConsole, IReflectorStorage objStorage) : base(objParent, objNodeAssembly.GetName().Name, objConsole, objStorage)
		{
			this.mobjNodeAssembly = objNodeAssembly;
		}
		#endregion

		#region Implemenation

		/// <summary>
		/// Loads the sub nodes
		/// </summary>
		/// <returns></returns>
		protected override CodeProjectNode[] LoadNodes()
		{
			List<CodeProjectNode> objNodes = new List<CodeProjectNode>();

			// There is one child node per namespace, in the dictionary's enumeration order.
			Dictionary<string, Type[]> objNamespaceTypes = LoadSortedTypes();

			foreach (string strNamespace in objNamespaceTypes.Keys)
			{
				objNodes.Add(new CodeProjectNamespaceNode(this, strNamespace, objNamespaceTypes[strNamespace], Console, Storage));
			}

			return objNodes.ToArray();
		}

		/// <summary>
		/// Loads all the types sorted by namespace
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, Type[]> LoadSortedTypes()
		{
			Type[] arrTypes = LoadTypes();

			
			Dictionary<string, Type[]> arrNamespaces = new Dictionary<string, Type[]>();
		
			foreach (Type objType in arrTypes)
			{
				// Types without a namespace are left out of the documentation.
				if (!String.IsNullOrEmpty(objType.Namespace))
				{
					if (arrNamespaces.ContainsKey(objType.Namespace))
					{
						// The array is rebuilt on each add so the value type stays Type[].
						List<Type> objTypes = new List<Type>(arrNamespaces[objType.Namespace]);
						objTypes.Add(objType);
						arrNamespaces[objType.Namespace] = objTypes.ToArray();
					}
					else
					{
						arrNamespaces[objType.Namespace] = new Type[]{objType};
					}
				}
			}
			return arrNamespaces;
		}
		/// <summary>
		/// Load all the types from the assembly
		/// </summary>
		/// <returns></returns>
		private Type[] LoadTypes()
		{
			// GetTypes throws if any type in the assembly cannot be loaded. That is not caught
			// here.
			return GetRelevantTypes(mobjNodeAssembly.GetTypes());
		}

		private Type[] GetRelevantTypes(Type[] arrTyps)
		{
			List<Type> objTypes = new List<Type>();
			foreach (Type objType in arrTyps)
			{
				if (IsRelevantType(objType))
				{
					objTypes.Add(objType);
				}
			}
			return objTypes.ToArray();
		}

		internal override bool IsValid
		{
			get
			{
				// An assembly with no Skin-derived types gets no namespace nodes and is not valid.
				return this.Nodes.Length > 0;
			}
		}

		/// <summary>
		/// Gets the assembly description
		/// </summary>
		public override string Description
		{
			get
			{
				// Only the first AssemblyDescriptionAttribute is used. Without one, the base
				// description applies.
				object[] arrAttributes = mobjNodeAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (arrAttributes.Length > 0)
				{
					AssemblyDescriptionAttribute objDescription = arrAttributes[0] as AssemblyDescriptionAttribute;
					if (objDescription != null)
					{
						return objDescription.Description;
					}
				}
				return base.Description;
			}
		}

		/// <summary>
		/// Determines if the control should be inserted into the documentation
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		private bool IsRelevantType(Type objType)
		{
			if (objType != null)
			{
				if (objType != typeof(object))
				{
					// A type is relevant if it is Skin itself or derives from it, walking BaseType
					// until null or object. The match is by full name string, not by Type
					// identity. Interfaces have a null BaseType, so they are never relevant.
					return (objType.FullName == "Gizmox.WebGUI.Forms.Skins.Skin") || IsRelevantType(objType.BaseType);
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the node assembly
		/// </summary>
		public Assembly NodeAssembly
		{
			get { return this.mobjNodeAssembly; }
		}
		/// <summary>
		/// Return the dup file name
		/// </summary>
		protected override string DumpName
		{
			get { return "assembly"; }
		}


		protected override string HTMLBodyNodesTitle
		{
			get { return "Namespaces"; }
		}
		/// <summary>
		/// Returns the proejct icon
		/// </summary>
		internal override int ProjectIcon
		{
			get
			{
				return 45;
			}
		}


		protected override string ProjectNodeType
		{
			get { return "Assembly"; }
		}


		protected override void WriteHTMLSeeAlso(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			
		}
		#endregion
	}
}
