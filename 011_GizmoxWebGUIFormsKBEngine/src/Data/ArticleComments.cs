using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// The comment threads of an article, kept in its article.comments.dat file.
    /// </summary>
    public class ArticleComments : ArticleFile
    {
        private readonly List<ArticleComment> mobjComments = new List<ArticleComment>();

        internal ArticleComments(Article objArticle, string strCode, bool blnIsNew)
            : base(objArticle, strCode, blnIsNew)
        {
        }

        protected override void LoadNode(XPathNavigator objNode, string strPath)
        {
            base.LoadNode(objNode, strPath);
            if (objNode.Name == "Comment")
            {
                mobjComments.Add(new ArticleComment(this, objNode, strPath));
            }
        }

        protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveNodes(objWriter, objAuthor);
            foreach (ArticleComment objComment in mobjComments)
            {
                objComment.Save(objWriter, objAuthor);
            }
        }

        /// <summary>
        /// Gets the top level comments.
        /// </summary>
        public IEnumerable<ArticleComment> Comments
        {
            get { return mobjComments; }
        }

        internal List<ArticleComment> CommentList
        {
            get { return mobjComments; }
        }

        /// <summary>
        /// Finds a comment by code at any depth. A null or empty code is the root: these comments.
        /// </summary>
        public ArticleObject GetComment(string strCode)
        {
            if (string.IsNullOrEmpty(strCode))
            {
                return this;
            }
            return FindComment(mobjComments, strCode);
        }

        private static ArticleComment FindComment(IEnumerable<ArticleComment> objComments, string strCode)
        {
            foreach (ArticleComment objComment in objComments)
            {
                if (objComment.Code.Equals(strCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    return objComment;
                }
                ArticleComment objFound = FindComment(objComment.Comments, strCode);
                if (objFound != null)
                {
                    return objFound;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets a code no comment of the thread uses yet, for a new reply under the given parent.
        /// </summary>
        public string GetNextCode(ArticleObject objParentComment)
        {
            int intNumber = 0;
            string strCode;
            do
            {
                intNumber++;
                strCode = string.Format("comment{0}", intNumber);
            }
            while (FindComment(mobjComments, strCode) != null);
            return strCode;
        }

        protected override string ElementFile
        {
            get { return ((Article)Parent).CommentsFile; }
        }

        protected override string ElementName
        {
            get { return "Comments"; }
        }
    }
}
