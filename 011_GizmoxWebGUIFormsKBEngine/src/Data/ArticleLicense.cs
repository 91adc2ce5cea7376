/*
 * Represents a license read from a storage node; it has no children and no file of its own, and
 * Save writes it as a single License element carrying only the attributes that SaveAttributes
 * emits.
 */
using System.Xml;
using System.Xml.XPath;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    public class ArticleLicense : ArticleObject
    {
        internal ArticleLicense(ArticleStorage objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }


        protected override string ElementFile
        {
            get 
            {
                return null; 
            }
        }


        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("License");
            this.SaveAttributes(objWriter, objAuthor);
            objWriter.WriteEndElement();
        }


        protected override string ElementName
        {
            get { return "License"; }
        }
    }
}
