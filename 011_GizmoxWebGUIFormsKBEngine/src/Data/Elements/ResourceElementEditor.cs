/*
 * Edits a ResourceElement in the browser: RenderEditorContent emits a Resource/Url radio pair, a
 * URL text box, a list of the owner's resources and an upload frame, and SumbitChanges reads the
 * posted values back. The field names written here, kb_field_type, kb_field_url and
 * kb_field_resource, are the keys SumbitChanges looks for, so renaming one side breaks the other.
 * The element is saved only when a recognised type arrives together with its matching field.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using Gizmox.WebGUI.Forms.KB.Engine.Data.Elements;
using Gizmox.WebGUI.Forms.KB.Engine.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    public class ResourceElementEditor: ArticleElementEditor
    {
        public ResourceElementEditor(ResourceElement objResourceElement)
            : base(objResourceElement)
        {

        }


        protected override void SumbitChanges(Dictionary<string, string> objArguments)
        {
            // The base handling runs before the resource fields are read.
            base.SumbitChanges(objArguments);

            bool blnModified = false;

            if (objArguments.ContainsKey("kb_field_type"))
            {
                // Enum.Parse is called without ignoring case, so the posted value must match a
                // member name exactly, as the radio values written with ToString do; an unknown
                // name throws.
                ResourceType enmType = (ResourceType)Enum.Parse(typeof(ResourceType), objArguments["kb_field_type"]);
                string strClientDataField = null;

                // Each type reads its own field: Link takes the text box, Resource takes the list
                // selection. Any other member leaves strClientDataField null and changes nothing.
                switch (enmType)
                {
                    case ResourceType.Link:
                        strClientDataField = "kb_field_url";
                        break;
                    case ResourceType.Resource:
                        strClientDataField = "kb_field_resource";
                        break;
                }

                if (!string.IsNullOrEmpty(strClientDataField))
                {
                    // Type and Resource change together only when the matching field was posted;
                    // e.g. kb_field_type=Link with kb_field_url="a.htm" sets Type to Link and
                    // Resource to "a.htm".
                    if (objArguments.ContainsKey(strClientDataField))
                    {
                        this.ResourceElement.Type = enmType;
                        this.ResourceElement.Resource = objArguments[strClientDataField];
                        blnModified = true;
                    }
                }
            }

            // Saving happens once, with the current user as author, and only when something was
            // assigned.
            if (blnModified)
            {
                this.ResourceElement.Save(this.GetCurrentUser());
            }
        }


        protected override void RenderEditorContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("div");
            objWriter.Write(">");
            objWriter.WriteBeginTag("input");
            objWriter.WriteAttribute("id", "kb_field_type");
            objWriter.WriteAttribute("name", "kb_field_type");
            objWriter.WriteAttribute("type", "radio");
            objWriter.WriteAttribute("value", ResourceType.Resource.ToString());
            // The script relies on the order of the three divs: from this radio's div, next() is
            // the URL container and the one after it the resource container. This radio hides the
            // URL box and shows the resource list; the Url radio does the reverse.
            objWriter.WriteAttribute("onclick", "$(this).parent().next().hide().next().show()");

            // The initially checked radio and the visible container both follow the element's
            // current Type.
            if (this.ResourceElement.Type == ResourceType.Resource)
            {
                objWriter.WriteAttribute("checked", "true");
            }

            objWriter.Write("/>Resource");
            objWriter.Write("&nbsp;&nbsp;&nbsp;");

            objWriter.WriteBeginTag("input");
            objWriter.WriteAttribute("id", "kb_field_type");
            objWriter.WriteAttribute("name", "kb_field_type");
            objWriter.WriteAttribute("type", "radio");
            objWriter.WriteAttribute("value", ResourceType.Link.ToString());
            objWriter.WriteAttribute("onclick", "$(this).parent().next().show().next().hide()");
            
            if (this.ResourceElement.Type == ResourceType.Link)
            {
                objWriter.WriteAttribute("checked", "true");
            }

            objWriter.Write("/>Url");
            objWriter.WriteEndTag("div");

            // url editor
            objWriter.WriteBeginTag("div");
            objWriter.WriteAttribute("id", "kb_field_url_container");

            // Hidden in Resource mode, matching the radio that starts checked.
            if (this.ResourceElement.Type == ResourceType.Resource)
            {
                objWriter.WriteAttribute("style", "display:none;");
            }

            objWriter.Write(">");

            objWriter.WriteBeginTag("table");
            objWriter.WriteAttribute("style", "width:100%;padding:10px");
            objWriter.Write(">");

            objWriter.WriteBeginTag("tr");
            objWriter.Write(">");
            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("style", "width:50px;");
            objWriter.WriteAttribute("valign", "center");
            objWriter.Write(">Url: ");
            objWriter.WriteEndTag("td");

            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("valign", "center");
            objWriter.Write(">");
            objWriter.WriteBeginTag("input");
            objWriter.WriteAttribute("id", "kb_field_url");
            objWriter.WriteAttribute("name", "kb_field_url");
            objWriter.WriteAttribute("type", "text");
            objWriter.WriteAttribute("style", "width:100%;");
            
            // The text box is pre-filled only for links, so a resource code never shows up as a
            // URL; the true argument HTML-encodes the value.
            if (this.ResourceElement.Type == ResourceType.Link)
            {
                objWriter.WriteAttribute("value", this.ResourceElement.Resource, true);
            }
            
            objWriter.Write("/>");
            objWriter.WriteEndTag("td");
            objWriter.WriteEndTag("tr");
            objWriter.WriteEndTag("table");
            objWriter.WriteEndTag("div");

            // resource editor
            objWriter.WriteBeginTag("div");
            objWriter.WriteAttribute("id", "kb_field_resource_container");
            
            if (this.ResourceElement.Type == ResourceType.Link)
            {
                objWriter.WriteAttribute("style", "display:none;");
            }

            objWriter.Write(">");
            objWriter.WriteBeginTag("table");
            objWriter.WriteAttribute("style", "width:100%;padding:10px");
            objWriter.Write(">");

            objWriter.WriteBeginTag("tr");
            objWriter.Write(">");
            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("style", "width:100px;");
            objWriter.WriteAttribute("valign", "center");
            objWriter.Write(">Resources: ");
            objWriter.WriteEndTag("td");

            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("valign", "top");
            objWriter.Write(">");
            objWriter.WriteBeginTag("select");
            objWriter.WriteAttribute("id", "kb_field_resource");
            objWriter.WriteAttribute("name", "kb_field_resource");
            // A size of 10 makes the select a list box showing ten rows.
            objWriter.WriteAttribute("size", "10");
            objWriter.WriteAttribute("style", "width:100%;border:none;");
            objWriter.Write(">");

            // Lists the resources of the owning article; the one matching the current Resource
            // case-insensitively is preselected, but only in Resource mode, since a link string is
            // not a resource code.
            foreach (ArticleResource objArticleResource in this.ArticleElement.OwnerResources)
            {
                objWriter.WriteBeginTag("option");
                objWriter.WriteAttribute("value", objArticleResource.Code);

                if (this.ResourceElement.Type == ResourceType.Resource)
                {
                    if (this.ResourceElement.Resource.Equals(objArticleResource.Code, StringComparison.InvariantCultureIgnoreCase))
                    {
                        objWriter.WriteAttribute("selected", "true");
                    }
                }

                objWriter.Write(">");
                objWriter.Write(objArticleResource.Code);
                objWriter.WriteEndTag("option");
            }

            objWriter.WriteEndTag("select");

            // resource file upload
            objWriter.WriteEndTag("td");
            objWriter.WriteEndTag("tr");

            objWriter.WriteBeginTag("tr");
            objWriter.Write(">");
            
            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("style", "width:100px;");
            objWriter.WriteAttribute("valign", "center");
            objWriter.Write(">Upload: ");
            objWriter.WriteEndTag("td");

            objWriter.WriteBeginTag("td");
            objWriter.WriteAttribute("valign", "top");
            objWriter.Write(">");
            objWriter.WriteBeginTag("iframe");
            objWriter.WriteAttribute("id", "kb_field_upload");
            objWriter.WriteAttribute("name", "kb_field_upload");
            objWriter.WriteAttribute("frameborder", "0");
            // The upload page is loaded in a frame from the KB.ashx handler, addressed by owner
            // directory, owner code, storage code and the current user's code, all URL-encoded,
            // and resolved against the page.
            objWriter.WriteAttribute("src", this.Page.ResolveUrl(string.Format("{0}/KB.ashx?action=upload&type={1}&code={2}&storage={3}&author={4}",
                                                                                        KBHandler.GetApplicationPath(),
                                                                                        HttpUtility.UrlEncode(this.ResourceElement.OwnerDirectory),
                                                                                        HttpUtility.UrlEncode(this.ResourceElement.OwnerCode), 
                                                                                        HttpUtility.UrlEncode(this.ResourceElement.Storage.Code), 
                                                                                        HttpUtility.UrlEncode(this.GetCurrentUser().Code))));
            objWriter.WriteAttribute("allowTransparency", "true");
            objWriter.WriteAttribute("style", "width:100%;height:30px;border:none;");
            objWriter.Write(">");
            objWriter.WriteEndTag("iframe");
            objWriter.WriteEndTag("td");
            objWriter.WriteEndTag("tr");

            objWriter.WriteEndTag("table");
            objWriter.WriteEndTag("div");
        }


        protected ResourceElement ResourceElement
        {
            get
            {
                // The constructor only accepts a ResourceElement, so the element can be cast back
                // to that type.
                return (ResourceElement)this.ArticleElement;
            }
        }
    }
}
