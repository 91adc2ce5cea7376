using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.XPath;
using System.Xml;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// Provides an author group implementation.
    /// </summary>
    public class ArticleGroup : ArticleFileWithResources
    {
        #region Members

        /// <summary>
        /// Filled only through the internal Register/Unregister methods called from the author
        /// side. The group does not save this list itself.
        /// </summary>
        private readonly List<ArticleAuthor> mobjAuthors = new List<ArticleAuthor>();

        /// <summary>
        /// Each entry here is also registered back on the permission, and both sides change
        /// together in Register/Unregister.
        /// </summary>
        private readonly List<ArticlePermission> mobjPermissions = new List<ArticlePermission>();

        private string mstrDisplayName = null;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleGroup"/> class.
        /// </summary>
        /// <param name="objStorage">The obj storage.</param>
        /// <param name="strCode">The STR code.</param>
        /// <param name="blnIsNew">if set to <c>true</c> [BLN is new].</param>
        internal ArticleGroup(ArticleStorage objStorage, string strCode, bool blnIsNew) : base(objStorage, strCode, blnIsNew)
        {
            // A new group displays its code until DisplayName is set, e.g. code "editors" shows
            // "editors". A loaded group takes the stored DisplayName instead.
            if (blnIsNew)
            {
                mstrDisplayName = strCode;
            }
        }

        #endregion

        #region Overriden section

        /// <summary>
        /// Loads the node.
        /// </summary>
        /// <param name="objNode">The obj node.</param>
        protected override void LoadNode(XPathNavigator objNode, string strPath)
        {
            // The base class runs first, so its own nodes are handled before the group-specific
            // Permission element.
            base.LoadNode(objNode, strPath);
            if (objNode.Name == "Permission")
            {
                // Codes that Storage.GetPermission cannot resolve are dropped here, so the next
                // save leaves them out of the file.
                ArticlePermission objPermission = Storage.GetPermission(objNode.GetAttribute("Code", ""));
                if (objPermission != null)
                {
                    objPermission.Register(this);
                    mobjPermissions.Add(objPermission);
                }
            }
        }

        /// <summary>
        /// Gets the permissions of the group.
        /// </summary>
        public IEnumerable<ArticlePermission> Permissions
        {
            get
            {
                // This returns the live list. Change it through Register/Unregister so that the
                // permission's side stays in step.
                return mobjPermissions;
            }
        }

        /// <summary>
        /// Loads the author property.
        /// </summary>
        /// <param name="strName">Name of the STR.</param>
        /// <param name="objValue">The obj value.</param>
        protected override void LoadProperty(string strName, string strValue, string strPath)
        {
            base.LoadProperty(strName, strValue, strPath);
            if (strName == "DisplayName")
            {
                mstrDisplayName = strValue;
            }
        }

        /// <summary>
        /// Saves the properties.
        /// </summary>
        /// <param name="objWriter">The obj writer.</param>
        /// <param name="objAuthor">The obj author.</param>
        protected override void SaveProperties(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveProperties(objWriter, objAuthor);
            objWriter.WriteElementString("DisplayName", mstrDisplayName);
        }

        /// <summary>
        /// Saves the nodes.
        /// </summary>
        /// <param name="objWriter">The obj writer.</param>
        /// <param name="objAuthor">The obj author.</param>
        protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveNodes(objWriter, objAuthor);
            foreach (ArticlePermission objPermission in Permissions)
            {
                objWriter.WriteStartElement("Permission");
                // The permission is written by FullCode and read back through
                // Storage.GetPermission on load.
                objWriter.WriteAttributeString("Code", objPermission.FullCode);
                objWriter.WriteEndElement();
            }
        }
        #endregion

        #region Public section
        /// <summary>
        /// Gets or sets the display name of the group.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return mstrDisplayName;
            }
            set
            {
                mstrDisplayName = value;
            }
        }
        
        /// <summary>
        /// Registers the author.
        /// </summary>
        /// <param name="objAuthor">The data for a specified author.</param>
        internal void Register(ArticleAuthor objAuthor)
        {
            // Duplicates are ignored, so an author appears at most once.
            if (!mobjAuthors.Contains(objAuthor))
            {
                mobjAuthors.Add(objAuthor);
            }
        }
        
        /// <summary>
        /// Unregisters the author.
        /// </summary>
        /// <param name="objAuthor">The data for a specified author.</param>
        internal void Unregister(ArticleAuthor objAuthor)
        {
            if (mobjAuthors.Contains(objAuthor))
            {
                mobjAuthors.Remove(objAuthor);
            }
        }

        /// <summary>
        /// Registers the data for a specified permission.
        /// </summary>
        /// <param name="objPermission">The data for a specified permission.</param>
        public void Register(ArticlePermission objPermission)
        {
            // Null is ignored. A permission already present is neither re-added nor registered
            // again.
            if (objPermission == null)
                return;
            if (!mobjPermissions.Contains(objPermission))
            {
                objPermission.Register(this);
                mobjPermissions.Add(objPermission);
            }
        }
        
        /// <summary>
        /// Unregisters the specified permission.
        /// </summary>
        /// <param name="objPermission">The data for a specified permission.</param>
        public void Unregister(ArticlePermission objPermission)
        {
            if (objPermission == null)
                return;
            // The permission is told first and then removed, mirroring the order used in Register.
            if (mobjPermissions.Contains(objPermission))
            {
                objPermission.Unregister(this);
                mobjPermissions.Remove(objPermission);
            }
        }

        /// <summary>
        /// Gets the author group path.
        /// </summary>
        public string AuthorGroupPath
        {
            get
            {
                return Storage.GetAuthorGroupPath(this);
            }
        }

        /// <summary>
        /// Gets the element path.
        /// </summary>
        internal override string ElementPath
        {
            get
            {
                return AuthorGroupPath;
            }
        }

        /// <summary>
        /// Gets the author group file.
        /// </summary>
        public string AuthorGroupFile
        {
            get
            {
                // The group's data lives in "group.dat" inside its author-group folder, e.g.
                // <groupPath>\group.dat.
                return Path.Combine(AuthorGroupPath, "group.dat");
            }
        }

        /// <summary>
        /// Gets the element file.
        /// </summary>
        protected override string ElementFile
        {
            get
            {
                return AuthorGroupFile;
            }
        }

        /// <summary>
        /// Gets the authors of the group.
        /// </summary>
        public IEnumerable<ArticleAuthor> Authors
        {
            get
            {
                return mobjAuthors;
            }
        }

        /// <summary>
        /// Gets the resources of the group.
        /// </summary>
        public IEnumerable<ArticleResource> Resources
        {
            get
            {
                // Groups never expose resources, so this is always an empty array.
                return new ArticleResource[0];
            }
        }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        protected override string ElementName
        {
            get
            {
                return "Group";
            }
        }
        #endregion

        #region Internal section

        /// <summary>
        /// Whether the group has peermission, directly or indirectly.
        /// </summary>
        /// <param name="objPermission">The data for a specified permission.</param>
        /// <returns></returns>
        public bool HasPermission(ArticlePermission objPermission)
        {
            // Only this group's own list is checked. A null permission is never held.
            if (objPermission == null)
            {
                return false;
            }
            else
            return mobjPermissions.Contains(objPermission);
        }
        #endregion
    }
}
