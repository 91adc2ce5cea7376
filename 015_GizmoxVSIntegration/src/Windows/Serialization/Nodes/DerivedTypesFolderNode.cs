/*
 * A folder node that lists, as type-reference children, the types the solution node reports as
 * derived from a given type; array types are unwrapped to their element type first.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	/// <summary>
	/// This folder will display derived types.
	/// </summary>
	public class DerivedTypesFolderNode : FolderNode
	{
		private Type mobjType = null;

		public DerivedTypesFolderNode(ElementNode objParent, Type objType)
			: base(objParent, "Derived Types", "DerivedTypes")
        {
            // For an array such as Foo[], the derived types of Foo are listed.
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
			// Without a solution node the folder gets no children, and FolderNode's visibility
			// rule then hides it.
			if (objSolutionNode != null)
			{
                List<Type> objDerivedTypes = objSolutionNode.GetDerivedTypes(mobjType);
				foreach (Type objDerivedType in objDerivedTypes)
				{
                    objNodes.Add(Solution.GetTypeReference(this, objDerivedType));
				}
			}

			return objNodes;
		}

		internal override Boolean CheckExceptions
		{
			get
			{
				return true;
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
