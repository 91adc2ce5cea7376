using System;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web.UI.WebControls;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    /// <summary>
    /// Provides functionality for generating article type images.
    /// </summary>
    [Serializable, ToolboxData("<{0}:TypesPresenterControl runat=server></{0}:TypesPresenterControl>")]
    public class TypesPresenterControl : StorageControl
    {
        #region Members

        private string mstrArticleCode;
        private string mstrImageStyleClass;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TypesPresenterControl"/> class.
        /// </summary>
        public TypesPresenterControl()
        {
        }
        
        #endregion

        #region Public section

        /// <summary>
        /// Gets or sets the article code.
        /// </summary>
        /// <value>The article code.</value>
        public string ArticleCode
        {
            get
            {
                return mstrArticleCode;
            }
            set
            {
                mstrArticleCode = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the image style class.
        /// </summary>
        /// <value>The image style class.</value>
        public string ImageStyleClass
        {
            get
            {
                return mstrImageStyleClass;
            }
            set
            {
                mstrImageStyleClass = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Renders the type images of the article.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // With no ArticleCode, or no matching article, no images are written, but base
            // rendering still runs.
            if (!string.IsNullOrEmpty(ArticleCode))
            {
                Data.Article objArticle = Storage.GetArticle(ArticleCode);
                if (null != objArticle)
                {
                    string strImageResName;
                    foreach (ArticleType objType in objArticle.Types)
                    {
                        // The image name is the type code lowercased plus ".gif", e.g. "Sample"
                        // becomes "sample.gif".
                        strImageResName = objType.Code.ToLower() + ".gif";
                        if (objType != null)
                        {
                            // Types without an embedded image fall back to "unknowntype.gif". The
                            // lookup is cached per name.
                            if (!ImageResourceAvailabilityCache.Available(strImageResName))
                            {
                                strImageResName = "unknowntype.gif";
                            }

                            writer.Write("<img src='{0}' alt='{1}' class='{2}'/>", StorageView.GetImageResourceUrl(this, strImageResName),
                            objType.Label,
                            ImageStyleClass);
                        }
                    }
                }
            }

            // Runs after the images in every case, so base output always follows them.
            base.Render(writer);
        }
    }



    
}
