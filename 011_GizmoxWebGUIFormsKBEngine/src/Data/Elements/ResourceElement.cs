/*
 * Serves as the base for article elements that point at a resource, either a file attached to the
 * article (Type Resource) or a plain link (Type Link). Resource and Type round-trip through XML
 * attributes, and ResourceUrl turns the reference into something a browser can load, going through
 * the KB.ashx handler only for attached resources.
 */
using System;
using System.Xml.XPath;
using System.Xml;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    public abstract class ResourceElement : ArticleElement
    {
        private string mstrResource = string.Empty;
        /// <summary>
        /// Resource is the default kind when the Type attribute is absent or empty.
        /// </summary>
        private ResourceType menmType = ResourceType.Resource;


        internal ResourceElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }


        internal ResourceElement(ArticleContent objParent, string strCode)
            : base(objParent, strCode)
        {
        }


        protected override void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            base.LoadAttributes(objNode, strPath);

            mstrResource = objNode.GetAttribute("Resource", string.Empty);

            string strType = objNode.GetAttribute("Type", string.Empty);

            if (!string.IsNullOrEmpty(strType))
            {
                // Parsing ignores case, but a name that matches no ResourceType member throws
                // ArgumentException.
                menmType = (ResourceType)Enum.Parse(typeof(ResourceType), strType, true);
            }
        }


        protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveAttributes(objWriter, objAuthor);

            // Both attributes are always written, so a loaded element saves back with an explicit
            // Type even if its source XML had none.
            objWriter.WriteAttributeString("Resource", mstrResource);
            objWriter.WriteAttributeString("Type", menmType.ToString());
        }
        
        
        public string Resource
        {
            get
            {
                return mstrResource;
            }
            set
            {
                mstrResource = value;
            }
        }


        public ResourceType Type
        {
            get
            {
                return menmType;
            }
            set
            {
                menmType = value;
            }
        }


        public string ResourceUrl
        {
            get
            {
                if (this.menmType == ResourceType.Resource)
                {
                    return GetResourceElementUrl("view");
                }
                else
                {
                    return this.mstrResource;
                }
            }
        }


        /// <summary>
        /// For attached resources, builds a handler URL naming the action, owner directory, owner
        /// code, resource and storage, each URL-encoded; a resource "my pic.png" becomes
        /// res=my+pic.png. For any other type the stored string is returned as is, whatever the
        /// action.
        /// </summary>
        public string GetResourceElementUrl(string strAction)
        {
            string strResourceUri = this.mstrResource;

            if (this.Type == ResourceType.Resource)
            {
                strResourceUri = string.Format("{0}/KB.ashx?action={1}&type={2}&code={3}&res={4}&storage={5}",
                                                                KBHandler.GetApplicationPath(),
                                                                strAction, 
                                                                HttpUtility.UrlEncode(this.OwnerDirectory),
                                                                HttpUtility.UrlEncode(this.OwnerCode), 
                                                                HttpUtility.UrlEncode(this.mstrResource),
                                                                HttpUtility.UrlEncode(this.Owner.Storage.Code));
            }

            return strResourceUri;
        }
    }
}
