namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Represents a permission
    /// </summary>
    public class ArticlePermission : ArticleObject
    {
        #region Members

        /// <summary>
        /// Holds the registered groups
        /// </summary>
        private readonly List<ArticleGroup> mobjGroups = new List<ArticleGroup>();

        #endregion Members

        #region C'Tor/D'Tor

        /// <summary>
        /// Create a new Article Permission
        /// </summary>
        /// <param name="objParent">The parent permission set</param>
        /// <param name="objNode">The node of the permission</param>
        /// <param name="strPath">The path to the node</param>
        internal ArticlePermission(ArticlePermissionSet objParent, XPathNavigator objNode, string strPath) : base(objParent, objNode, strPath) { }

        #endregion C'Tor/D'Tor

        #region Methods

        /// <summary>
        /// Saves this object
        /// </summary>
        /// <param name="objWriter">The xml writer to save to</param>
        /// <param name="objAuthor">The author of the changes</param>
        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // Only attributes are written. The registered groups are not saved with the
            // permission, so they must be registered again after a load.
            objWriter.WriteStartElement("Permission");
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
            // Reads attributes only, and child nodes of the permission node are ignored.
            this.LoadAttributes(objNode, strPath);
        }

        #endregion Methods

        #region Actions

        /// <summary>
        /// Registers a group to this permission
        /// </summary>
        /// <param name="objGroup">The group</param>
        internal void Register(ArticleGroup objGroup)
        {
            // The Contains check keeps each group at most once, so repeated Register calls for the
            // same group change nothing.
            if (!this.mobjGroups.Contains(objGroup))
            {
                this.mobjGroups.Add(objGroup);
            }
        }

        /// <summary>
        /// Removes a group from this permission
        /// </summary>
        /// <param name="objGroup">The group to remove</param>
        internal void Unregister(ArticleGroup objGroup)
        {
            // Unregistering a group that was never registered is a no-op. Matching uses the
            // group's Equals.
            if (this.mobjGroups.Contains(objGroup))
            {
                this.mobjGroups.Remove(objGroup);
            }
        }

        #endregion Actions

        #region Properties

        /// <summary>
        /// Gets the associated groups
        /// </summary>
        public IEnumerable<ArticleGroup> Groups
        {
            get
            {
                // This is the live list, so changes made by Register or Unregister show up in any
                // enumeration held by callers.
                return this.mobjGroups;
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
                return "Permission";
            }
        }

        #endregion Properties
    }
}
