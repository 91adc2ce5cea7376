/*
 * Holds a named group of tags from the Tags part of Storage.dat. Tags are loaded from Tag children
 * and indexed by their code after ArticleStorage.NormalizeCode. Saving writes a TagGroup element
 * with the group's attributes followed by each tag. The indexer does no normalizing of its own, so
 * callers must pass a normalized code.
 */
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// A group of tags, kept in Storage.dat under Tags.
    /// </summary>
    public class ArticleTagGroup : ArticleObject
    {
        /// <summary>
        /// Keys are normalized codes, not the codes as stored in the file.
        /// </summary>
        private readonly Dictionary<string, ArticleTag> mobjTags = new Dictionary<string, ArticleTag>();

        internal ArticleTagGroup(ArticleStorage objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        /// <summary>
        /// Creates a group that is not read from the file; it starts with no tags.
        /// </summary>
        internal ArticleTagGroup(ArticleStorage objParent, string strCode, string strLabel)
            : base(objParent, strCode, strLabel)
        {
        }

        protected override void Load(XPathNavigator objNode, string strPath)
        {
            // Only Tag children are read; other child elements are ignored.
            LoadAttributes(objNode, strPath);
            foreach (XPathNavigator objTagNode in objNode.Select("Tag"))
            {
                ArticleTag objTag = new ArticleTag(this, objTagNode, strPath);
                // Two tags whose codes normalize to the same key collide, and the later one
                // replaces the earlier, which is then lost on save.
                mobjTags[ArticleStorage.NormalizeCode(objTag.Code)] = objTag;
            }
        }

        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("TagGroup");
            SaveAttributes(objWriter, objAuthor);
            // Tags are written in the dictionary's enumeration order.
            foreach (ArticleTag objTag in Tags)
            {
                objTag.Save(objWriter, objAuthor);
            }
            objWriter.WriteEndElement();
        }

        /// <summary>
        /// Gets a tag by its normalized code, or null.
        /// </summary>
        public ArticleTag this[string strCode]
        {
            get
            {
                ArticleTag objTag = null;
                // A raw code finds its tag only when NormalizeCode would leave it unchanged; a
                // null code throws ArgumentNullException.
                mobjTags.TryGetValue(strCode, out objTag);
                return objTag;
            }
        }

        public IEnumerable<ArticleTag> Tags
        {
            get { return mobjTags.Values; }
        }

        /// <summary>
        /// A group's code is its full code, so tags save and load as "group.tag".
        /// </summary>
        public override string FullCode
        {
            get { return Code; }
        }

        protected override string ElementFile
        {
            get { return null; }
        }

        protected override string ElementName
        {
            get { return "TagGroup"; }
        }
    }
}
