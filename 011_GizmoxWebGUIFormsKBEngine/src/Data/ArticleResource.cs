using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// A file kept in the folder of its owner (article, author or group); its code is the file name.
    /// </summary>
    public class ArticleResource : ArticleObject
    {
        internal ArticleResource(ArticleFileWithResources objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        internal ArticleResource(ArticleFileWithResources objParent, string strCode)
            : base(objParent, strCode)
        {
        }

        protected override void Load(XPathNavigator objNode, string strPath)
        {
            LoadAttributes(objNode, strPath);
        }

        /// <summary>
        /// Gets the full path of the resource file.
        /// </summary>
        public string ResourceFile
        {
            get { return Path.Combine(Parent.ElementPath, Code); }
        }

        protected override string ElementFile
        {
            get { return null; }
        }

        protected override string ElementName
        {
            get { return "Resource"; }
        }
    }
}
