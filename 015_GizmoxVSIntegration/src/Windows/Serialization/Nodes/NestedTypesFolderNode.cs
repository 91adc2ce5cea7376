/*
 * A folder node that lists the public and non-public nested types of a type as type-reference
 * children, using the element type for arrays. It is shown only in the type tree and only when at
 * least one nested type exists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	/// <summary>
	/// This folder will display all nested types for a given type.
	/// </summary>
	public class NestedTypesFolderNode : FolderNode
	{
		private Type mobjType = null;

		public NestedTypesFolderNode(ElementNode objParent, Type objType)
			: base(objParent, "Nested Types", "BaseTypes")
        {
            if (objType.IsArray)
            {
                mobjType = objType.GetElementType();
            }
            else
            {
                mobjType = objType;
            }
        }

		internal override List<ElementNode> CreateNodes()
		{
			List<ElementNode> objNodes = new List<ElementNode>();

			SolutionNode objSolutionNode = Solution;
			if (objSolutionNode != null)
			{
				// Only types declared directly inside this type are returned, because reflection
				// does not report nested types of base types here.
				Type[] objNestedTypes = mobjType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic);
				foreach (Type objNestedType in objNestedTypes)
				{
                    objNodes.Add(Solution.GetTypeReference(this, objNestedType));
				}
			}

			return objNodes;
		}

		/// <summary>
		/// Unlike FolderNode's rule, a non-empty folder is limited to the type tree instead of
		/// taking the base visibility.
		/// </summary>
		internal override ElementNodeVisibility GetNodeVisibility()
		{
			// Make sure that there are nested types.
			if (NodeCount > 0)
			{
				return ElementNodeVisibility.TypeTreeOnly;
			}
			else
			{
				return ElementNodeVisibility.None;
			}
		}

		internal override Boolean CheckExceptions
		{
			get
			{
				return false;
			}
		}

		internal override Boolean CheckExceptionsForParent
		{
			get
			{
				return false;
			}
		}

		public override ElementType ElementType
		{
			get
			{
				return ElementType.Folder;
			}
		}
	}
}
