using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE80;
using EnvDTE;
using System.Reflection;
using Gizmox.VSIntegration.Windows.Serialization.UI;

#pragma warning disable 1591 // Ignore missing xml comment documentation
namespace Gizmox.VSIntegration.Windows.Serialization.Nodes
{
    /// <summary>
    /// Lists the top level class or struct types of one namespace in an assembly. Each type is
    /// shown as a reference to the solution-wide TypeNode.
    /// </summary>
    public class NamespaceNode : ElementNode
    {
        private Assembly mobjAssembly;
        private string mstrNamespace;

        /// <summary>
        /// Constructs a namespace node.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="objAssembly"></param>
        /// <param name="strNamespace"></param>
        public NamespaceNode(ElementNode objParent, Assembly objAssembly, string strNamespace)
            : base(objParent, strNamespace)
        {
            this.mobjAssembly = objAssembly;
            this.mstrNamespace = strNamespace;
        }

        /// <summary>
        /// Gets the icon name for this node.
        /// </summary>
        public override string Icon
        {
            get
            {
                return "Namespace";
            }
        }



		/// <summary>
		/// Gets the children nodes
		/// </summary>
		/// <returns></returns>
		internal override List<ElementNode> CreateNodes()
		{
			List<ElementNode> objNodes = new List<ElementNode>();
			if (this.mobjAssembly != null)
			{
				foreach (Type objType in this.mobjAssembly.GetTypes())
				{
                    if (!objType.IsNested)
					{
						if (IsStructOrClass(objType))
						{
							if (IsVWGUIInheritedType(objType))
							{
								// The namespace compare is exact, so types of child namespaces are
								// not listed here.
								if (objType.Namespace == this.mstrNamespace)
								{
									// Types deriving from the Skin class are left out of the tree.
									if (!IsSkinType(objType))
									{
										objNodes.Add(this.Solution.GetTypeReference(this, objType));
									}
								}
							}
						}
					}
				}
			}

			return objNodes;
        }

        /// <summary>
        /// Walks the base type chain by full name and stops at object or a null base. A type that
        /// is itself the Skin class counts as a skin.
        /// </summary>
        private bool IsSkinType(Type objType)
        {
            if (objType != null && objType != typeof(System.Object))
            {
                if (objType.FullName == "Gizmox.WebGUI.Forms.Skins.Skin")
                {
                    return true;
                }
                else
                {
                    return IsSkinType(objType.BaseType);
                }

            }
            return false;

        }
		/// <summary>
		/// Gets whether children will check exceptions or not.
		/// </summary>
		internal override bool CheckExceptions
		{
			get
			{
				return true;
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
		/// Gets the visibility flags.
		/// </summary>
		/// <returns></returns>
		internal override ElementNodeVisibility GetNodeVisibility()
		{
			return ElementNodeVisibility.TypeTreeOnly;
		}


    }
}
#pragma warning restore 1591 // Ignore missing xml comment documentation
