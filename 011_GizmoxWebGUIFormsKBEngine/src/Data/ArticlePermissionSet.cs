/*
 * Holds a named set of permissions from the Permissions part of Storage.dat. Loading reads the
 * set's attributes and then each Permission child, indexed by code. Saving writes a PermissionSet
 * element with the attributes followed by each permission. Lookups by code return null rather than
 * throwing when no permission matches.
 */
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// A set of permissions, kept in Storage.dat under Permissions.
    /// </summary>
    public class ArticlePermissionSet : ArticleObject
    {
        /// <summary>
        /// Keys are permission codes compared exactly, so case matters.
        /// </summary>
        private readonly Dictionary<string, ArticlePermission> mobjPermissions = new Dictionary<string, ArticlePermission>();

        internal ArticlePermissionSet(ArticleStorage objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        protected override void Load(XPathNavigator objNode, string strPath)
        {
            // Only Permission children are read; any other child element is ignored.
            LoadAttributes(objNode, strPath);
            foreach (XPathNavigator objPermissionNode in objNode.Select("Permission"))
            {
                ArticlePermission objPermission = new ArticlePermission(this, objPermissionNode, strPath);
                // A repeated code overwrites the earlier entry, so the last Permission element
                // with that code wins and only it is saved again.
                mobjPermissions[objPermission.Code] = objPermission;
            }
        }

        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("PermissionSet");
            SaveAttributes(objWriter, objAuthor);
            // Permissions are written in the dictionary's enumeration order, not necessarily the
            // file's original order.
            foreach (ArticlePermission objPermission in Permissions)
            {
                objPermission.Save(objWriter, objAuthor);
            }
            objWriter.WriteEndElement();
        }

        /// <summary>
        /// Gets a permission by code, or null.
        /// </summary>
        public ArticlePermission this[string strCode]
        {
            get
            {
                ArticlePermission objPermission = null;
                // TryGetValue leaves null when the code is absent; a null code throws
                // ArgumentNullException.
                mobjPermissions.TryGetValue(strCode, out objPermission);
                return objPermission;
            }
        }

        public IEnumerable<ArticlePermission> Permissions
        {
            get { return mobjPermissions.Values; }
        }

        /// <summary>
        /// A set's code is its full code, so permissions save and load as "set.permission".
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
            get { return "PermissionSet"; }
        }
    }
}
