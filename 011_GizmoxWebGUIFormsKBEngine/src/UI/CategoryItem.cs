using System.Linq;
using System.Text;
using System.ComponentModel;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    /// <summary>
    /// Provides a representation oof an article category.
    /// </summary>
    [ToolboxItem(false)]
    public class CategoryItem : GeneralItem
    {
        #region Members

        /// <summary>
        /// Set once at construction and never replaced.
        /// </summary>
        private readonly ArticleCategory mobjCategory = null;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryItem"/> class.
        /// </summary>
        /// <param name="objCategory">The category.</param>
        internal CategoryItem(ArticleCategory objCategory)
        {
            mobjCategory = objCategory;
        }
        #endregion
        
        #region Public section

        /// <summary>
        /// Gets the category.
        /// </summary>
        public ArticleCategory Category
        {
            get
            {
                return mobjCategory;
            }
        }


        /// <summary>
        /// Gets the bread crumbs.
        /// </summary>
        /// <value>The bread crumbs.</value>
        public string BreadCrumbs
        {
            get
            {
                // Produces "Root » Sub » Leaf" wrapped in a CategoryViewPath div, with every label
                // HTML-encoded.
                StringBuilder objPath = new StringBuilder();
                //Builds the bread crumbs from the parent to children
                BuildBreadCrumbs(objPath, mobjCategory);
                objPath.Insert(0, "<div class='CategoryViewPath'>");
                objPath.Append("</div>");

                return objPath.ToString();
            }
        }
        #endregion

        #region Private section

        /// <summary>
        /// Builds the bread crumbs.
        /// </summary>
        /// <param name="objPath">The path.</param>
        /// <param name="objCategory">The category.</param>
        private void BuildBreadCrumbs(StringBuilder objPath, ArticleCategory objCategory)
        {
            // Recursing before appending yields root-first order. The climb stops at a null parent
            // or at one that is not an ArticleCategory.
            if (objCategory != null)
            {
                //Goes up the tree until root
                BuildBreadCrumbs(objPath, objCategory.Parent as ArticleCategory);
                //when tepurning from tree add the category lable
                if (objPath.Length > 0)
                    objPath.Append(HttpUtility.HtmlEncode(" » "));
                // The separator is added only once something precedes this label, so no leading "
                // » " appears.
                objPath.Append(HttpUtility.HtmlEncode(objCategory.Label));
            }
        }

        #endregion

        #region Overriden section
        /// <summary>
        /// Gets the edit link of the item.
        /// </summary>
        public override string EditLink
        {
            get
            {
                // Categories offer no edit link and report themselves as not editable.
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="GeneralItem"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        public override bool IsEditable
        {
            get
            {
                return false;
            }
        }
        #endregion
    }








}
