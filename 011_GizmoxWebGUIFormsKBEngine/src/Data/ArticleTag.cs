namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Represents an article tag
    /// </summary>
    public class ArticleTag : ArticleObject
    {
        #region Members

        /// <summary>
        /// Holds the associted articles
        /// </summary>
        private readonly List<Article> mobjArticles = new List<Article>();

        #endregion Members

        #region C'Tor/D'Tor

        /// <summary>
        /// Create a new Article Tag
        /// </summary>
        /// <param name="objParent">The parent tag group</param>
        /// <param name="objNode">The node of the tag</param>
        /// <param name="strPath">The path to the node</param>
        internal ArticleTag(ArticleTagGroup objParent, XPathNavigator objNode, string strPath) : base(objParent, objNode, strPath) { }

        #endregion C'Tor/D'Tor

        #region Methods

        /// <summary>
        /// Saves this object
        /// </summary>
        /// <param name="objWriter">The xml writer to save to</param>
        /// <param name="objAuthor">The author of the changes</param>
        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // Only attributes are written. The associated articles are not saved with the tag and
            // must be registered again after a load.
            objWriter.WriteStartElement("Tag");
            this.SaveAttributes(objWriter, objAuthor);
            objWriter.WriteEndElement();
        }

        /// <summary>
        /// Load this node
        /// </summary>
        /// <param name="objNode">The node</param>
        /// <param name="strPath">The path to the node</param>
        protected override void Load(XPathNavigator objNode, string strPath)
        {
            // Reads attributes only, and child nodes of the tag node are ignored.
            this.LoadAttributes(objNode, strPath);
        }

        #endregion Methods

        #region Actions

        /// <summary>
        /// Registers an article to this tag
        /// </summary>
        /// <param name="objArticle">The article</param>
        internal void Register(Article objArticle)
        {
            // The Contains check keeps each article at most once, so tagging the same article
            // twice has no effect.
            if (!this.mobjArticles.Contains(objArticle))
            {
                this.mobjArticles.Add(objArticle);
            }
        }

        /// <summary>
        /// Removes an article from this tag
        /// </summary>
        /// <param name="objArticle">The article to remove</param>
        internal void Unregister(Article objArticle)
        {
            // Removing an article that was never registered is a no-op. Matching uses the
            // article's Equals.
            if (this.mobjArticles.Contains(objArticle))
            {
                this.mobjArticles.Remove(objArticle);
            }
        }

        #endregion Actions

        #region Properties

        /// <summary>
        /// Gets the associated articles
        /// </summary>
        public IEnumerable<Article> Articles
        {
            get
            {
                // This is the live list, so it reflects later Register and Unregister calls.
                return this.mobjArticles;
            }
        }

        /// <summary>
        /// Gets the element file
        /// </summary>
        protected override string ElementFile
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the name of the element
        /// </summary>
        protected override string ElementName
        {
            get
            {
                // Must stay equal to the element name written in Save.
                return "Tag";
            }
        }

        #endregion Properties
    }
}
