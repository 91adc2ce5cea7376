/*
 * Builds the documentation page for a node that groups a set of resource files under a parent,
 * which is usually a skin type. The constructor stores the files; LoadNodes wraps each file in a
 * CodeProjectTypeResourceNode, and the HTML writers then read those children through Nodes. The
 * page body has two tables: images first, then every file that is not an image. The body anchors
 * link to those same table ids, and an anchor is written only for a table that will have rows. The
 * title and display name are prefixed with the parent's name when there is a parent.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Custom all resources folder
	/// </summary>
	public class CodeProjectTypeResourcesNode : CodeProjectNode
	{
		#region Members

		/// <summary>
		/// Files given to the constructor, in the order that LoadNodes turns them into child nodes.
		/// An empty array gives no children, so IsValid is false; a null array makes the foreach in
		/// LoadNodes throw.
		/// </summary>
		private readonly CodeFile[] mobjFiles = null;

		#endregion

		#region C'Tor/D'Tor

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="objFiles"></param>
		/// <param name="objConsole"></param>
		/// <param name="objStorage"></param>
		public CodeProjectTypeResourcesNode(CodeProjectNode objParent, CodeFile[] objFiles, IReflectorConsole objConsole, IReflectorStorage objStorage) 
			: base(objParent, "Resources", objConsole, objStorage) 
		{
			this.mobjFiles = objFiles;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Return the image name
		/// </summary>
		internal override String ImageName
		{
			get { return "Resource.gif"; }
		}
		/// <summary>
		/// Returns the node title
		/// </summary>
		public override string Title
		{
			get 
			{
				// A root node has no parent name to show, so it falls back to the base title.
				if (this.Parent != null)
				{
					// The constructor always passes "Resources" as the name, so a parent named
					// Button gives "Button Resources", the same text as DisplayName.
					return string.Format("{0} {1}", Parent.Name, Name);
				}

				return base.Title;
			}
		}
	
		/// <summary>
		/// Return the dup file name
		/// </summary>
		protected override string DumpName
		{
			get { return "resources"; }
		}

		/// <summary>
		/// Loading the sub nodes
		/// </summary>
		/// <returns></returns>
		protected override CodeProjectNode[] LoadNodes()
		{
			var objNodes = new List<CodeProjectNode>();

			// Each file becomes exactly one child, so the child count equals the file count and
			// duplicates are kept.
			foreach (CodeFile objFile in this.mobjFiles)
			{
				objNodes.Add(new CodeProjectTypeResourceNode(this, objFile, this.Console, this.Storage));
			}

			return objNodes.ToArray();
		}

		/// <summary>
		/// Return the node display name
		/// </summary>
		internal override string DisplayName
		{
			get
			{
				if (this.Parent != null)
				{
					return string.Format("{0} Resources", Parent.Name);
				}
				return base.DisplayName;
			}
		}

		/// <summary>
		/// Write all the sections's anchors 
		/// </summary>
		/// <param name="objWriter">Html text writer</param>
		/// <param name="objCurrentNode">The current node</param>
		internal override void WriteHTMLBodyAnchors(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			// The two flags are set independently, so one pass finds both groups; for example, two
			// images and one style sheet set both, and both anchors are written.
			bool blnIsImage = false;
			bool blnIsResource = false;

			foreach (CodeProjectNode objNode in Nodes)
			{
				CodeProjectTypeResourceNode objResourceNode = objNode as CodeProjectTypeResourceNode;
				if(null != objResourceNode)
				{
					if(objResourceNode.IsImage)
					{
						blnIsImage = true;
					}
					if(!objResourceNode.IsImage)
					{
						blnIsResource = true;
					}
				}
			}
			// The anchor ids match the table ids used in WriterHTMLBodyImages and
			// WriterHTMLBodyResources, and the order matches the order of the tables on the page.
			if (blnIsImage) WriteHTMLAnchor(objWriter, "Images", "ImagesTable");
			if (blnIsResource) WriteHTMLAnchor(objWriter, "Resources", "ResourcesTable");
		}

		/// <summary>
		/// Write HTML body section
		/// </summary>
		/// <param name="objWriter">Text writer for Html</param>
		/// <param name="objCurrentNode">Refernce to the current tree node</param>
		internal override void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			// Images are written before the other resources; the anchors above follow the same
			// order.
			this.WriterHTMLBodyImages(objWriter, objCurrentNode);
			this.WriterHTMLBodyResources(objWriter, objCurrentNode);
		}
		
		/// <summary>
		/// Returns the member nodes
		/// </summary>
		/// <param name="objMemberType"></param>
		/// <returns></returns>
		internal CodeProjectNode[] GetMemberNodes(Type objMemberType)
		{
			// Searches two levels down, through each child and each of that child's children. It
			// keeps only member nodes whose NodeMember has exactly the requested runtime type,
			// because the == test on GetType does not match subclasses. Resource children that
			// have no nested nodes add nothing.
			List<CodeProjectNode> objMemberNodes = new List<CodeProjectNode>();

			foreach (CodeProjectNode objTypeNode in this.Nodes)
			{
				foreach (CodeProjectNode objMemberNode in objTypeNode.Nodes)
				{
					CodeProjectTypeMemberNode objTypeMemberNode = objMemberNode as CodeProjectTypeMemberNode;
					if (objTypeMemberNode != null)
					{
						if (objTypeMemberNode.NodeMember.GetType() == objMemberType)
						{
							objMemberNodes.Add(objTypeMemberNode);
						}
					}
				}
			}

			return objMemberNodes.ToArray();
		}

		#region Images

		/// <summary>
		/// Creates all images
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		private void WriterHTMLBodyImages(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			// Only children that are CodeProjectTypeResourceNode and report IsImage are kept; any
			// other child node is ignored.
			List<CodeProjectTypeResourceNode> objResourceNodes = new List<CodeProjectTypeResourceNode>();

			// Filter resources
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				CodeProjectTypeResourceNode objImageNode = objNode as CodeProjectTypeResourceNode;
				if (objImageNode != null)
				{
					if (objImageNode.IsImage)
					{
						objResourceNodes.Add(objImageNode);
					}
				}
			}

			// An empty selection writes no table at all, which keeps the page consistent with
			// WriteHTMLBodyAnchors, since that method also writes no Images anchor in this case.
			if (objResourceNodes.Count > 0)
			{
				this.WriteHTMLTableHeader(objWriter, objCurrentNode, "Images", "ImagesTable");
				// Three widths, one for each cell passed to WriteHTMLTableCells below: icon, name
				// and description.
				this.WriteHTMLTableColumns(objWriter, 20, 300, 0);
				// The first title is null because the first column holds the image preview, not
				// text.
				this.WriteHTMLTableTitles(objWriter, null, "Name", "Description");

				// Build lines
				foreach (CodeProjectTypeResourceNode objImageNode in objResourceNodes)
				{
					// Image rows link to ActualFile, while the other tables link to ProjectFile.
					// The URL is made relative to the page being written, not to this node.
					string strImageUrl = objCurrentNode.GetRelativeUrl(objImageNode.ActualFile);
					// The image itself is the first cell as an inline preview, where the other
					// tables use the node's icon HTML.
					this.WriteHTMLTableCells(objWriter
						, string.Format("<img src=\"{0}\"/>", objCurrentNode.GetRelativeUrl(objImageNode.ActualFile))
						, String.Format("<a href=\"{0}\">{1}</a>", strImageUrl, objImageNode.Name)
						, GetHTMLTextOrMissingDocumentation(objImageNode.Description)
						);
				}

				this.WriteHTMLTableFooter(objWriter);
			}
		}
		#endregion

		#region Templates

		/// <summary>
		/// Create all templates
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		private void WriterHTMLBodyTempalte(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			List<CodeProjectTypeResourceNode> objResourceNodes = new List<CodeProjectTypeResourceNode>();

			// Filter resources
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				CodeProjectTypeResourceNode objTemplateNode = objNode as CodeProjectTypeResourceNode;
				if (objTemplateNode != null)
				{
					// Selects by IsTemplate rather than by file kind, so whether a file can also
					// appear in another table depends on how the resource node sets these flags.
					if (objTemplateNode.IsTemplate)
					{
						objResourceNodes.Add(objTemplateNode);
					}
				}
			}

			if (objResourceNodes.Count > 0)
			{
				// Same layout as the images table, but the first cell is the node icon and the
				// link points to ProjectFile.
				this.WriteHTMLTableHeader(objWriter, objCurrentNode, "Templates", "TemplatesTable");
				this.WriteHTMLTableColumns(objWriter, 20, 300, 0);
				this.WriteHTMLTableTitles(objWriter, null, "Name", "Description");

				// Build lines
				foreach (CodeProjectTypeResourceNode objTemplateNode in objResourceNodes)
				{
					string strTemplateUrl = objCurrentNode.GetRelativeUrl(objTemplateNode.ProjectFile);
					this.WriteHTMLTableCells(objWriter
						, objTemplateNode.GetNodeImageHTML(objCurrentNode)
						, String.Format("<a href=\"{0}\">{1}</a>", strTemplateUrl, objTemplateNode.Name)
						, GetHTMLTextOrMissingDocumentation(objTemplateNode.Description)
						);
				}

				this.WriteHTMLTableFooter(objWriter);
			}
		}
		#endregion

		#region Style Sheet

		/// <summary>
		/// Create all style sheet
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		private void WriterHTMLBodyStyleSheets(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			List<CodeProjectTypeResourceNode> objResourceNodes = new List<CodeProjectTypeResourceNode>();

			// Filter resources
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				CodeProjectTypeResourceNode objStyleSheetNode = objNode as CodeProjectTypeResourceNode;
				if (objStyleSheetNode != null)
				{
					// Keeps only children that report IsStyleSheet; the table follows under the
					// "StyleSheetsTable" id.
					if (objStyleSheetNode.IsStyleSheet)
					{
						objResourceNodes.Add(objStyleSheetNode);
					}
				}
			}

			if (objResourceNodes.Count > 0)
			{
				this.WriteHTMLTableHeader(objWriter, objCurrentNode, "Style Sheets", "StyleSheetsTable");
                this.WriteHTMLTableColumns(objWriter, 20, 300, 0);
                this.WriteHTMLTableTitles(objWriter, null, "Name", "Description");

				// Build lines
				foreach (CodeProjectTypeResourceNode objStyleSheetNode in objResourceNodes)
				{
					string strStyleSheetUrl = objCurrentNode.GetRelativeUrl(objStyleSheetNode.ProjectFile);
					this.WriteHTMLTableCells(objWriter
						, objStyleSheetNode.GetNodeImageHTML(objCurrentNode)
						, String.Format("<a href=\"{0}\">{1}</a>", strStyleSheetUrl, objStyleSheetNode.Name)
						, GetHTMLTextOrMissingDocumentation(objStyleSheetNode.Description)
						);
				}

				this.WriteHTMLTableFooter(objWriter);
			}
		}
		#endregion

		#region Script

		/// <summary>
		/// Create all scripts
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		private void WriterHTMLBodyScripts(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			List<CodeProjectTypeResourceNode> objResourceNodes = new List<CodeProjectTypeResourceNode>();

			// Filter resources
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				CodeProjectTypeResourceNode objScriptNode = objNode as CodeProjectTypeResourceNode;
				if (objScriptNode != null)
				{
					// Keeps only children that report IsScript; the table follows under the
					// "ScriptsTable" id.
					if (objScriptNode.IsScript)
					{
						objResourceNodes.Add(objScriptNode);
					}
				}
			}

			if (objResourceNodes.Count > 0)
			{
				this.WriteHTMLTableHeader(objWriter, objCurrentNode, "Scripts", "ScriptsTable");
				this.WriteHTMLTableColumns(objWriter, 20, 300, 0);
				this.WriteHTMLTableTitles(objWriter, null, "Name", "Description");

				// Build lines
				foreach (CodeProjectTypeResourceNode objScriptNode in objResourceNodes)
				{
					string strScriptUrl = objCurrentNode.GetRelativeUrl(objScriptNode.ProjectFile);
					this.WriteHTMLTableCells(objWriter
						, objScriptNode.GetNodeImageHTML(objCurrentNode)
						, String.Format("<a href=\"{0}\">{1}</a>", strScriptUrl, objScriptNode.Name)
						, GetHTMLTextOrMissingDocumentation(objScriptNode.Description)
						);
				}

				this.WriteHTMLTableFooter(objWriter);
			}
		}
		#endregion

		#region Resources

		/// <summary>
		/// Create all resources
		/// </summary>
		/// <param name="objWriter"></param>
		/// <param name="objCurrentNode"></param>
		private void WriterHTMLBodyResources(StreamWriter objWriter, CodeProjectNode objCurrentNode)
		{
			List<CodeProjectTypeResourceNode> objResourceNodes = new List<CodeProjectTypeResourceNode>();

			// Filter resources
			foreach (CodeProjectNode objNode in this.Nodes)
			{
				CodeProjectTypeResourceNode objFileNode = objNode as CodeProjectTypeResourceNode;
				if (objFileNode != null)
				{
					// Anything that is not an image lands here, including style sheets, scripts
					// and templates, so together with the images table every resource child
					// appears exactly once.
					if (!objFileNode.IsImage)
					{
						objResourceNodes.Add(objFileNode);
					}
				}
			}

			if (objResourceNodes.Count > 0)
			{
				// The "ResourcesTable" id must stay in step with the anchor written in
				// WriteHTMLBodyAnchors.
				this.WriteHTMLTableHeader(objWriter, objCurrentNode, "Resources", "ResourcesTable");
				this.WriteHTMLTableColumns(objWriter, 20, 300, 0);
                this.WriteHTMLTableTitles(objWriter, null, "Name", "Description");

				// Build lines
				foreach (CodeProjectTypeResourceNode objResourceNode in objResourceNodes)
				{
					// Non-image entries link to the project file, with the path made relative to
					// the current page.
					string strResourceUrl = objCurrentNode.GetRelativeUrl(objResourceNode.ProjectFile);
					this.WriteHTMLTableCells(objWriter
						, objResourceNode.GetNodeImageHTML(objCurrentNode)
						, String.Format("<a href=\"{0}\">{1}</a>", strResourceUrl, objResourceNode.Name)
						, GetHTMLTextOrMissingDocumentation(objResourceNode.Description)
						);
				}

				this.WriteHTMLTableFooter(objWriter);
			}
		}
		#endregion

		/// <summary>
		/// Returns the node description
		/// </summary>
		public override string Description
		{
			get
			{
				// A fixed text, so it ignores any descriptions on the child files.
				return "Resources used by this skin.";
			}
		}
		/// <summary>
		/// Returns the project icon
		/// </summary>
		internal override int ProjectIcon
		{
			get
			{
				return 17;
			}
		}

		/// <summary>
		/// Indicates if node is valid or not
		/// </summary>
		internal override bool IsValid
		{
			get
			{
				// The node counts as valid only when it has at least one child, so a resources
				// group with no files is treated as not valid.
				return this.Nodes.Length > 0;
			}
		}

		#endregion
	}

}
