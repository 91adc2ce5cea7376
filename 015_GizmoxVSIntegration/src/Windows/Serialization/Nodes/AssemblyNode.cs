/*
 * Represents one loaded assembly in the serialization tree, either backed by a Visual Studio
 * project, which makes it dynamic and unlocked, or standing alone and locked. Its children are
 * built on demand. The first child is a lazily created referenced-assemblies folder. After it
 * comes one namespace node for each distinct namespace that holds top-level classes or structs
 * passing IsVWGUIInheritedType. A derived-type search scans this assembly and then each assembly
 * under the referenced folder, and all matches go into one shared list without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.UI;

#pragma warning disable 1591 // Ignore missing xml comment documentation
namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	public class AssemblyNode : ElementNode
    {
		private Assembly mobjAssembly = null;

		/// <summary>
		/// Exposed through ReferencedAssemblies. The referenced folder child does not read this
		/// array; it gets its references from the assembly's own metadata.
		/// </summary>
		private Assembly[] mobjReferences = null;

		/// <summary>
		/// A non-null project makes the node dynamic. That changes Icon to "Project" and makes
		/// IsLocked false.
		/// </summary>
		private Project mobjProject = null;

		private ReferencedAssembliesFolderNode mobjReferenceAssembliesNode = null;

		/// <summary>
		/// constructor for packages
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="objAssembly"></param>
		/// <param name="objProject"></param>
		/// <param name="objReferences"></param>
		public AssemblyNode(ElementNode objParent, Assembly objAssembly, Project objProject, Assembly[] objReferences)
			: base(objParent, objAssembly.FullName)
		{
			this.mobjAssembly = objAssembly;
			this.mobjReferences = objReferences;

			this.mobjProject = objProject;
		}

		/// <summary>
		/// Gets whether this instance is valid.
		/// </summary>
		public bool IsValidAssembly
		{
			get
			{
				return this.Assembly != null;
			}
		}

		/// <summary>
		/// Gets whether children will check exceptions inheritance or not.
		/// </summary>
		internal override bool CheckExceptionsForParent
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the icon of the node
		/// </summary>
		public override string Icon
		{
			get
			{
				if (this.mobjProject != null)
				{
					return "Project";
				}
				else
				{
					return "Assembly";
				}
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
		/// Gets the code project.
		/// </summary>
		public override Project CodeProject
		{
			get
			{
				return this.mobjProject;
			}
		}

		/// <summary>
		/// Dynamic means backed by a project. IsLocked is the inverse, so an assembly added without
		/// a project cannot be modified.
		/// </summary>
		public bool IsDynamic
		{
			get
			{
				return this.mobjProject != null;
			}
		}

		/// <summary>
		/// Returns whether node can be modified or not.
		/// </summary>
		public override bool IsLocked
		{
			get
			{
				return !this.IsDynamic;
			}
		}

		/// <summary>
		/// Gets the assembly.
		/// </summary>
		public override Assembly Assembly
		{
			get
			{
				return this.mobjAssembly;
			}
		}

		/// <summary>
		/// Gets the referenced assemblies.
		/// </summary>
		public Assembly[] ReferencedAssemblies
		{
			get
			{
				return this.mobjReferences;
			}
		}

		/// <summary>
		/// Gets the assembly name.
		/// </summary>
		public override string AssemblyName
		{
			get
			{
				Assembly objAssembly = this.Assembly;
				// A missing assembly yields an empty name instead of null.
				if (objAssembly != null)
				{
					return objAssembly.FullName;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets the reference assemblies node.
		/// </summary>
		public ReferencedAssembliesFolderNode ReferenceAssembliesNode
		{
			get
			{
				// The folder is created once and cached, so CreateNodes and GetDerivedTypes work
				// with the same folder node and the children it has already loaded.
				if (this.mobjReferenceAssembliesNode == null)
				{
					this.mobjReferenceAssembliesNode = new ReferencedAssembliesFolderNode(this, this.Assembly);
				}

				return this.mobjReferenceAssembliesNode;
			}
		}

		/// <summary>
		/// Gets the children nodes
		/// </summary>
		/// <returns></returns>
		internal override List<ElementNode> CreateNodes()
		{
			List<ElementNode> objChildren = new List<ElementNode>();

			// The folder is always the first child. It is added even when the assembly is invalid
			// or type loading fails.
			objChildren.Add(this.ReferenceAssembliesNode);

			if (this.IsValidAssembly == true)
			{

				// Assembly.GetTypes can throw, for example ReflectionTypeLoadException when some
				// types fail to load. The catch turns any failure into an ErrorNode child, so
				// namespace nodes found up to that point are lost but the folder node stays.
				try
				{


                    // The List and Contains check keep namespaces unique in first-seen order. For
                    // example, types A.X, B.Y and A.Z yield [A, B]. Types with a null or empty
                    // namespace are dropped and get no node.
                    List<string> strNamespaces = new List<string>();

                    foreach (Type objType in this.Assembly.GetTypes())
                    {
                        if (!objType.IsNested)
                        {
                            if (IsStructOrClass(objType))
                            {
                                if (this.IsVWGUIInheritedType(objType))
                                {
                                    if (!String.IsNullOrEmpty(objType.Namespace))
                                    {
                                        if (!strNamespaces.Contains(objType.Namespace))
                                        {
                                            strNamespaces.Add(objType.Namespace);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    foreach(string strNamespace in strNamespaces)
                    {
                        // Each NamespaceNode scans the assembly again with the same filters, plus
                        // a skin-type exclusion, to build its type children.
                        objChildren.Add(new NamespaceNode(this, this.Assembly, strNamespace));

                    }



				}
				catch (Exception objException)
				{
					objChildren.Add(new ErrorNode(this, objException));
				}


			}


			return objChildren;
		}

		/// <summary>
		/// Gets all the derived types
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		internal IEnumerable<Type> GetDerivedTypes(Type objType)
		{
			// Any exception from either scan is swallowed. The result then holds whatever was
			// found before the failure, or is empty.
			List<Type> objAssemblyDerivedTypes = new List<Type>();
			Assembly objAssembly = this.Assembly;
			if (objAssembly != null)
			{
				try
				{
					// This assembly is searched first, and the referenced folder then appends its
					// matches to the same list.
					GetDerivedTypes(objAssembly, objAssemblyDerivedTypes, objType);

					this.ReferenceAssembliesNode.GetDerivedTypes(objAssemblyDerivedTypes, objType);
				}
				catch (Exception)
				{
				}
			}

			return objAssemblyDerivedTypes;
		}

		/// <summary>
		/// Adds each type in objAssembly that is assignable to objType, leaving out objType itself
		/// and types already in the list, so several assemblies can fill one list. IsAssignableFrom
		/// also matches interface implementers. For example, with objType Base and types Base,
		/// Derived and Other, only Derived is added.
		/// </summary>
		public static void GetDerivedTypes(Assembly objAssembly, List<Type> objDerivedTypes, Type objType)
		{
            Type[] arrTypes = objAssembly.GetTypes();
            for (int i = 0; i < arrTypes.Length; i++)
            {
                Type objAssemblyType = arrTypes[i];
                if ((objType.IsAssignableFrom(objAssemblyType)) && (objAssemblyType != objType))
                {
                    if (!objDerivedTypes.Contains(objAssemblyType))
                    {
                        objDerivedTypes.Add(objAssemblyType);
                    }
                }
            }
		}

		/// <summary>
		/// Gets the node visibility flags.
		/// </summary>
		/// <returns></returns>
		internal override ElementNodeVisibility GetNodeVisibility()
		{
			return ElementNodeVisibility.TypeTreeOnly;
		}
    }
}
