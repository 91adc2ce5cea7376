namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Gizmox.WebGUI.Forms.KB.Engine.Data;

    /// <summary>
    /// Represents a comment item
    /// </summary>
    [ToolboxItem(false)]
    public class CommentItem : ArticleItem
    {
        #region Members

        /// <summary>
        /// Holds the comment
        /// </summary>
        private readonly ArticleComment mobjComment = null;

        #endregion Members

        #region C'Tor/D'Tor

        /// <summary>
        /// Create a new Comment Item
        /// </summary>
        /// <param name="objComment">The comment</param>
        /// <param name="objArticle">Parent article</param>
        internal CommentItem(ArticleComment objComment, Article objArticle) : base(objArticle) { this.mobjComment = objComment; }

        /// <summary>
        /// Create a new Comment Item
        /// </summary>
        /// <param name="objComment">The comment</param>
        /// <param name="objArticle">Parent article</param>
        /// <param name="objCategory">Parent category</param>
        internal CommentItem(ArticleComment objComment, Article objArticle, ArticleCategory objCategory) : base(objArticle, objCategory) { this.mobjComment = objComment; }

        #endregion C'Tor/D'Tor

        #region Properties

        /// <summary>
        /// Gets the comment
        /// </summary>
        public ArticleComment Comment
        {
            get
            {
                // Set once in either constructor and readonly afterwards. The category overload
                // only differs in what it passes to the base item. Nothing here checks for a null
                // comment.
                return this.mobjComment;
            }
        }

        #endregion Properties
    }
}
