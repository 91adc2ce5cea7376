/*
 * Renders the storage's tag groups as a two-row HTML table: the first row has one header per group
 * label, the second one column per group listing a checkbox for every tag, pre-checked when the
 * tag is in SelectedTags. Nothing is written when Storage returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    [Serializable()]
    [ToolboxData("<{0}:TagsControl runat=server></{0}:TagsControl>")]
    public class TagsControl : StorageControl
    {
        /// <summary>
        /// Callers fill this before rendering; Render only reads it to decide which boxes start
        /// checked. It is created here and never replaced.
        /// </summary>
        List<ArticleTag> mobjSelectedTags = new List<ArticleTag>();
        int mintCellSpacing = 0;

        /// <summary>
        /// Overrides StorageControl.Render entirely, so the base RenderContents output is not
        /// produced.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            ArticleStorage objStorage = Storage;
            if (objStorage != null)
            {
                //write the table

                writer.WriteBeginTag("table");
                writer.WriteAttribute("ID", "TagsContainer");
                writer.WriteAttribute("class", "smalltext");
                writer.WriteAttribute("cellpadding", "0");
                // Comes from the Spacing property, 0 by default.
                writer.WriteAttribute("cellspacing", mintCellSpacing.ToString());
                writer.WriteAttribute("border", "0");
                // The base style is an empty string, which writes style=""; subclasses override
                // GetTagsTableStyle to supply one.
                writer.WriteAttribute("style", GetTagsTableStyle());
                writer.Write(">");
                writer.WriteFullBeginTag("tr");

                //write all the headers
                
                foreach (ArticleTagGroup objGroup in objStorage.TagGroups)
                {
                    writer.WriteBeginTag("th");
                    writer.WriteAttribute("align", "center");
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(objGroup.Label));
                    writer.WriteEndTag("th");
                }
                
                writer.WriteEndTag("tr");
                writer.WriteFullBeginTag("tr");

                //write all the groups
                
                foreach (ArticleTagGroup objGroup in objStorage.TagGroups)
                {
                    // The same TagGroups are enumerated as in the header row, so each column lines
                    // up under its own header.
                    writer.WriteBeginTag("td");
                    writer.WriteAttribute("valign", "top");
                    writer.WriteAttribute("align", "left");
                    writer.Write(">");

                  
                    //write a vertical scrolled div so we can have a lot of tags
                    writer.WriteFullBeginTag("div class='limit smalltext'");
                        //write all the tags
                        foreach (ArticleTag objTag in objGroup.Tags)
                        {
                            writer.WriteFullBeginTag("nobr");
                            writer.WriteBeginTag("input");
                            writer.WriteAttribute("type", "checkbox");
                            // The tag's FullCode is the posted value; every checkbox shares the
                            // name ClientID, so the checked codes all post under that one key.
                            writer.WriteAttribute("value", objTag.FullCode);
                            writer.WriteAttribute("name", this.ClientID);
                            writer.WriteAttribute("id", this.ClientID);
                            if (SelectedTags.Contains(objTag))
                            {
                                writer.WriteAttribute("checked", "true");
                            }
                            writer.Write("/>");
                            // Labels are HTML-encoded here, as the group headers are above.
                            writer.Write(HttpUtility.HtmlEncode(objTag.Label));
                            writer.WriteEndTag("nobr");
                            writer.WriteBeginTag("br");
                            writer.Write("/>");
                        }
                    writer.WriteEndTag("div");
                    writer.WriteEndTag("td");
                }
                writer.WriteEndTag("tr");
                writer.WriteEndTag("table");
            }
        }

        protected virtual string GetTagsTableStyle()
        {
            return "";
        }

        public int Spacing
        {
            get
            {
                return mintCellSpacing;
            }
            set
            {
                mintCellSpacing = value;
            }
        }

        public List<ArticleTag> SelectedTags
        {
            get
            {
                return mobjSelectedTags;
            }
        }
    }
}
