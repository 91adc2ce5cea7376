using System;
using System.IO;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Documents one type. Child sections exist only when CodeFolder.Create finds a folder for the
	/// type. The resources node is built first because the methods, classes and templates nodes
	/// read from it, and it is added last. Member lookups fall back to the base type's node.
	/// </summary>
	public class CodeProjectTypeNode : CodeProjectNode
	{
		/// <summary>
		/// Its BaseType chain drives the lookup fallback and the inheritance hierarchy. Its
		/// inheritors drive the reference search.
		/// </summary>
		private readonly Type mobjNodeType = null;

		/// <summary>
		/// The documented Folder
		/// </summary>
		private CodeFolder mobjNodeFolder = null;

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="objParent">The documented object's container.</param>
		/// <param name="objNodeType">The documented type.</param>
		/// <param name="objConsole"></param>
		/// <param name="objStorage"></param>
		public CodeProjectTypeNode(CodeProjectNode objParent, Type objNodeType, IReflectorConsole objConsole, IReflectorStorage objStorage)
			: base(objParent, objNodeType.Name, objConsole, objStorage)
		{
			mobjNodeType = objNodeType;
		}

		#region Properties

		/// <summary>
		/// The image name.
		/// </summary>
		internal override string ImageName
		{
			get { return "Type.gif"; }
		}

		/// <summary>
		/// TYpe
		/// </summary>
		public Type NodeType
		{
			get { return mobjNodeType; }
		}

		#endregion

		#region Hierachy and members

		/// <summary>
		/// Returns document root node
		/// </summary>
		/// <returns></returns>
		protected override CodeProjectNode[] LoadNodes()
		{
			//Return array
			List<CodeProjectNode> arrNodes = new List<CodeProjectNode>();

			//Get folder
			var objNodeFolder = this.NodeFolder;

			//Verify there is such a folder
			if (objNodeFolder != null)
			{
				//Create Resources node
				CodeProjectTypeResourcesNode objResources = new CodeProjectTypeResourcesNode(this, objNodeFolder.Files, this.Console, this.Storage);

				//Add Properties
				arrNodes.Add(new CodeProjectTypePropertiesNode(this, mobjNodeType, this.Console, this.Storage));
				//Add methods
				arrNodes.Add(new CodeProjectTypeMethodsNode(this, objResources, this.Console, this.Storage));
				//Add classes
				arrNodes.Add(new CodeProjectTypeClassesNode(this, objResources, this.Console, this.Storage));
				//Add templates
				arrNodes.Add(new CodeProjectTypeTemplatesNode(this, objResources, this.Console, this.Storage));
				//Resources
				arrNodes.Add(objResources);
			}

			//Return array
			return arrNodes.ToArray();
		}

		/// <summary>
		/// Lookup for the node of the given class reference in the given code context
		/// </summary>
		/// <param name="strClassName"></param>
		/// <returns></returns>
		internal override CodeProjectTypeMemberNode GetClassByName(string strClassName)
		{
			//Iterate members
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				//Attempt to cast to class node
				CodeProjectTypeClassesNode objClasses = objNode as CodeProjectTypeClassesNode;

				//Verify cast was successfull
				if (objClasses != null)
				{
					//Iterate classes
					foreach (CodeProjectNode objClassNode in objClasses.Nodes)
					{
						//Check if class is the class we are looking for
						if (objClassNode.Name == strClassName)
						{
							// The first name match ends the search, so a member declared here
							// hides a same-named one on a base type.
							return objClassNode as CodeProjectTypeMemberNode;
						}
					}
				}
			}

			//Attempt to find the class in our base class node
			CodeProjectTypeNode objTypeNode = this.GetTypeNode(mobjNodeType.BaseType);

			//Check if type was found
			if (objTypeNode != null)
			{
				//Get class member
				return objTypeNode.GetClassByName(strClassName);
			}

			//Not found
			return null;
		}

		/// <summary>
		/// Looks for the node of the given method reference in the code
		/// </summary>
		/// <param name="strMethodName"></param>
		/// <returns></returns>
		internal override CodeProjectTypeMemberNode GetMethodByName(string strMethodName)
		{
			//Iterate members
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				//Attempt to cast to methods node
				CodeProjectTypeMethodsNode objMethods = objNode as CodeProjectTypeMethodsNode;

				//Verify cast was successfull
				if (objMethods != null)
				{
					//Iterate methods
					foreach (CodeProjectNode objMethodNode in objMethods.Nodes)
					{
						//Check if method is the method we are looking for
						if (objMethodNode.Name == strMethodName)
						{
							// The first match wins, so a method declared here hides a base type's
							// method of the same name.
							return objMethodNode as CodeProjectTypeMemberNode;
						}
					}
				}
			}
			//Attempt to find the method in our base class node
			CodeProjectTypeNode objTypeNode = this.GetTypeNode(mobjNodeType.BaseType);

			//Check if type was found
			if (objTypeNode != null)
			{
				//Get method member
				return objTypeNode.GetMethodByName(strMethodName);
			}
			//Not found
			return null;
		}

		/// <summary>
		/// Lookup for the node of the given property reference in the code
		/// </summary>
		/// <param name="strPropertyName"></param>
		/// <returns></returns>
		internal override CodeProjectTypePropertyNode GetPropertyByName(string strPropertyName)
		{
			//Iterate members
			foreach (CodeProjectNode objNode in this.Nodes)
			{

				//Attempt to cast to properties node
				CodeProjectTypePropertiesNode objProperties = objNode as CodeProjectTypePropertiesNode;

				//Verify cast was successfull
				if (objProperties != null)
				{
					//Iterate properties
					foreach (CodeProjectNode objPropertyNode in objProperties.Nodes)
					{
						//Check if property is the property we are looking for
						if (objPropertyNode.Name == strPropertyName)
						{
							// The first match wins, so a property declared here hides a base
							// type's property of the same name.
							return objPropertyNode as CodeProjectTypePropertyNode;
						}
					}
				}
			}
			//Attempt to find the property in our base class node
			CodeProjectTypeNode objTypeNode = this.GetTypeNode(mobjNodeType.BaseType);

			//Check if type was found
			if (objTypeNode != null)
			{
				//Get property member
				return objTypeNode.GetPropertyByName(strPropertyName);
			}
			//Not found
			return null;
		}

		/// <summary>
		/// Lookup for the node of the given template reference in the given code context
		/// </summary>
		/// <param name="strTemplateName"></param>
		/// <returns></returns>
		internal override CodeProjectTypeMemberNode GetTemplateByName(string strTemplateName)
		{
			//Iterate members
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				//Attempt to cast to templates node
				CodeProjectTypeTemplatesNode objTemplates = objNode as CodeProjectTypeTemplatesNode;

				//Verify cast was successfull
				if (objTemplates != null)
				{
					//Iterate templates
					foreach (CodeProjectNode objTemplateNode in objTemplates.Nodes)
					{
						//Check if template is the template we are looking for
						if (objTemplateNode.Name == strTemplateName)
						{
							// The first match wins, so a template declared here hides a base
							// type's template of the same name.
							return objTemplateNode as CodeProjectTypeMemberNode;
						}
					}
				}
			}

			//Attempt to find the template in our base class node
			CodeProjectTypeNode objTypeNode = this.GetTypeNode(mobjNodeType.BaseType);

			//Check if type was found
			if (objTypeNode != null)
			{
				//Get template member
				return objTypeNode.GetTemplateByName(strTemplateName);
			}

			//Not found
			return null;
		}

		#endregion

		#region References

		/// <summary>
		/// Returns all the references to all the members of a given type
		/// </summary>
		/// <param name="objOwnerNode"></param>
		/// <param name="enmReferenceType"></param>
		/// <param name="strMemberName"></param>
		/// <returns></returns>
		protected override CodeProjectNode[] GetReferencingNodes(CodeProjectTypeMemberNode objOwnerNode, CodeReferenceType enmReferenceType, string strMemberName)
		{
			//Allocate nodes
			List<CodeProjectNode> arrNodes = new List<CodeProjectNode>();

			//Load references
			LoadReferencingNodes(arrNodes, objOwnerNode, enmReferenceType, strMemberName);

			//Return nodes
			return arrNodes.ToArray();
		}

		/// <summary>
		/// Returns all the references to all the members of a given type
		/// </summary>
		/// <param name="objReferencingNodes"></param>
		/// <param name="objOwnerNode"></param>
		/// <param name="enmReferenceType"></param>
		/// <param name="strMemberName"></param>
		/// <returns></returns>
		internal override void LoadReferencingNodes(List<CodeProjectNode> objReferencingNodes, CodeProjectNode objOwnerNode, CodeReferenceType enmReferenceType, string strMemberName)
		{
			//Load self references
			base.LoadReferencingNodes(objReferencingNodes, objOwnerNode, enmReferenceType, strMemberName);

			//Check for inheriting types
			CodeProjectTypeNode[] arrInherited = GetInheritedTypeNodes(this.mobjNodeType);
			
			//Verify we got some inheriting types
			if (arrInherited != null)
			{
				//Iterate all types
				foreach (CodeProjectTypeNode objType in arrInherited)
				{
					// Each inheriting type adds its own references, then recurses into its own
					// inheritors. Everything goes into the one shared list, after this type's
					// entries.
					objType.LoadReferencingNodes(objReferencingNodes, objOwnerNode, enmReferenceType, strMemberName);
				}
			}
		}

		#endregion

		/// <summary>
		/// Gets whether the sub nodes are sorted
		/// </summary>
		protected override bool IsSorted
		{
			get
			{
				// Sections are added in a fixed order by LoadNodes, and this reports them as not
				// sorted.
				return false;
			}
		}

		#region Folders and Files

		/// <summary>
		/// File folder
		/// </summary>
		private CodeFolder NodeFolder
		{
			// Created on first access. If Create returns null, nothing is cached and the next
			// access tries again.
			get
			{
				//Check if folder was not loaded yet
				if (mobjNodeFolder == null)
				{
					//Create or retrieve folder
					mobjNodeFolder = CodeFolder.Create(this.NodeType, this.Console, this.Storage);
				}
				return mobjNodeFolder;
			}
		}

		#endregion

		#region HTML

		/// <summary>
		/// Allow caller to write the content of the node before and after the children
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			//Check if there are sections
			if (this.Nodes.Length > 0)
			{
				//Start header
				CodeProjectNode.WriteHTMLCollapsableSectionHeader(objWriter, objCurrentNode, "Sections", "SectionsTable");
				//Create sections overview
				objWriter.WriteLine("<ul class=\"AchorsList\">");

				//Iterate Sections
				foreach (var objSectionNode in this.Nodes)
				{
					//Verify we should render this section
					if (objSectionNode.Nodes.Length > 0)
					{
						//Write section table anchors
						objSectionNode.WriteHTMLBodyAnchors(objWriter, objCurrentNode);
					}
				}

				//Inheritance Hierarchy
				WriteHTMLAnchor(objWriter, "Hierarchy", "InheritanceHierarchy");

				//Ending Ul
				objWriter.WriteLine("</ul>");
			
				//End section header
				CodeProjectNode.WriteHTMLCollapsableSectionFooter(objWriter, false);
			}
			
			//Iterate nodes and write their html
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				// Every section writes its body here, including those left out of the anchor list
				// above because they have no children. The Hierarchy anchor is always listed.
				objNode.WriteHTMLBody(objWriter, objCurrentNode);
			}
		}

		/// <summary>
		/// Allow caller to write the content of the node before and after the children
		/// </summary>
		/// <param name="objWriter"></param>
		protected override void WriteHTMLBodyFooter(System.IO.StreamWriter objWriter)
		{
			//Inheritance Hierarchy
			WriteHTMLInheritanceHierarchy(objWriter);
			
			//Cal base
			base.WriteHTMLBodyFooter(objWriter);
		}

		/// <summary>
		/// Inheritance Hierarchy section
		/// </summary>
		/// <param name="objWriter"></param>
		private void WriteHTMLInheritanceHierarchy(System.IO.StreamWriter objWriter)
		{
			//Start header
			CodeProjectNode.WriteHTMLCollapsableSectionHeader(objWriter, this, "Inheritance Hierarchy", "InheritanceHierarchy");
	
			//Write hierarchy
			WriteHTMLInheritanceHierarchy(objWriter, this, this.mobjNodeType);

			//End section header
			CodeProjectNode.WriteHTMLCollapsableSectionFooter(objWriter);
			
		}

		/// <summary>
		/// Recursive method for creating inheritance hierarchy
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		/// <param name="objType"></param>
		private int WriteHTMLInheritanceHierarchy(StreamWriter objWriter, CodeProjectNode objCurrentNode, Type objType)
		{
			//Allocate indet
			int intIndent = 0;

			//Write base type
			if (objType.BaseType != null)
			{
				// Base types are written first, so the root of the chain gets indent 0 and each
				// derived level one more. For C : B : object, object is at 0, B at 1, C at 2, and
				// C's inheritors at 3. The return value is depth plus one.
				intIndent += WriteHTMLInheritanceHierarchy(objWriter, objCurrentNode, objType.BaseType);
			}

			//Write indent
			WriteHTMLIndent(objWriter, intIndent);
			
			//Write current type
			WriteHTMLTypeLink(objWriter, objCurrentNode, objType);

			//Check if we are the current type
			if (this.mobjNodeType == objType)
			{
				//Get types
				CodeProjectTypeNode[] arrNodes = this.GetInheritedTypeNodes(this.mobjNodeType);

				//Iterate nodes
				foreach (CodeProjectTypeNode objTypeNode in arrNodes)
				{
					//Write indent
					WriteHTMLIndent(objWriter, intIndent+1);

					//Write inheriting type
					WriteHTMLTypeLink(objWriter, objCurrentNode, objTypeNode.NodeType);
				}
			}

			//Return indent
			return intIndent + 1;
		}

		/// <summary>
		/// Gets the html title of the members section
		/// </summary>
		protected override string HTMLBodyNodesTitle
		{
			get
			{
				// Title of the members section on the type page.
				return "Members";
			}
		}

		/// <summary>
		/// File name suffix
		/// </summary>
		protected override string DumpName
		{
			// File name suffix used for this type's page.
			get { return "skin"; }
		}

		/// <summary>
		/// The project node type
		/// </summary>
		protected override string ProjectNodeType
		{
			get
			{
				return "Type";
			}
		}

		#endregion
	}
}
