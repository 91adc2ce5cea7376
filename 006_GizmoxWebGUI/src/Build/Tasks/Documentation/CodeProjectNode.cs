/*
 * An abstract tree node for generated code documentation. Each node holds its parent and a lazily
 * loaded, name-sorted child array, and the tree is written out either as one nested XML dump or as
 * one HTML page per node. WriteHTML lays out a fixed page and calls virtual hooks (description,
 * body, body footer) that subclasses override. Every link is made relative to the page being
 * written by prefixing one "../" per ancestor. Lookups such as GetTypeNodeLink, GetTypeNode,
 * GetMethodByName and the owner link pass the request up through Parent until an override answers;
 * at the root they return empty or null.
 */
using System;
using System.Xml;
using System.Web;
using System.Collections.Generic;
using System.IO;
using System.Management;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    /// <summary>
    /// The comparer role exists only so that Nodes can sort children by Name, using the node itself
    /// as the comparer.
    /// </summary>
    public abstract class CodeProjectNode : IComparer<CodeProjectNode>
    {
        #region Private Members
        private readonly IReflectorConsole mobjConsole;
        private readonly IReflectorStorage mobjStorage;
        /// <summary>
        /// Null means the children have not been produced yet; the Nodes getter and AddNode both
        /// fill it.
        /// </summary>
        private CodeProjectNode[] mobjNodes = null;
        private readonly string mstrName = string.Empty;
        private readonly CodeProjectNode mobjParent;
        private string mstrSummary = string.Empty;
        private string mstrTitle = string.Empty;
        #endregion //Private Members

        # region Ctor
        /// <summary>
        /// Any argument may be any value; nothing is checked here. A null parent makes this node
        /// the root, which sets Depth to 0 and ProjectPath to "Files".
        /// </summary>
        protected CodeProjectNode(CodeProjectNode objParent, string strName, IReflectorConsole objConsole, IReflectorStorage objStorage)
        {
            mstrName = strName;
            mobjConsole = objConsole;
            mobjStorage = objStorage;
            mobjParent = objParent;
        }
        #endregion

        #region Protected Properties
        protected virtual IReflectorStorage Storage { get { return mobjStorage; } }
        internal IReflectorConsole Console { get { return mobjConsole; } }
        #endregion // Protected Properties

        #region Public Properties
        /// <summary>
        /// LoadNodes runs at most once, on the first read, and the array it returns is cached and
        /// sorted in place. If AddNode has already filled the array, the getter returns it as is,
        /// with neither LoadNodes nor sorting.
        /// </summary>
        public CodeProjectNode[] Nodes
        {
            get
            {
                if (mobjNodes == null)
                {
                    mobjNodes = LoadNodes();

                    //Sort in needed//
                    if (IsSorted)
                    {
                        // The comparer looks only at Name, so it makes no difference which
                        // instance is passed. The order is that of string.CompareTo on the names.
                        Array.Sort(mobjNodes, this);
                    }
                }
                return mobjNodes;
            }
        }

        protected virtual bool IsSorted
        {
            get { return true; }
        }


        /// <summary>
        /// The default returns a leaf with no children. Subclasses override this method to build
        /// their children, passing themselves as the parent.
        /// </summary>
        protected virtual CodeProjectNode[] LoadNodes()
        {
            return new CodeProjectNode[0];
        }
       
        public string Name
        {
            get
            {
                return mstrName;
            }
        }
        
        public virtual string Title
        {
            get
            {
                return Name;
            }
        }

        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public CodeProjectNode Parent
        {
            get
            {
                return mobjParent;
            }
        }

        protected abstract string DumpName { get; }
        protected virtual string ProjectNodeType
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion // Public Properties

        #region Protected
        /// <summary>
        /// The array is copied into a list and back on every call, so adding n nodes copies O(n²)
        /// elements in total. A node added this way goes at the end and is not sorted.
        /// </summary>
        protected void AddNode(CodeProjectNode objNode)
        {
            List<CodeProjectNode> lstNodes = null;
            if (mobjNodes == null)
            {
                lstNodes = new List<CodeProjectNode>();
            }
            else
            {
                lstNodes = new List<CodeProjectNode>(mobjNodes);
            }
            lstNodes.Add(objNode);
            mobjNodes = lstNodes.ToArray();
        }
        public string Summary
        {
            get
            {
                return mstrSummary;
            }
            set
            {
                mstrSummary = value;
            }
        }
        /// <summary>
        /// Creates or overwrites the file at strPath as indented UTF-8 XML. The finally block
        /// closes the file even when the recursive dump throws.
        /// </summary>
        public void Dump(string strPath)
        {
            XmlTextWriter objWriter = new XmlTextWriter(strPath, System.Text.Encoding.UTF8);
            try
            {
                objWriter.Formatting = Formatting.Indented;
                // The XML declaration is written by hand as a processing instruction before the
                // root element.
                objWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");

                Dump(objWriter);

                objWriter.Flush();
            }
            finally
            {
                objWriter.Close();
            }
        }
        /// <summary>
        /// Writes one element per node, named by the subclass's DumpName and carrying a name
        /// attribute, with child elements nested in Nodes order. Reading Nodes here loads the whole
        /// subtree.
        /// </summary>
        protected virtual void Dump(XmlTextWriter objWriter)
        {
            objWriter.WriteStartElement(DumpName);
            objWriter.WriteAttributeString("name", Name);
            foreach (CodeProjectNode objNode in this.Nodes)
            {
                objNode.Dump(objWriter);
            }
            objWriter.WriteEndElement();

        }
        #endregion // Protected

        #region HTML

        #region IComparer - CodeProjectNode

        /// <summary>
        /// Ordinal position follows the culture-sensitive string.CompareTo; only names are
        /// compared, so two children with the same name compare equal.
        /// </summary>
        int IComparer<CodeProjectNode>.Compare(CodeProjectNode objNodeA, CodeProjectNode objNodeB)
        {
            return objNodeA.Name.CompareTo(objNodeB.Name);
        }


        #endregion //IComparer

        #region Internal Properties

        internal virtual int ProjectIcon
        {
            get
            {
                return 1; // Icon Type - Other //
            }
        }

        /// <summary>
        /// The image belongs to this node (its ImageName), but the URL is made relative to the page
        /// being written (objCurrentNode).
        /// </summary>
        internal virtual string GetNodeImage(CodeProjectNode objCurrentNode)
        {
            return objCurrentNode.GetImageUrl(this.ImageName);
        }

        abstract internal string ImageName
        {
            get;
        }

        internal string GetNodeImageHTML(CodeProjectNode objCurrentNode)
        {
            return string.Format("<img src=\"{0}\"/>", GetNodeImage(objCurrentNode));
        }

        /// <summary>
        /// Links to this node's page from the page of objCurrentNode, using the display name passed
        /// through HTML encoding.
        /// </summary>
        internal virtual string GetNodeLinkHTML(CodeProjectNode objCurrentNode)
        {
            return string.Format("<a href=\"{0}\">{1}</a>", objCurrentNode.GetRelativeUrl(this.ProjectFile), GetHTMLText(this.DisplayName));
        }       

        /// <summary>
        /// The request climbs to the first ancestor that overrides this method; if none does, the
        /// root returns an empty string.
        /// </summary>
        internal virtual string GetNodeOwnerLinkHTML(CodeProjectNode objCurrentNode)
        {
            //By default the node does not present an owner, calling to its parent node which will continue to do so until a parent will return something.
            if (mobjParent != null)
            {
                return mobjParent.GetNodeOwnerLinkHTML(objCurrentNode);
            }

            return string.Empty;
        }

        internal string GetNodeImageHTML(string strImage)
        {
            return string.Format("<img src=\"{0}\"/>", GetImageUrl(strImage));
        }

        /// <summary>
        /// Worked example: the root "P" gives "Files\P.htm". A child "N" gives "Files\N.htm",
        /// because the root's ProjectPath is just "Files". A grandchild "T" under N gives
        /// "Files\N\T.htm".
        /// </summary>
        internal virtual string ProjectFile
        {
            get
            {
                if (mobjParent != null)
                {
                    return string.Format(@"{0}\{1}.htm", mobjParent.ProjectPath, this.Name);
                }
                return string.Format(@"Files\{0}.htm", this.Name);
            }
        }

        internal virtual bool IsGroupingNode
        {
            get
            {
                return false;
            }
        }

        internal virtual bool IsLinkNode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Built from the ancestor chain. The root contributes "Files" and each lower node appends
        /// its ProjectPathName, so the page of a node sits inside its parent's folder.
        /// </summary>
        internal string ProjectPath
        {
            get
            {
                if (mobjParent != null)
                {
                    return string.Format(@"{0}\{1}", mobjParent.ProjectPath, this.ProjectPathName);
                }
                return @"Files";
            }
        }

        internal virtual string ProjectPathName
        {
            get
            {
                return Name;
            }
        }
        #endregion // Internal Properties

        #region Internal methods

        /// <summary>
        /// The order of writes is the page structure. The head links the stylesheet and script
        /// relative to this node's depth. The body is a full-size table with four rows: the header
        /// with breadcrumbs, the scrolling main area, the filter input and the footer.
        /// </summary>
        internal void WriteHTML(StreamWriter objWriter)
        {
            ////Write Start////
            objWriter.WriteLine(@"<html>");

            ////Write Head////
            objWriter.WriteLine(@"<head>");
            WriteHTMLTitle(objWriter);
            WriteHTMLStyles(objWriter);
            WriteHTMLScripts(objWriter);
            objWriter.WriteLine(@"</head>");

            /////Write Body////
            objWriter.WriteLine(@"<body id=""dxBody"" topMargin=""0"" leftMargin=""0"" scroll=""no"" onload=""Init()"">");
            objWriter.WriteLine(@"<table   style=""width:100%;height:100%;"" cellspacing=""0"" cellpadding=""0"" border=""0"">");
            ////Header////
            objWriter.WriteLine(@"<tr><td style=""height:100px;"" ><div id=""pagetop"">");
            WriteHTMLHeader(objWriter);
            ////Breadcrumbs////
            WriteHTMLBreadCrumbs(objWriter);
            objWriter.WriteLine(@"</div></td></tr>");

            ////Body////
            objWriter.WriteLine(@"<tr><td><div id=""mainbody"" style=""height:100%;width:100%;overflow:auto;"">");

            ////Page Anchor////
            objWriter.WriteLine(@"<div id=""topanchor"">");

            ////Writes a description for the page////
            WriteHTMLPageDescription(objWriter);
            objWriter.WriteLine(@"</div>");

            ////Writes Page Body////
            WriteHTMLBody(objWriter, this);

            ////Write Body Footer////
            WriteHTMLBodyFooter(objWriter);

            objWriter.WriteLine(@"</div></td></tr>");

            objWriter.WriteLine(@"<tr><td class=""FooterBG"" style=""height:20px;"">");
            WriteHTMLFilter(objWriter);
            objWriter.WriteLine(@"</td></tr>");
            objWriter.WriteLine(@"<tr><td style=""height:20px;padding:5px!important;"">");
            ////Main Footer////
            WriteHTMLFooter(objWriter);
            objWriter.WriteLine(@"</td></tr></table>");
            objWriter.WriteLine(@"</body>");
            objWriter.WriteLine(@"</html>");
        }

        private void WriteHTMLFilter(StreamWriter objWriter)
        {
            objWriter.Write(@"Filter:<input id=""FilterInput"" type=""text"" onkeyup=""Filter(this.value)""/>");
        }

        virtual protected void WriteHTMLBodyFooter(StreamWriter objWriter)
        {
            this.WriteHTMLSeeAlso(objWriter, this);
        }

        /// <summary>
        /// Opens a collapsible section with id "SeeAlso", fills it, and then closes it with the
        /// matching footer.
        /// </summary>
        virtual protected void WriteHTMLSeeAlso(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            WriteHTMLCollapsableSectionHeader(objWriter, objCurrentNode, "See Also", "SeeAlso");
            WriteHTMLSeeAlsoBody(objWriter);
            WriteHTMLCollapsableSectionFooter(objWriter);
        }

        /// <summary>
        /// If objCurrentNode is the type node for objType itself, the name is written in bold with
        /// no link. Otherwise a link is written when a type page can be found up the parent chain,
        /// and the plain full name when it cannot.
        /// </summary>
        protected void WriteHTMLTypeLink(StreamWriter objWriter, CodeProjectNode objCurrentNode, Type objType)
        {
            bool blnIsCurrentType = false;
            CodeProjectTypeNode objTypeNode = objCurrentNode as CodeProjectTypeNode;
            if (objTypeNode != null)
            {
                if (objTypeNode.NodeType == objType) blnIsCurrentType = true;
            }

            if (!blnIsCurrentType)
            {
                string strProjectFile = this.GetTypeNodeLink(objType);
                if (!string.IsNullOrEmpty(strProjectFile))
                {
                    objWriter.WriteLine(string.Format(@"<a href=""{0}"">{1}</a><br/>", objCurrentNode.GetRelativeUrl(strProjectFile), objType.FullName));
                    return;
                }
            }
            if (blnIsCurrentType)
            {
                objWriter.WriteLine(string.Format(@"<b>{0}</b><br/>", objType.FullName));
            }
            else
            {
                objWriter.WriteLine(string.Format(@"{0}<br/>", objType.FullName));
            }
        }

        protected void WriteHTMLIndent(StreamWriter objWriter, int intIndent)
        {
            for (int i = 0; i < intIndent; i++)
            {
                objWriter.Write("&nbsp;");
            }
        }

        /// <summary>
        /// The request goes up to the root, which returns an empty string unless an ancestor
        /// overrides this method.
        /// </summary>
        internal virtual string GetTypeNodeLink(Type objType)
        {
            if (mobjParent != null)
            {
                return mobjParent.GetTypeNodeLink(objType);
            }
            return string.Empty;
        }
        protected virtual CodeProjectTypeNode GetTypeNode(Type objType)
        {
            if (mobjParent != null)
            {
                return mobjParent.GetTypeNode(objType);
            }
            return null;
        }
        internal virtual CodeProjectTypeNode[] GetInheritedTypeNodes(Type objType)
        {
            if (mobjParent != null)
            {
                return mobjParent.GetInheritedTypeNodes(objType);
            }
            return new CodeProjectTypeNode[0];
        }
        /// <summary>
        /// An Unkown reference type yields an empty array at whatever level it is asked, without
        /// asking the parent.
        /// </summary>
        protected virtual CodeProjectNode[] GetReferencingNodes(CodeProjectTypeMemberNode objOwnerNode, CodeReferenceType enmReferenceType, string strMemberName)
        {
            if ((mobjParent != null) && (enmReferenceType != CodeReferenceType.Unkown))
            {
                return mobjParent.GetReferencingNodes(objOwnerNode, enmReferenceType, strMemberName);
            }
            else
            {
                return new CodeProjectNode[0];
            }
        }
        /// <summary>
        /// A depth-first walk that lets each descendant add its matches to the shared list. Because
        /// it reads Nodes, it forces the whole subtree to load.
        /// </summary>
        internal virtual void LoadReferencingNodes(List<CodeProjectNode> objReferencingNodes, CodeProjectNode objOwnerNode, CodeReferenceType enmReferenceType, string strMemberName)
        {
            foreach (CodeProjectNode objNode in this.Nodes)
            {
                objNode.LoadReferencingNodes(objReferencingNodes, objOwnerNode, enmReferenceType, strMemberName);
            }
        }

        virtual protected void WriteHTMLSeeAlsoBody(StreamWriter objWriter)
        {
            this.WriteHTMLSeeAlsoItem(objWriter, this);
        }

        /// <summary>
        /// The recursion runs to the root first, so the links come out root-first. Every ancestor
        /// is linked, and the node being shown is left out.
        /// </summary>
        virtual protected void WriteHTMLSeeAlsoItem(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            if (mobjParent != null)
            {
                mobjParent.WriteHTMLSeeAlsoItem(objWriter, objCurrentNode);
            }

            if (this != objCurrentNode)
            {
                objWriter.Write(string.Format(@"<A href=""{0}"">{1}</A><br/>", objCurrentNode.GetRelativeUrl(this.ProjectFile), this.DisplayName));
            }
        }

        /// <summary>
        /// Worked example: Name "Foo" with type "Class" gives "Foo" + " " + " Class", which is "Foo
        /// Class". With an empty type it gives "Foo " with one trailing space.
        /// </summary>
        virtual internal string DisplayName
        {
            get
            {
                return string.Format("{0} {1}", this.Name, this.GetPaddedText(this.ProjectNodeType));
            }
        }

        private void WriteHTMLStyles(StreamWriter objWriter)
        {
            objWriter.WriteLine(string.Format(@"<link rel=stylesheet type=text/css href=""{0}"">", this.GetRelativeUrl(@"Files/Style.css")));
        }

        private void WriteHTMLScripts(StreamWriter objWriter)
        {
            objWriter.WriteLine(string.Format(@"<script src=""{0}""></script>", this.GetRelativeUrl(@"Files/Scripts.js")));
        }

        private void WriteHTMLTitle(StreamWriter objWriter)
        {
            objWriter.WriteLine(string.Format(@"<title>{0}</title>", this.DisplayName));
        }

        /// <summary>
        /// As with the See Also items, ancestors are written root-first, each as a link followed by
        /// " : ". The current node comes last as plain text.
        /// </summary>
        virtual protected void WriteHTMLBreadCrumbsItem(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            if (mobjParent != null)
            {
                mobjParent.WriteHTMLBreadCrumbsItem(objWriter, objCurrentNode);
            }

            if (this != objCurrentNode)
            {
                objWriter.Write(string.Format(@"<A href=""{0}"">{1}</A> : ", objCurrentNode.GetRelativeUrl(this.ProjectFile), this.DisplayName));
            }
            else
            {
                objWriter.Write(this.DisplayName);
            }
        }

        virtual protected void WriteHTMLPageDescription(StreamWriter objWriter)
        {
            objWriter.WriteLine(this.GetHTMLTextOrMissingDocumentation(this.Description));
        }

        private void WriteHTMLFooter(StreamWriter objWriter)
        {
            objWriter.WriteLine("<DIV id=nonscrollingpagefooter>Gizmox LTD©2009. All Rights Reserved.</DIV>");
        }

        private void WriteHTMLBreadCrumbs(StreamWriter objWriter)
        {
            objWriter.WriteLine("<TABLE id=pagetopbreadcrumbs cellSpacing=0 cellPadding=0 width=\"100%\">");
            objWriter.WriteLine("<TBODY>");
            objWriter.WriteLine("<TR>");
            objWriter.WriteLine("<TD>");
            this.WriteHTMLBreadCrumbsItem(objWriter, this);
            objWriter.WriteLine("</TD>");
            objWriter.WriteLine("</TR>");
            objWriter.WriteLine("</TBODY>");
            objWriter.WriteLine("</TABLE>");
        }

        private void WriteHTMLHeader(StreamWriter objWriter)
        {
            objWriter.WriteLine("<TABLE id=pagetoptable1 width=\"100%\">");
            objWriter.WriteLine("<TBODY>");
            objWriter.WriteLine("<TR id=pagetoptable1row1>");
            // The project title comes from the root node (ProjectNode), not from this node.
            objWriter.WriteLine(string.Format("<TD align=left><SPAN id=projecttitle>{0} </SPAN></TD></TR>", this.ProjectNode.Title));
            objWriter.WriteLine("<TR id=pagetoptable1row2>");
            objWriter.WriteLine(string.Format("<TD colSpan=2 align=left><SPAN id=pagetitle>{0}</SPAN></TD></TR>", this.DisplayName));
            objWriter.WriteLine("<TR id=pagetoptable1row3>");
            objWriter.WriteLine(string.Format("<TD colSpan=2  class=HeaderBG><SPAN id=feedbacklink><A href=\"mailto:support@vendor.example?subject=Documentation Feedback: {0}\">Send Feedback</A></SPAN> </TD>", this.Title));
            objWriter.WriteLine("</TR>");
            objWriter.WriteLine("</TBODY>");
            objWriter.WriteLine("</TABLE>");
        }

        
        /// <summary>
        /// Null or empty text becomes a styled placeholder. Any other text is passed through
        /// GetHTMLText.
        /// </summary>
        protected string GetHTMLTextOrMissingDocumentation(string strDocumentation)
        {
            if (string.IsNullOrEmpty(strDocumentation))
            {
                return @"<span class=""missingdocs"">[Missing documentation]</span>";
            }
            return GetHTMLText(strDocumentation);
        }

        internal string GetHTMLText(string strText)
        {
            // Encoding runs before the replacements, so the inserted <br/> and &nbsp; survive.
            // Four non-breaking spaces stand for one tab. HtmlEncode returns null for null input,
            // so the Replace would throw.
            return HttpUtility.HtmlEncode(strText).Replace("\n", "<br/>").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
        }

        private string GetPaddedText(string strText)
        {
            if (!string.IsNullOrEmpty(strText))
            {
                return string.Format(" {0}", strText);
            }
            return string.Empty;
        }

        /// <summary>
        /// Worked example: a node at depth 2 turns "Files/Style.css" into "../../Files/Style.css".
        /// The root returns the URL unchanged.
        /// </summary>
        internal string GetRelativeUrl(string strUrl)
        {
            System.Text.StringBuilder objBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < this.Depth; i++)
            {
                objBuilder.Append("../");
            }
            objBuilder.Append(strUrl);
            return objBuilder.ToString();
        }
        /// <summary>
        /// The number of ancestors, counted by recursion: 0 at the root and one more at each level
        /// down.
        /// </summary>
        private int Depth
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.Depth + 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// This and the next three lookups are all answered the same way: each climbs through
        /// Parent until an override answers, and the root returns null.
        /// </summary>
        internal virtual CodeProjectTypeMemberNode GetMethodByName(string strMethodName)
        {
            if (Parent != null)
            {
                return Parent.GetMethodByName(strMethodName);
            }
            else
            {
                return null;
            }
        }

        internal virtual CodeProjectTypeMemberNode GetClassByName(string strClassName)
        {
            if (Parent != null)
            {
                return Parent.GetClassByName(strClassName);
            }
            else
            {
                return null;
            }
        }

        
        internal virtual CodeProjectTypePropertyNode GetPropertyByName(string strPropertyName)
        {
            if (Parent != null)
            {
                return Parent.GetPropertyByName(strPropertyName);
            }
            else
            {
                return null;
            }
        }

        internal virtual CodeProjectTypeMemberNode GetTemplateByName(string strTemplateName)
        {
            if (Parent != null)
            {
                return Parent.GetTemplateByName(strTemplateName);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes nothing at all when there are no children. Children whose IsValid is false are
        /// skipped, so the table may end up with headers only.
        /// </summary>
        internal virtual void WriteHTMLBody(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            if (Nodes.Length > 0)
            {
                WriteHTMLTableHeader(objWriter, objCurrentNode, HTMLBodyNodesTitle, "NodesTable");
                // Column widths of 20 and 300 pixels; the 0 leaves the last column without a
                // width.
                WriteHTMLTableColumns(objWriter, 20, 300, 0);
                // The null title makes an empty header cell above the image column.
                WriteHTMLTableTitles(objWriter, null, "Name", "Description");
                foreach (CodeProjectNode objNode in this.Nodes)
                {
                    if (objNode.IsValid)
                    {
                        WriteHTMLTableCells(objWriter,
                            objNode.GetNodeImageHTML(objCurrentNode),
                            string.Format("<a href=\"{0}\">{1}</a>", objCurrentNode.GetRelativeUrl(objNode.ProjectFile), objNode.Name),
                            this.GetHTMLTextOrMissingDocumentation(objNode.Description));
                    }
                }
                WriteHTMLTableFooter(objWriter);
            }
        }

        internal virtual bool IsValid
        {
            get
            {
                return true;
            }
        }

        virtual protected string HTMLBodyNodesTitle
        {
            get
            {
                return "Nodes";
            }
        }
        /// <summary>
        /// Walks up to the node that has no parent, which is the root of the tree.
        /// </summary>
        protected CodeProjectNode ProjectNode
        {
            get
            {
                if (mobjParent != null)
                {
                    return mobjParent.ProjectNode;
                }
                else
                {
                    return this;
                }
            }
        }
        /// <summary>
        /// Does nothing by default; subclasses override it to add a jump link to their own section.
        /// </summary>
        internal virtual void WriteHTMLBodyAnchors(StreamWriter objWriter, CodeProjectNode objCurrentNode)
        {
            //No Anchors within this node//
        }

        protected void WriteHTMLAnchor(StreamWriter objWriter, string strText, string strAnchor)
        {
            objWriter.WriteLine(string.Format("<ul><a href=\"#{0}\">{1}</a></ul>", strAnchor, this.GetHTMLText(strText)));
        }

        /// <summary>
        /// A null or empty cell becomes a non-breaking space, so the row keeps its cells. Every row
        /// is written with the same id "VWG_Filterable".
        /// </summary>
        protected void WriteHTMLTableCells(StreamWriter objWriter, params string[] arrCells)
        {
            objWriter.WriteLine(@"<tr id=""VWG_Filterable"">");
            foreach (string strCell in arrCells)
            {
                if (!string.IsNullOrEmpty(strCell))
                {
                    objWriter.WriteLine(string.Format("<td>{0}</td>", strCell));
                }
                else
                {
                    objWriter.WriteLine("<td>&nbsp;</td>");
                }
            }
            objWriter.WriteLine("</tr>");
        }

        protected void WriteHTMLTableTitles(StreamWriter objWriter, params string[] arrTitles)
        {
            objWriter.WriteLine("<tr>");
            foreach (string strTitle in arrTitles)
            {
                if (!string.IsNullOrEmpty(strTitle))
                {
                    objWriter.WriteLine(string.Format("<th>{0}</th>", strTitle));
                }
                else
                {
                    objWriter.WriteLine("<th>&nbsp;</th>");
                }
            }
            objWriter.WriteLine("</tr>");
        }
        /// <summary>
        /// A width of 0 writes a bare col element; any other value is written as a width in pixels.
        /// </summary>
        protected void WriteHTMLTableColumns(StreamWriter objWriter, params int[] arrColumns)
        {
            foreach (int intWidth in arrColumns)
            {
                if (intWidth == 0)
                {
                    objWriter.Write("<col/>");
                }
                else
                {
                    objWriter.Write(string.Format("<col width=\"{0}px\"/>", intWidth));
                }
            }
        }

        /// <summary>
        /// Opens both a collapsible section and a table. WriteHTMLTableFooter closes them in
        /// reverse order, so the two calls must be paired.
        /// </summary>
        protected void WriteHTMLTableHeader(StreamWriter objWriter, CodeProjectNode objCurrentNode, string strTitle, string strId)
        {
            WriteHTMLCollapsableSectionHeader(objWriter, objCurrentNode, strTitle, strId);
     
            objWriter.Write("<TABLE class=ItemsTable>");
        }

        /// <summary>
        /// This method is static, so the image URLs are made relative to objCurrentNode. The toggle
        /// image starts with the collapse icon; src0 and src1 hold the expand and collapse icons.
        /// Its onclick names "{strId}Section", which is the id of the div opened at the end of this
        /// method.
        /// </summary>
        protected static void WriteHTMLCollapsableSectionHeader(StreamWriter objWriter, CodeProjectNode objCurrentNode, string strTitle, string strId)
        {
            objWriter.Write(string.Format("<H1 class=heading id=\"{0}\">", strId));
            objWriter.Write("<SPAN class=expandcollapse tabIndex=0>");
            objWriter.Write(string.Format("<IMG id={0}Toggle class=ToggleImage name=toggleSwitch valign=\"absmiddle\" src=\"{1}\" src0=\"{2}\" src1=\"{1}\" onclick=\"Toggle(this,'{0}Section')\" />",
                strId,
                objCurrentNode.GetImageUrl("CollapseIcon.gif"),
                objCurrentNode.GetImageUrl("ExpandIcon.gif")));
            objWriter.Write(strTitle);
            objWriter.Write("</SPAN></H1>");

            objWriter.Write(string.Format(@"<div class=""section"" id=""{0}Section"" name=""collapseableSection"">",strId));
        }

        /// <summary>
        /// Worked example: from a node at depth 1, "X.gif" becomes "../Files/Images/X.gif".
        /// </summary>
        internal string GetImageUrl(string strImage)
        {
            return this.GetRelativeUrl(string.Format(@"Files/Images/{0}", strImage));
        }

        protected void WriteHTMLTableFooter(StreamWriter objWriter)
        {
            objWriter.Write("</TABLE>");
            WriteHTMLCollapsableSectionFooter(objWriter);
        }

        protected static void WriteHTMLCollapsableSectionFooter(StreamWriter objWriter)
        {
            WriteHTMLCollapsableSectionFooter(objWriter, true);
        }

        /// <summary>
        /// Closes the div opened by WriteHTMLCollapsableSectionHeader. The optional "Top" link
        /// jumps back to the topanchor div written in WriteHTML.
        /// </summary>
        protected static void WriteHTMLCollapsableSectionFooter(StreamWriter objWriter,bool blnTopAnchor)
        {
            if (blnTopAnchor)
            {
                objWriter.Write(@"<div class=""TopAnchor""><a href=""#topanchor"">Top</a></div>");
            }
            
            objWriter.Write(@"</div>");
        }

        #endregion // Internal Methods

        #endregion // HTML
    }
}
