namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.XPath;

    using Gizmox.WebGUI.Forms.KB.Engine.Data.Elements;

    /// <summary>
    /// Represents an Article Content
    /// </summary>
    public class ArticleContent : ArticleFile
    {
        #region Members

        /// <summary>
        /// The Article elements
        /// </summary>
        private List<ArticleElement> mobjElements = new List<ArticleElement>();

        /// <summary>
        /// The target article
        /// </summary>
        private Article mobjTargetArticle = null;

        #endregion Members

        #region C'Tor/D'Tor

        /// <summary>
        /// Create a new File
        /// </summary>
        /// <param name="objArticle">The parent article</param>
        /// <param name="strCode">The code of the file</param>
        /// <param name="blnIsNew">An indication whether this file is new</param>
        internal ArticleContent(Article objArticle, string strCode, bool blnIsNew) : base(objArticle, strCode, blnIsNew) { }

        #endregion C'Tor/D'Tor

        #region Methods

        /// <summary>
        /// Loads a node
        /// </summary>
        /// <param name="objNode">The node to load</param>
        /// <param name="strPath">The path to the node</param>
        protected override void LoadNode(XPathNavigator objNode, string strPath)
        {
            // The base node is loaded first, then each known child name adds one element in
            // document order, so the list keeps the file's order. Names are matched
            // case-sensitively, and unknown names add nothing.
            base.LoadNode(objNode, strPath);

            if (objNode.Name == "Image")
            {
                this.mobjElements.Add(new ImageElement(this, objNode, strPath));
                return;
            }

            if (objNode.Name == "Header")
            {
                this.mobjElements.Add(new HeaderElement(this, objNode, strPath));
                return;
            }

            if (objNode.Name == "Code")
            {
                this.mobjElements.Add(new CodeElement(this, objNode, strPath));
                return;
            }

            if (objNode.Name == "Download")
            {
                this.mobjElements.Add(new DownloadElement(this, objNode, strPath));
                return;
            }

            if (objNode.Name == "Paragraph")
            {
                this.mobjElements.Add(new ParagraphElement(this, objNode, strPath));
                return;
            }

            if (objNode.Name == "Video")
            {
                this.mobjElements.Add(new VideoElement(this, objNode, strPath));
                return;
            }

            if (objNode.Name == "Template")
            {
                this.mobjElements.Add(new TemplateElement(this, objNode, strPath));
                return;
            }
        }

        /// <summary>
        /// Creates a new Image
        /// </summary>
        public ImageElement CreateImage()
        {
            // A null "before" element appends the new image at the end of the list.
            return this.CreateImage(null);
        }

        /// <summary>
        /// Creates a new Image
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        public ImageElement CreateImage(ArticleElement objBefore)
        {
            //Create the new child
            ImageElement objChild = new ImageElement(this, this.CreateElementCode(typeof(ImageElement)));

            //Add the element
            this.AddElement(objBefore, objChild);

            //Return the new child
            return objChild;
        }

        /// <summary>
        /// Creates a new Header
        /// </summary>
        public HeaderElement CreateHeader()
        {
            return this.CreateHeader(null);
        }

        /// <summary>
        /// Creates a new Header
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        public HeaderElement CreateHeader(ArticleElement objBefore)
        {
            //Create the new child
            HeaderElement objChild = new HeaderElement(this, this.CreateElementCode(typeof(HeaderElement)));

            //Add the element
            this.AddElement(objBefore, objChild);

            //Return the new child
            return objChild;
        }

        /// <summary>
        /// Adds an Element
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        /// <param name="objElement">The new element</param>
        private void AddElement(ArticleElement objBefore, ArticleElement objElement)
        {
            //See if to add
            if (objBefore == null)
            {
                this.mobjElements.Add(objElement);
            }
            else
            {
                // objBefore must already be in this content. Otherwise IndexOf returns -1 and
                // Insert throws ArgumentOutOfRangeException.
                this.mobjElements.Insert(this.mobjElements.IndexOf(objBefore), objElement);
            }
        }

        /// <summary>
        /// Creates a new Download
        /// </summary>
        public DownloadElement CreateDownload()
        {
            return this.CreateDownload(null);
        }

        /// <summary>
        /// Creates a new Download
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        public DownloadElement CreateDownload(ArticleElement objBefore)
        {
            //Create the new child
            DownloadElement objChild = new DownloadElement(this, this.CreateElementCode(typeof(DownloadElement)));

            //Add the element
            this.AddElement(objBefore, objChild);

            //Return the new child
            return objChild;
        }

        /// <summary>
        /// Creates a new Video
        /// </summary>
        public VideoElement CreateVideo()
        {
            return this.CreateVideo(null);
        }

        /// <summary>
        /// Creates a new Video
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        public VideoElement CreateVideo(ArticleElement objBefore)
        {
            //Create the new child
            VideoElement objChild = new VideoElement(this, this.CreateElementCode(typeof(VideoElement)));

            //Add the element
            this.AddElement(objBefore, objChild);

            //Return the new child
            return objChild;
        }

        /// <summary>
        /// Creates a new CodeElement
        /// </summary>
        public CodeElement CreateCode()
        {
            return this.CreateCode(null);
        }

        /// <summary>
        /// Creates a new CodeElement
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        public CodeElement CreateCode(ArticleElement objBefore)
        {
            //Create the new child
            CodeElement objChild = new CodeElement(this, this.CreateElementCode(typeof(CodeElement)));

            //Add the element
            this.AddElement(objBefore, objChild);

            //Return the new child
            return objChild;
        }

        /// <summary>
        /// Creates a new Paragraph
        /// </summary>
        public ParagraphElement CreateParagraph()
        {
            return this.CreateParagraph(null);
        }

        /// <summary>
        /// Creates a new Paragraph
        /// </summary>
        /// <param name="objBefore">Element to create this before</param>
        public ParagraphElement CreateParagraph(ArticleElement objBefore)
        {
            //Create the new child
            ParagraphElement objChild = new ParagraphElement(this, this.CreateElementCode(typeof(ParagraphElement)));

            //Add the element
            this.AddElement(objBefore, objChild);

            //Return the new child
            return objChild;
        }

        /// <summary>
        /// Deletes an elements
        /// </summary>
        /// <param name="objElement">The element to delete</param>
        internal bool DeleteElement(ArticleElement objElement)
        {
            //See if to delete
            if (this.mobjElements.Contains(objElement))
            {
                // Returns false and changes nothing when the element does not belong to this
                // content.
                this.mobjElements.Remove(objElement);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves an element down in the element list
        /// </summary>
        /// <param name="objElement">The element to move down</param>
        internal bool MoveElementDown(ArticleElement objElement)
        {
            int intIndex = this.mobjElements.IndexOf(objElement);
            
            //See that it was not already the last element
            if (intIndex > -1 && intIndex < this.mobjElements.Count - 1)
            {
                // Removing shifts the later elements back by one, so inserting at intIndex + 1
                // lands after the former next neighbour. For example, moving A in [A,B,C] gives
                // [B,C] and then [B,A,C].
                this.mobjElements.Remove(objElement);
                this.mobjElements.Insert(intIndex + 1, objElement);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves an element up in the element list
        /// </summary>
        /// <param name="objElement">The element to move up</param>
        internal bool MoveElementUp(ArticleElement objElement)
        {
            int intIndex = this.mobjElements.IndexOf(objElement);
            
            //See that it was not already the first element
            if (intIndex > -1 && intIndex > 0)
            {
                // For example, moving C (index 2) in [A,B,C] removes it to give [A,B], then
                // inserts it at 1 to give [A,C,B]. The first element returns false.
                this.mobjElements.Remove(objElement);
                this.mobjElements.Insert(intIndex - 1, objElement);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates an element code
        /// </summary>
        /// <param name="objType">The type of element</param>
        private string CreateElementCode(Type objType)
        {
            // Picks the lowest free number starting at 1, compared case-insensitively. With
            // ParagraphElement1 and paragraphelement2 present, the result is ParagraphElement3.
            // After ParagraphElement1 is deleted, that code is handed out again. It runs before
            // the new element is added, so the new element is not part of the search.
            string strName = objType.Name;
            string strCode = null;
            bool blnSearch = false;
            int intCount = 0;

            do
            {
                blnSearch = false;
                
                intCount++;

                strCode = string.Format("{0}{1}", strName, intCount);

                foreach (ArticleElement objChild in this.Elements)
                {
                    if (strCode.Equals(objChild.Code, StringComparison.InvariantCultureIgnoreCase))
                    {
                        blnSearch = true;
                        break;
                    }
                }
            }
            while (blnSearch);

            return strCode;
        }

        /// <summary>
        /// Saves the child nodes
        /// </summary>
        /// <param name="objWriter">The writer to save to</param>
        /// <param name="objAuthor">The author to control release due to</param>
        protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // Base nodes are written before the elements, and the elements follow the current list
            // order, which is the order LoadNode restores.
            base.SaveNodes(objWriter, objAuthor);
            foreach (ArticleElement objChild in this.mobjElements)
            {
                objChild.Save(objWriter, objAuthor);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the element file
        /// </summary>
        protected override string ElementFile
        {
            get
            {
                // This resolves through Article, so after Publish the content is saved to the
                // target article's content file instead of the parent's.
                return this.Article.ContentFile;
            }
        }

        /// <summary>
        /// The property article
        /// </summary>
        private Article Article
        {
            get
            {
                //See what to return
                if (this.mobjTargetArticle == null)
                {
                    // mobjTargetArticle is only set by Publish and never cleared here, so once
                    // published, every later save goes to the target.
                    return (Article)this.Parent;
                }
                else
                {
                    return this.mobjTargetArticle;
                }
            }
        }

        /// <summary>
        /// Gets the elements
        /// </summary>
        public IEnumerable<ArticleElement> Elements
        {
            get
            {
                // This is the live list. Enumerating it while a Create, Delete or Move call
                // changes it throws InvalidOperationException.
                return this.mobjElements;
            }
        }
        
        #endregion Properties

        #region Actions

        /// <summary>
        /// Publish this content as the new target content
        /// </summary>
        /// <param name="objAuthor">The author of this action</param>
        /// <param name="objTargetArticle">The new target article</param>
        public void Publish(ArticleAuthor objAuthor, Article objTargetArticle)
        {
            //Store the new target
            this.mobjTargetArticle = objTargetArticle;

            //Save it
            this.Save(objAuthor, true);
        }

        /// <summary>
        /// Called when saving the file
        /// </summary>
        /// <param name="objAuthor">The author of this revision</param>
        /// <param name="blnIsRevision">True if need to revision or false if just save</param>
        protected override void OnSave(ArticleAuthor objAuthor, bool blnIsRevision)
        {
            base.OnSave(objAuthor, blnIsRevision);
        }

        #endregion Actions
    }
}
