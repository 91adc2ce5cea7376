/*
 * Describes an article image: on top of the resource reference inherited from ResourceElement it
 * keeps an optional pixel size, read from and written to Height and Width attributes. In view mode
 * it renders an ASP.NET Image whose URL comes from ResourceUrl, or a missing-content notice when
 * no resource is set; in edit mode it returns an ImageElementEditor.
 */
using System.Xml.XPath;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Forms.KB.Engine.UI;
using System.Drawing;
using System.Xml.Xsl;
using System.Web;
using Gizmox.WebGUI.Forms.KB.Engine.Data.Elements;
using Gizmox.WebGUI.Forms.KB.Engine.UI.Elements;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    public class ImageElement : ResourceElement
    {
        /// <summary>
        /// Size.Empty means no size was given; then neither attribute is saved and the image is
        /// shown at its natural size.
        /// </summary>
        private Size mobjSize = Size.Empty;


        internal ImageElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }


        internal ImageElement(ArticleContent objParent, string strCode)
            : base(objParent, strCode)
        {
        }


        protected override string ElementName
        {
            get { return "Image"; }
        }


        protected override void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            base.LoadAttributes(objNode, strPath);

            int intImageHeight = 0;

            // The size is set only when both attributes parse as integers; Height="120" with a
            // missing or non-numeric Width leaves it empty.
            if (int.TryParse(objNode.GetAttribute("Height", string.Empty), out intImageHeight))
            {
                int intImageWidth = 0;

                if (int.TryParse(objNode.GetAttribute("Width", string.Empty), out intImageWidth))
                {
                    mobjSize = new Size(intImageWidth, intImageHeight);
                }
            }
        }


        protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveAttributes(objWriter, objAuthor);

            // A 0x0 size equals Size.Empty, so it is not written either.
            if (mobjSize != Size.Empty)
            {
                objWriter.WriteAttributeString("Height", mobjSize.Height.ToString());
                objWriter.WriteAttributeString("Width", mobjSize.Width.ToString());
            }
        }


        public Size Size
        {
            get
            {
                return mobjSize;
            }
            set
            {
                mobjSize = value;
            }
        }


        public override System.Web.UI.Control CreateViewControl()
        {
            if (string.IsNullOrEmpty(this.Resource))
            {
                return new ArticleMissingContentView("Image element is not definied.");
            }
            else
            {
                System.Web.UI.WebControls.Image objImage = new System.Web.UI.WebControls.Image();

                // A zero dimension is left unset rather than rendered as zero, so a size of width
                // 200 and height 0 fixes only the width.
                if (this.Size.Height != 0)
                {
                    objImage.Height = new Unit(this.Size.Height);
                }

                if (this.Size.Width != 0)
                {
                    objImage.Width = new Unit(this.Size.Width);
                }

                objImage.ImageUrl = this.ResourceUrl;

                return objImage;
            }
        }


        public override System.Web.UI.Control CreateEditableControl()
        {
            return new ImageElementEditor(this);
        }
    }
}
