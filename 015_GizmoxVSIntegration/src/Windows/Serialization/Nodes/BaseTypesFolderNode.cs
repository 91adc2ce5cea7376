using System;
using System.Collections.Generic;

namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
	/// <summary>
	/// This folder will display the primitive types for a given type.
	/// </summary>
	public class BaseTypesFolderNode : FolderNode
	{
		private Type mobjType = null;

		/// <summary>
		/// An array type is shown through its element type, so Foo[] lists Foo's base.
		/// </summary>
		public BaseTypesFolderNode(ElementNode objParent, Type objType)
			: base(objParent, "Base Types", "BaseTypes")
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

                // Only one level is shown, the direct base. Deeper bases appear by expanding that
                // node.
                if (IsVisibleBaseType())
                {
                    objNodes.Add(Solution.GetTypeReference(this, mobjType.BaseType)); 
                }
			}

			return objNodes;
		}

        /// <summary>
        /// Hides the implicit bases object, ValueType and Enum. Without this check, every class,
        /// struct and enum would show a folder with no useful content.
        /// </summary>
        private bool IsVisibleBaseType()
        {
            bool blnIsVisibleBaseType = true;

            // Make sure that base type exists.
            blnIsVisibleBaseType &= mobjType.BaseType != null;

            // Make sure that base type is not object.
            blnIsVisibleBaseType &= mobjType.BaseType != typeof(object);

            // Make sure that base type is not a value type.
            blnIsVisibleBaseType &= mobjType.BaseType != typeof(ValueType);

            // Make sure that base type is not enum.
            blnIsVisibleBaseType &= mobjType.BaseType != typeof(Enum);
            return blnIsVisibleBaseType;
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
				return true;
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
