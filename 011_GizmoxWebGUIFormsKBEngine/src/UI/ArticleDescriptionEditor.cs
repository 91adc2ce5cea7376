/*
 * Shows and edits the description of the current article. In display mode the text is HTML-encoded
 * with line breaks turned into <br/>, or replaced by a click prompt when empty and editable; in
 * edit mode it goes, encoded, into a textarea whose posted value SumbitChanges stores and saves
 * under the current user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    [Serializable()]
    [ToolboxData("<{0}:ArticleDescriptionEditor runat=server></{0}:ArticleDescriptionEditor>")]
    public class ArticleDescriptionEditor : EditorControl
    {

        protected override void RenderContents(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("div");
            objWriter.WriteAttribute("class", this.CssClass);
            objWriter.Write(">");
            // Encoding comes before the newline replacement; the other order would escape the
            // <br/> tags. E.g. "a<b\nc" becomes "a&lt;b<br/>c".
            objWriter.Write(HttpUtility.HtmlEncode(this.GetDescription(false)).Replace("\n", "<br/>"));
            objWriter.WriteEndTag("div");
        }


        protected override void RenderEditorContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("textarea");
            objWriter.WriteAttribute("id", "kb_field_text");
            objWriter.WriteAttribute("style", "width:100%;height:50px;border:none;");
            objWriter.WriteAttribute("class", this.CssClass);
            objWriter.Write(">");
            // No <br/> replacement here, because a textarea keeps newlines as typed.
            objWriter.Write(HttpUtility.HtmlEncode(this.GetDescription(true)));
            objWriter.WriteEndTag("textarea");
        }


        private string GetDescription(bool blnIsEditing)
        {
            string strDescription = this.Article.Description;

            if (string.IsNullOrEmpty(strDescription))
            {
                // Edit mode gets an empty string rather than the prompt, so the prompt text is
                // never posted back as the description.
                if (blnIsEditing)
                {
                    return "";
                }
                else
                {
                    // The prompt appears only to users who can edit; others see nothing.
                    if (this.IsEditable)
                    {
                        return "[Click to add description]";
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            else
            {
                return strDescription;
            }
        }


        protected override void SumbitChanges(Dictionary<string, string> objArguments)
        {
            base.SumbitChanges(objArguments);

            if (objArguments.ContainsKey("kb_field_text"))
            {
                this.Article.Description = objArguments["kb_field_text"];
                this.Article.Save(this.StorageControl.GetCurrentUser());
            }
        }


        private Article mobjArticle = null;


        protected Article Article
        {
            get
            {
                // The current article is fetched on first use and cached; a null result is not
                // cached, so the next access asks again.
                if (mobjArticle == null)
                {
                    mobjArticle = this.StorageControl.GetCurrentArticle();
                }

                return this.mobjArticle;
            }
            set
            {
                mobjArticle = value;
            }
        }
    }
}
