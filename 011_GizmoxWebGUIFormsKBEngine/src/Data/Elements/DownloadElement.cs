/*
 * Turns a download resource in article content into controls: view mode gives a hyperlink to the
 * resource URL that opens in a new window, or a missing-content placeholder if no resource is set,
 * and edit mode gives an editor bound to this element. Both constructors pass their input straight
 * to the base resource element.
 */
using System.Web.UI;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    public class DownloadElement : ResourceElement
    {
        internal DownloadElement(ArticleContent objParent, XPathNavigator objNode, string strPath) : base(objParent, objNode, strPath)
        {
        }

        internal DownloadElement(ArticleContent objParent, string strCode) : base(objParent, strCode)
        {
        }

        /// <summary>
        /// Returns the element name
        /// </summary>
        protected override string ElementName
        {
            get
            {
                return "Download";
            }
        }

        /// <summary>
        /// Creates a control that links to the download
        /// </summary>
        /// <returns></returns>
        public override Control CreateViewControl()
        {
            // A null or empty resource both show the placeholder, so no link is built without a
            // target.
            if (string.IsNullOrEmpty(this.Resource))
            {
                return new ArticleMissingContentView("Download element is not definied.");
            }
            else
            {
                // The URL comes from the base helper with "download" passed in.
                return new System.Web.UI.WebControls.HyperLink() { Text = "download", NavigateUrl = GetResourceElementUrl("download"), Target = "_blank" };
            }
        }

        public override System.Web.UI.Control CreateEditableControl()
        {
            return new DownloadElementEditor(this);
        }
    }
}
