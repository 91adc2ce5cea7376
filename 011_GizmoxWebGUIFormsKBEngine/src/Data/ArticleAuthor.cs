/*
 * Holds an author's file data: a display name, the groups the author joins and the author's
 * bookmarks, loaded from and saved to author.dat in the folder Storage gives for this author.
 * Group elements store only a code, which Storage.GetGroup resolves at load. Register links the
 * author and group on both sides, and permission checks walk those groups. The article list lives
 * in memory only: Register(Article) fills it, and the save methods never write it. Loading and
 * saving each call the base first, so shared content precedes the author's own elements.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// An author: a file under Authors/ with a display name, its groups, bookmarks and resources.
    /// </summary>
    public class ArticleAuthor : ArticleFileWithResources
    {
        #region Members

        /// <summary>
        /// Stays null until a DisplayName element is loaded or the property is set.
        /// </summary>
        private string mstrDisplayName = null;

        /// <summary>
        /// Register keeps this list free of duplicates; SaveNodes writes one Group element per
        /// entry.
        /// </summary>
        private readonly List<ArticleGroup> mobjGroups = new List<ArticleGroup>();

        /// <summary>
        /// Filled only through Register(Article); never saved.
        /// </summary>
        private readonly List<Article> mobjArticles = new List<Article>();

        /// <summary>
        /// Loaded from Bookmark elements and saved back in the same order.
        /// </summary>
        private readonly List<ArticleBookmark> mobjBookmarks = new List<ArticleBookmark>();

        #endregion

        #region Construction

        internal ArticleAuthor(ArticleStorage objStorage, string strCode, bool blnIsNew)
            : base(objStorage, strCode, blnIsNew)
        {
        }

        #endregion

        #region Load/Save

        /// <summary>
        /// The base handles its own names first; only DisplayName is taken here, and other names
        /// are left to the base.
        /// </summary>
        protected override void LoadProperty(string strName, string strValue, string strPath)
        {
            base.LoadProperty(strName, strValue, strPath);
            if (strName == "DisplayName")
            {
                mstrDisplayName = strValue;
            }
        }

        protected override void LoadNode(XPathNavigator objNode, string strPath)
        {
            base.LoadNode(objNode, strPath);
            if (objNode.Name == "Group")
            {
                // Register ignores null, so if GetGroup returns null for a code, the link is
                // dropped. Because SaveNodes writes only mobjGroups, that Group element is also
                // gone after the next save.
                Register(Storage.GetGroup(objNode.GetAttribute("Code", "")));
            }
            else if (objNode.Name == "Bookmark")
            {
                // The bookmark reads its own attributes, including its code, from the node.
                mobjBookmarks.Add(new ArticleBookmark(this, objNode, strPath));
            }
        }

        protected override void SaveProperties(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveProperties(objWriter, objAuthor);
            objWriter.WriteElementString("DisplayName", mstrDisplayName);
        }

        protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveNodes(objWriter, objAuthor);
            // Written as <Group Code="..."/>, which is exactly what LoadNode reads back.
            foreach (ArticleGroup objGroup in mobjGroups)
            {
                objWriter.WriteStartElement("Group");
                objWriter.WriteAttributeString("Code", objGroup.Code);
                objWriter.WriteEndElement();
            }
            foreach (ArticleBookmark objBookmark in mobjBookmarks)
            {
                objBookmark.Save(objWriter, objAuthor);
            }
        }

        #endregion

        #region Properties

        public string DisplayName
        {
            get { return mstrDisplayName; }
            set { mstrDisplayName = value; }
        }

        /// <summary>
        /// An author edits its own file: it is its own draft.
        /// </summary>
        public override ArticleFileWithResources Draft
        {
            // Because the author is its own draft, edits go straight into this object.
            get { return this; }
        }

        /// <summary>
        /// The articles this author created.
        /// </summary>
        public IEnumerable<Article> Articles
        {
            get { return mobjArticles; }
        }

        public IEnumerable<ArticleBookmark> Bookmarks
        {
            get { return mobjBookmarks; }
        }

        /// <summary>
        /// The author's picture: the first resource uploaded to the author.
        /// </summary>
        public ArticleResource AuthorImage
        {
            get
            {
                // The first item of Resources is returned at once; with no resources the loop does
                // not run and the result is null.
                foreach (ArticleResource objResource in Resources)
                {
                    return objResource;
                }
                return null;
            }
        }

        internal override string ElementPath
        {
            get { return Storage.GetAuthorPath(this); }
        }

        protected override string ElementFile
        {
            // For example, Path.Combine(authorFolder, "author.dat").
            get { return Path.Combine(ElementPath, "author.dat"); }
        }

        protected override string ElementName
        {
            get { return "Author"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Joins a group; a null group is ignored.
        /// </summary>
        internal void Register(ArticleGroup objGroup)
        {
            // The Contains check means a repeated Group element or a second call neither adds the
            // group twice nor calls objGroup.Register again.
            if (objGroup != null && !mobjGroups.Contains(objGroup))
            {
                objGroup.Register(this);
                mobjGroups.Add(objGroup);
            }
        }

        /// <summary>
        /// Lists an article under its author; draft copies are the same article and are skipped.
        /// </summary>
        internal void Register(Article objArticle)
        {
            // An article whose Parent is another Article is skipped; Contains keeps repeat calls
            // out.
            if (!(objArticle.Parent is Article) && !mobjArticles.Contains(objArticle))
            {
                mobjArticles.Add(objArticle);
            }
        }

        public bool HasPermission(string strPermissionCode)
        {
            // The code is resolved through Storage, and the result is checked against the groups.
            return HasPermission(Storage.GetPermission(strPermissionCode));
        }

        /// <summary>
        /// Permissions are granted through the author's groups.
        /// </summary>
        public bool HasPermission(ArticlePermission objPermission)
        {
            // Returns on the first group that grants the permission; an author in no groups has no
            // permissions.
            foreach (ArticleGroup objGroup in mobjGroups)
            {
                if (objGroup.HasPermission(objPermission))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
