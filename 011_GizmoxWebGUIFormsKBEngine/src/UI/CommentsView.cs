/*
 * Renders an article's comment threads as an HTML table with Title, Author and Date columns.
 * RenderContents writes the column layout and the header row, then hands the top-level comments to
 * RenderComments, which wraps each one in a full-width row. RenderComment writes one comment as
 * its own nested table with a visible summary row and a hidden body row. It then recurses into the
 * replies at a deeper level, which widens an indent column. OnPreRender registers jQuery and the
 * comments script on the page.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    /// <summary>
    /// Provides an html depiction of a comments.
    /// </summary>
    public class CommentsView : WebControl
    {
        #region Members

        private ArticleComments mobjComments = null;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentsView"/> class.
        /// </summary>
        /// <param name="objComments">The comments.</param>
        public CommentsView(ArticleComments objComments)
            : base("table")
        {
            // Passing "table" to the base constructor makes the control write its own outer table
            // tag, and these attributes go onto that tag, so RenderContents writes only columns
            // and rows.
            this.Attributes.Add("cellspacing", "0");
            this.Attributes.Add("cellpadding", "0");
            this.Attributes.Add("border", "0");
            this.Attributes.Add("class", "VWGCommentThreadTable");
            this.Attributes.Add("style", "table-layout:fixed;width:100%;");

            mobjComments = objComments;
        }

        #endregion

        #region Overriden section

        /// <summary>
        /// Renders the contents of the control into the specified writer.
        /// </summary>
        /// <param name="objWriter">The <see cref="T:System.Web.UI.HtmlTextWriter"/> object that receives the control.</param>
        protected override void RenderContents(HtmlTextWriter objWriter)
        {
            // The first column takes whatever width is left and the other two are fixed at 150px;
            // with table-layout:fixed, the nested comment tables use the same fixed widths, so
            // their Author and Date cells line up under these headers.
            objWriter.WriteBeginTag("col");
            objWriter.Write("/>");

            objWriter.WriteBeginTag("col");
            objWriter.WriteAttribute("width", "150px");
            objWriter.Write("/>");

            objWriter.WriteBeginTag("col");
            objWriter.WriteAttribute("width", "150px");
            objWriter.Write("/>");

            objWriter.WriteFullBeginTag("tr");
            // WriteBeginTag leaves the tag open, so the ">" at the start of each written string
            // closes it before the header text.
            objWriter.WriteBeginTag("th");
            objWriter.Write(">Title");
            objWriter.WriteEndTag("th");

            objWriter.WriteBeginTag("th");
            objWriter.Write(">Author");
            objWriter.WriteEndTag("th");

            objWriter.WriteBeginTag("th");
            objWriter.Write(">Date");
            objWriter.WriteEndTag("th");
            objWriter.WriteEndTag("tr");


            // With no comments object only the header row is rendered, without the "No comments."
            // row.
            if (mobjComments != null)
            {
                RenderComments(objWriter, mobjComments.Comments, 0);
            }
        }
        
        /// <summary>
        /// Renders the comments.
        /// </summary>
        /// <param name="objWriter">The writer.</param>
        /// <param name="objComments">The comments.</param>
        /// <param name="intLevel">The level.</param>
        private void RenderComments(HtmlTextWriter objWriter, IEnumerable<ArticleComment> objComments, int intLevel)
        {
            // A flag is used because an IEnumerable gives no count up front; if the loop body
            // never runs, a single placeholder row is written instead.
            bool blnRendered = false;
            foreach (ArticleComment objComment in objComments)
            {
                blnRendered = true;

                objWriter.WriteFullBeginTag("tr");
                objWriter.WriteBeginTag("td");
                objWriter.WriteAttribute("class","VWGCommentThread");
                objWriter.WriteAttribute("colspan", "3");
                objWriter.Write(">");
                // Always level 0 here; replies are written by RenderComment itself, so they land
                // inside this same cell, and the placeholder row only ever applies to the top
                // level.
                RenderComment(objWriter, objComment, intLevel);
                objWriter.WriteEndTag("td");
                objWriter.WriteEndTag("tr");
            }

            if(!blnRendered)
            {
                objWriter.WriteFullBeginTag("tr");
                objWriter.WriteBeginTag("td");
                objWriter.WriteAttribute("class","VWGCommentThread");
                objWriter.WriteAttribute("colspan", "3");
                objWriter.Write(">");
                objWriter.WriteEncodedText("No comments.");
                objWriter.WriteEndTag("td");
                objWriter.WriteEndTag("tr");
            }
        }

        /// <summary>
        /// Renders the comment.
        /// </summary>
        /// <param name="objWriter">The writer.</param>
        /// <param name="objComment">The comment.</param>
        /// <param name="intLevel">The level.</param>
        private void RenderComment(HtmlTextWriter objWriter, ArticleComment objComment, int intLevel)
        {
            objWriter.WriteBeginTag("table");
            objWriter.WriteAttribute("cellpadding", "0");
            objWriter.WriteAttribute("cellspacing", "0");
            objWriter.WriteAttribute("border", "0");
            objWriter.WriteAttribute("style", "table-layout:fixed;width:100%");
            objWriter.Write(">");


            
            // For replies, an extra first column indents the comment by 20px per level, e.g. level
            // 1 gives 20px and level 3 gives 60px; the same test before each row adds an empty
            // cell so the row fills that column.
            if(intLevel > 0)
            {
                objWriter.WriteBeginTag("col");
                objWriter.WriteAttribute("width", string.Format("{0}px",20 * intLevel));
                objWriter.Write("/>");
            }

            objWriter.WriteBeginTag("col");
            objWriter.Write("/>");

            objWriter.WriteBeginTag("col");
            objWriter.WriteAttribute("width", "150px");
            objWriter.Write("/>");

            objWriter.WriteBeginTag("col");
            objWriter.WriteAttribute("width", "150px");
            objWriter.Write("/>");

            objWriter.WriteBeginTag("tr");
            objWriter.Write(">");

            if(intLevel > 0)
            {
                objWriter.WriteFullBeginTag("td");
                objWriter.WriteEndTag("td");
            }

            objWriter.WriteBeginTag("td");
            // The title cell carries the VWGToggleComment click handler, and the body row written
            // below starts hidden with display:none.
            objWriter.WriteAttribute("onclick", "VWGToggleComment(this)");
            objWriter.WriteAttribute("class","VWGCommentTitle");
            objWriter.Write(">");
            
            //Encode
            objWriter.Write(HttpUtility.HtmlEncode(objComment.Title));
            objWriter.WriteEndTag("td");

            objWriter.WriteFullBeginTag("td");
            objWriter.Write(HttpUtility.HtmlEncode(objComment.Author.DisplayName));
            objWriter.WriteEndTag("td");

            objWriter.WriteFullBeginTag("td");
            objWriter.Write(HttpUtility.HtmlEncode(objComment.CreatedOn.ToShortDateString()));
            objWriter.WriteEndTag("td");

            objWriter.WriteEndTag("tr");


            objWriter.WriteBeginTag("tr");
            objWriter.WriteAttribute("style", "display:none");
            objWriter.Write(">");

            if(intLevel > 0)
            {
                objWriter.WriteFullBeginTag("td");
                objWriter.WriteEndTag("td");
            }

            // colspan 3 spans the title, author and date columns; on replies the empty indent cell
            // before it makes four cells, matching the four col elements.
            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("colspan", "3");
            objWriter.WriteAttribute("class","VWGCommentBody");
            objWriter.Write(">");
            // WriteEncodedText HTML-encodes the body, as HtmlEncode does for the title, author and
            // date above.
            objWriter.WriteEncodedText(objComment.Body);
            objWriter.WriteEndTag("td");
            objWriter.WriteEndTag("tr");

            objWriter.WriteEndTag("table");


            // Replies are written after this comment's table is closed, each as its own table one
            // level deeper, so a thread appears as a flat stack of tables whose depth shows only
            // through the indent width.
            foreach(ArticleComment objSubComment in objComment.Comments)
            {
                RenderComment(objWriter, objSubComment, intLevel + 1);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // jQuery is registered before the comments script, in this order.
            StorageControl.RegisterScript(Page, "jquery.js");
            StorageControl.RegisterScript(Page, "jquery.kbcomments.js");
        }

        #endregion
    }
}
