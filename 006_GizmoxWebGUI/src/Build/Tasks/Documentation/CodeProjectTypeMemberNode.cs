/*
 * Represents one member of a code type (a method, template, class or other member) as a node in a
 * documentation project tree. The member's runtime type selects the node's image, node-type label
 * and the kind of reference searched for. Its child nodes are usage nodes found by searching for
 * references of that kind to the member's name. WriteHTMLBody renders the member's page from those
 * children: a section index, parameter or argument tables, colorized source, and separate tables
 * for referencing members and referencing resources.
 */
#region Using
using System.Collections.Generic;
using System.IO;
using System.Xml;
#endregion

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	public class CodeProjectTypeMemberNode : CodeProjectNode
	{
		/// <summary>
		/// Set once in the constructor, whose base call reads objMember.Name, so the member cannot
		/// be null; every override below reads from it.
		/// </summary>
		private readonly CodeMember mobjMember = null;

		public CodeProjectTypeMemberNode(CodeProjectNode objParent, CodeMember objMember, IReflectorConsole objConsole, IReflectorStorage objStorage): 
			base(objParent, objMember.Name, objConsole, objStorage)
		{
			mobjMember = objMember;
		}
		
		/// <summary>
		/// The checks run in order, so a member matching none of the three types gets
		/// "Resource.gif".
		/// </summary>
		internal override string ImageName
		{
			get
			{
				if(mobjMember is CodeMethod)
				{
					return "Method.gif";
				}
				else if(mobjMember is CodeTemplate)
				{
					return "Template.gif";
				}
				else if(mobjMember is CodeClass)
				{
					return "Class.gif";
				}
				else
				{
					return "Resource.gif";
				}
			}
		}
		
		/// <summary>
		/// Passes this node, the member's reference kind and the member's name to the inherited
		/// search; for a member of an unmatched type the kind is CodeReferenceType.Unkown.
		/// </summary>
		protected override CodeProjectNode[] LoadNodes()
		{
			return GetReferencingNodes(this, GetReferenceType(), mobjMember.Name);
		}

		private CodeReferenceType GetReferenceType()
		{
			if(mobjMember is CodeMethod)
			{
				return CodeReferenceType.ScriptVariableOrMethod;
			}
			else if(mobjMember is CodeTemplate)
			{
				return CodeReferenceType.XsltTemplate;
			}
			else if(mobjMember is CodeClass)
			{
				return CodeReferenceType.CssClass;
			}
			else
			{
				return CodeReferenceType.Unkown;
			}
		}
        
		/// <summary>
		/// Called during a reference search, this node is the candidate that may reference
		/// strMemberName. It adds one usage node, owned by objOwnerNode and pointing back here, for
		/// each of its own member's references that matches both kind and name. Two matching
		/// references therefore add two usage nodes, and a member with no references adds none.
		/// </summary>
		internal override void LoadReferencingNodes(List<CodeProjectNode> objReferencingNodes, CodeProjectNode objOwnerNode, CodeReferenceType enmReferenceType, string strMemberName)
		{
			foreach(CodeMemberReference objReference in mobjMember.References)
			{
				if(objReference.Type == enmReferenceType)
				{
					if(objReference.Name == strMemberName)
					{
						objReferencingNodes.Add(new CodeProjectTypeMemberUsageNode(objOwnerNode, this, Console, Storage));
					}
				}
			}
		}
		
		
		protected override void Dump(XmlTextWriter objWriter)
		{
			mobjMember.Dump(objWriter);
		}
		
		protected override string DumpName
		{
			get
			{
				return "member";
			}
		}

		internal CodeMember NodeMember
		{
			get
			{
				return mobjMember;
			}
		}

		/// <summary>
		/// Every member node reports the same project icon, whatever its member type.
		/// </summary>
		internal override int ProjectIcon
		{
			get
			{
				return 17;
			}
		}

		/// <summary>
		/// Unlike ImageName, a CodeClass member has no case here, so it falls through to the base
		/// label along with any other unmatched type.
		/// </summary>
		protected override string ProjectNodeType
		{
			get
			{
				if(mobjMember is CodeMethod)
				{
					return "Method";
				}
				else if(mobjMember is CodeTemplate)
				{
					return "Template";
				}
				else
				{
					return base.ProjectNodeType;
				}
			}
		}

		public override string Description
		{
			get
			{
				return mobjMember.Description; 
			}
		}

		/// <summary>
		/// The index of anchors is written first; the sections follow in the same order as their
		/// anchors.
		/// </summary>
		internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			WriteHTMLCollapsableSectionHeader(objWriter, objCurrentNode, "Sections", "SectionsTable");
			objWriter.WriteLine("<ul class=\"AchorsList\">");
			WriteHTMLAnchor(objWriter, "Parameters", "ParametersTable");
			WriteHTMLAnchor(objWriter, "Arguments", "ArgumentsTable");
		    WriteHTMLAnchor(objWriter, "Code", "CodeSection");
            WriteHTMLAnchor(objWriter, "Referencing Members", "MemberReferencesTable");
			WriteHTMLAnchor(objWriter, "Referencing Resources", "ResourceReferencesTable");
			objWriter.WriteLine("</ul>");
			WriteHTMLCollapsableSectionFooter(objWriter, false);
			
			// templates
			CodeTemplate objTemplate = mobjMember as CodeTemplate;
			// Only a CodeTemplate gets a Parameters table.
			if(objTemplate != null)
			{
				WriteHTMLTableHeader(objWriter, objCurrentNode, "Parameters", "ParametersTable");
				WriteHTMLTableColumns(objWriter, 20, 300, 0);
				WriteHTMLTableTitles(objWriter, null, "Name", "Description");
				foreach(CodeParameter objParameter in objTemplate.Parameters)
				{
					WriteHTMLTableCells(objWriter, objCurrentNode.GetNodeImageHTML("Property.gif"), objParameter.Name, objParameter.Description);
				}
				WriteHTMLTableFooter(objWriter);
			}

			// methods
			CodeMethod objMethod = mobjMember as CodeMethod;
			// Only a CodeMethod gets an Arguments table, with the same layout as the template
			// table, so a member gets at most one of the two.
			if(objMethod != null)
			{
				WriteHTMLTableHeader(objWriter, objCurrentNode, "Arguments", "ArgumentsTable");
				WriteHTMLTableColumns(objWriter, 20, 300, 0);
				WriteHTMLTableTitles(objWriter, null, "Name", "Description");
				foreach(CodeParameter objParameter in objMethod.Parameters)
				{
					WriteHTMLTableCells(objWriter, objCurrentNode.GetNodeImageHTML("Property.gif"), objParameter.Name, objParameter.Description);
				}
				WriteHTMLTableFooter(objWriter);
			}

		    // Unlike the tables, the code section is passed this node instead of objCurrentNode.
		    WriteHTMLCollapsableSectionHeader(objWriter, this, "Code", "CodeSection");
            WriteHTMLMemberCode(objWriter, this);
		    WriteHTMLCollapsableSectionFooter(objWriter);

            CodeProjectNode[] arrReferencingMembers = GetReferencingMembers();
            // The table is skipped entirely when no child usage node is flagged as a member.
            if (arrReferencingMembers.Length > 0)
            {
                WriteHTMLTableHeader(objWriter, objCurrentNode, "Referencing Members", "MemberReferencesTable");
                WriteHTMLTableColumns(objWriter, 20, 200, 200, 0);
                WriteHTMLTableTitles(objWriter, null, "Name", "Owner", "Description");
                foreach (CodeProjectNode objReferencingNode in arrReferencingMembers)
                {
                    CodeProjectTypeMemberUsageNode objMemberReferencingNode = objReferencingNode as CodeProjectTypeMemberUsageNode;
                    if (objMemberReferencingNode != null)
                    {
                        // Member rows link to both the usage node and its owner, so they carry the
                        // extra Owner column.
                        WriteHTMLTableCells(objWriter, objCurrentNode.GetNodeImageHTML(objMemberReferencingNode.ImageName), objMemberReferencingNode.GetNodeLinkHTML(this), objMemberReferencingNode.GetNodeOwnerLinkHTML(this), objMemberReferencingNode.Description);
                    }
                }
                WriteHTMLTableFooter(objWriter);
            }

            CodeProjectNode[] arrReferencingResources = GetReferencingResources();
            // Resource rows link through GetRelativeUrl on the usage node's project file and show
            // its display name, with no owner column.
            if (arrReferencingResources.Length > 0)
            {
                WriteHTMLTableHeader(objWriter, objCurrentNode, "Referencing Resources", "ResourceReferencesTable");
                WriteHTMLTableColumns(objWriter, 20, 300, 0);
                WriteHTMLTableTitles(objWriter, null, "Name", "Description");
                foreach (CodeProjectNode objReferencingNode in arrReferencingResources)
                {
                    CodeProjectTypeMemberUsageNode objMemberReferencingNode = objReferencingNode as CodeProjectTypeMemberUsageNode;
                    if (objMemberReferencingNode != null)
                    {
                        WriteHTMLTableCells(objWriter, objCurrentNode.GetNodeImageHTML(objMemberReferencingNode.ImageName), string.Format("<a href=\"{0}\">{1}</a>", GetRelativeUrl(objMemberReferencingNode.ProjectFile), objMemberReferencingNode.DisplayName), objMemberReferencingNode.Description);
                    }
                }
                WriteHTMLTableFooter(objWriter);
            }
		}
	    
         /// <summary>
         /// Returns the child usage nodes whose IsResource is true, skipping children of any other
         /// node type. A node flagged both as resource and as member appears in both tables.
         /// </summary>
         CodeProjectNode[] GetReferencingResources()
        {
            List<CodeProjectNode> objReferencingNodes = new List<CodeProjectNode>();
            foreach (CodeProjectNode objNode in Nodes)
            {
                CodeProjectTypeMemberUsageNode objMemberNode = objNode as CodeProjectTypeMemberUsageNode;
                if (objMemberNode != null)
                {
                    if (objMemberNode.IsResource)
                    {
                        objReferencingNodes.Add(objMemberNode);
                    }
                        
                }
            }

            return objReferencingNodes.ToArray();
        }
		/// <summary>
		/// Mirrors GetReferencingResources but keeps the usage nodes whose IsMember is true.
		/// </summary>
		private CodeProjectNode[] GetReferencingMembers()
		{
			List<CodeProjectNode> objReferencingNodes = new List<CodeProjectNode>();
			foreach (CodeProjectNode objNode in Nodes)
			{
				CodeProjectTypeMemberUsageNode objMemberNode = objNode as CodeProjectTypeMemberUsageNode;
				if (objMemberNode != null)
				{
					if (objMemberNode.IsMember)
					{
						objReferencingNodes.Add(objMemberNode);
					}
						
				}
			}

			return objReferencingNodes.ToArray();
		}
		
		/// <summary>
		/// Colorizes the member's full source text, passing the member's extension to
		/// CodeProjectColorizer.
		/// </summary>
		private void WriteHTMLMemberCode(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			CodeProjectColorizer.WriteHTMLBodyCode(objWriter, new StringReader(mobjMember.FullCode), objCurrentNode, mobjMember.Extension);
		}
		
		/// <summary>
		/// Always true for member nodes.
		/// </summary>
		internal override bool IsGroupingNode
		{
			get
			{
				return true;
			}
		}
	
	}
}
