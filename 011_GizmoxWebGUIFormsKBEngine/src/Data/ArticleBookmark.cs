using System.Xml;
using System.Xml.XPath;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// An article an author keeps a bookmark to; its code is the article code.
    /// </summary>
    public class ArticleBookmark : ArticleObject
    {
        internal ArticleBookmark(ArticleAuthor objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        protected override void Load(XPathNavigator objNode, string strPath)
        {
            LoadAttributes(objNode, strPath);
        }

        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("Bookmark");
            SaveAttributes(objWriter, objAuthor);
            objWriter.WriteEndElement();
        }

        /// <summary>
        /// Gets the bookmarked article, or null when it is gone.
        /// </summary>
        public Article Article
        {
            get { return Storage.GetArticle(Code); }
        }

        protected override string ElementFile
        {
            get { return null; }
        }

        protected override string ElementName
        {
            get { return "Bookmark"; }
        }
    }
}
