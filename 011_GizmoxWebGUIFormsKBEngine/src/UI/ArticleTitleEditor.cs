/*
 * Shows and edits an article's title. RenderContents writes the title as encoded text in a div for
 * viewing, RenderEditorContent writes it into a text input, and SumbitChanges reads the posted
 * value back, assigns it to the article and saves it. All three use the same Article, which is
 * loaded lazily from the storage control.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web.UI.WebControls;
using System.Web;


namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    [Serializable, ToolboxData("<{0}:ArticleTitle runat=server></{0}:ArticleTitle>")]
    public class ArticleTitleEditor : EditorControl
    {

        public ArticleTitleEditor()
        {

        }
        Data.Article mobjArticle = null;
        /// <summary>
        /// Gets or sets the article.
        /// </summary>
        protected Data.Article Article
        {
            get
            {
                // Loaded only on first access and kept afterwards, so rendering and submitting in
                // one request reuse the same instance unless the setter replaces it.
                if (mobjArticle == null)
                {
                    mobjArticle = this.StorageControl.GetCurrentArticle();
                }
                return mobjArticle;
            }
            set
            {
                mobjArticle = value;
            }
        }


        protected override void RenderContents(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("div");
            objWriter.WriteAttribute("class", this.CssClass);
            objWriter.Write(">");
            objWriter.Write(HttpUtility.HtmlEncode(Article.Title));
            objWriter.WriteEndTag("div");
        }

        protected override void RenderEditorContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("input");
            // This id is the key SumbitChanges looks up in the submitted arguments; changing it
            // here but not there would stop title edits from being saved.
            objWriter.WriteAttribute("id", "kb_field_text");
            objWriter.WriteAttribute("style", "width:100%;border:none;");
            objWriter.WriteAttribute("class", this.CssClass);
            objWriter.WriteAttribute("value", HttpUtility.HtmlEncode(Article.Title));
            objWriter.Write("/>");
            
        }

        protected override void SumbitChanges(Dictionary<string, string> objArguments)
        {
            base.SumbitChanges(objArguments);
            // When the key is absent nothing is assigned or saved, so the stored title stays as it
            // was. Save receives the current user from the storage control.
            if (objArguments.ContainsKey("kb_field_text"))
            {
                Article.Title = objArguments["kb_field_text"];
                Article.Save(this.StorageControl.GetCurrentUser());
            }

        }

    }
}
