/*
 * Represents one comment in a thread: title, body, author, creation time and nested replies.
 * Loading reads Author and CreatedOn attributes, Title and Body elements and child Comment
 * elements, building replies recursively. Saving writes the same shape back inside a Comment
 * element, replies included. A new comment is built with the code-based constructor, and Attach
 * must then be called to put it into its parent's list.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// A comment with its replies; saved inside the article's comments file.
    /// </summary>
    public class ArticleComment : ArticleObject
    {
        #region Members

        /// <summary>
        /// The empty defaults mean a Comment element without Title or Body leaves "" rather than
        /// null.
        /// </summary>
        private string mstrTitle = string.Empty;
        private string mstrBody = string.Empty;
        private ArticleAuthor mobjAuthor = null;
        /// <summary>
        /// Keeps the construction time unless a loaded CreatedOn parses, so an unreadable value
        /// yields the time of loading.
        /// </summary>
        private DateTime mobjCreatedOn = DateTime.Now;
        /// <summary>
        /// Field initializers run before the base constructor, so this list already exists whenever
        /// the base starts reading nodes.
        /// </summary>
        private readonly List<ArticleComment> mobjComments = new List<ArticleComment>();

        #endregion

        #region Construction

        internal ArticleComment(ArticleObject objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        /// <summary>
        /// The code is unique across the thread when it comes from ArticleComments.GetNextCode
        /// (comment1, comment2, ...).
        /// </summary>
        internal ArticleComment(ArticleObject objParent, string strCode, string strTitle, string strBody, ArticleAuthor objAuthor)
            : base(objParent, strCode)
        {
            mstrTitle = strTitle;
            mstrBody = strBody;
            mobjAuthor = objAuthor;
        }

        #endregion

        #region Load/Save

        protected override void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            base.LoadAttributes(objNode, strPath);
            // An empty or unknown Author code falls back to Storage.Anonymous.
            mobjAuthor = Storage.GetAuthor(objNode.GetAttribute("Author", "")) ?? Storage.Anonymous;
            long lngTicks;
            // CreatedOn round-trips as raw ticks, as written in SaveAttributes. A new
            // DateTime(ticks) restores the same instant with Kind set to Unspecified.
            if (long.TryParse(objNode.GetAttribute("CreatedOn", ""), out lngTicks))
            {
                mobjCreatedOn = new DateTime(lngTicks);
            }
        }

        /// <summary>
        /// base.LoadProperty is not called here, just as SaveProperties does not call the base, so
        /// the two stay symmetric.
        /// </summary>
        protected override void LoadProperty(string strName, string strValue, string strPath)
        {
            if (strName == "Title")
            {
                mstrTitle = strValue;
            }
            else if (strName == "Body")
            {
                mstrBody = strValue;
            }
        }

        /// <summary>
        /// Each child Comment element becomes a reply, and its constructor loads that reply's own
        /// replies in turn.
        /// </summary>
        protected override void LoadNode(XPathNavigator objNode, string strPath)
        {
            if (objNode.Name == "Comment")
            {
                mobjComments.Add(new ArticleComment(this, objNode, strPath));
            }
        }

        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("Comment");
            // base.Save writes the element's content between the start and end tags.
            base.Save(objWriter, objAuthor);
            objWriter.WriteEndElement();
        }

        protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveAttributes(objWriter, objAuthor);
            // A missing author is written as "", which LoadAttributes turns back into
            // Storage.Anonymous.
            objWriter.WriteAttributeString("Author", Author != null ? Author.Code : "");
            objWriter.WriteAttributeString("CreatedOn", mobjCreatedOn.Ticks.ToString());
        }

        protected override void SaveProperties(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteElementString("Title", mstrTitle);
            objWriter.WriteElementString("Body", mstrBody);
        }

        protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // Replies are nested inside this element, matching LoadNode.
            foreach (ArticleComment objComment in mobjComments)
            {
                objComment.Save(objWriter, objAuthor);
            }
        }

        #endregion

        #region Properties

        public string Title
        {
            get { return mstrTitle; }
        }

        public string Body
        {
            get { return mstrBody; }
        }

        public ArticleAuthor Author
        {
            get { return mobjAuthor; }
        }

        public DateTime CreatedOn
        {
            get { return mobjCreatedOn; }
        }

        /// <summary>
        /// Gets the replies.
        /// </summary>
        public IEnumerable<ArticleComment> Comments
        {
            get { return mobjComments; }
        }

        protected override string ElementFile
        {
            get { return null; }
        }

        protected override string ElementName
        {
            get { return "Comment"; }
        }

        #endregion

        /// <summary>
        /// Adds the new comment to the replies of its parent comment or to the top level.
        /// </summary>
        internal void Attach()
        {
            // A reply's Parent is a comment. For any other parent, the cast below assumes
            // ArticleComments and throws InvalidCastException if it is not.
            ArticleComment objParentComment = Parent as ArticleComment;
            if (objParentComment != null)
            {
                // Another instance's private field is reachable because it is the same class.
                // Calling Attach twice lists the comment twice.
                objParentComment.mobjComments.Add(this);
            }
            else
            {
                ((ArticleComments)Parent).CommentList.Add(this);
            }
        }
    }
}
