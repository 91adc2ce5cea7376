/*
 * Renders the category navigation sidebar: a header linking to the main article view with expand
 * and collapse buttons, then one block per top-level category listing its subcategories as links.
 * Render finds the current category and its parent. IsCurrentCategory walks up the parent chain to
 * decide which header to highlight, which subcategory panel to show and which link to mark.
 * Showing and hiding happen in the browser through inline jQuery handlers, which is why
 * OnPreRender registers jquery.js.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    /// <summary>
    /// Provides an html depiction of a sidebar version.
    /// </summary>
    [Serializable, ToolboxData("<{0}:SidebarView runat=server></{0}:SidebarView>")]
    public class SidebarView : StorageControl 
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SidebarView"/> class.
        /// </summary>
        public SidebarView()
        {
        }

        #endregion

        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="objWriter">The <see cref="T:System.Web.UI.HtmlTextWriter"/> object that receives the control content.</param>
        protected override void Render(HtmlTextWriter objWriter)
        {
            ArticleCategory objCurrentCategory = GetCurrentCategory();
            // The parent of the current category; Parent is cast with "as", so this stays null
            // when there is no current category or when the parent is not an ArticleCategory.
            ArticleCategory objCurrenMainCategory = objCurrentCategory != null? objCurrentCategory.Parent as ArticleCategory: null;


            // With no categories nothing at all is written, not even the outer div.
            if (Storage.CategoriesCount > 0)
            {
            	objWriter.Write("<div class='{0}'>", "SidebarView");
                objWriter.Write("<div class='{0}' style='{1}'>{2}",
                                "SidebarHeader", "position:relative;",
                                string.Format("<a href='{0}'>Articles</a>",StorageView.GetMainViewUrl()));

            	objWriter.Write("<div style='position:absolute; right:2px; top:2px;'>");

                // From the image, three parent() steps reach the SidebarView div, so these buttons
                // show or hide every subcategory panel in this sidebar.
                objWriter.Write("<img src='{1}' height='9' width='9' onclick=\"{0}\" />",
                            "$(this).parent().parent().parent().find('div.collapsable').show();", StorageView.GetImageResourceUrl(this, "expand.gif"));

                objWriter.Write("<img src='{1}' height='9' width='9' onclick=\"{0}\" />",
                            "$(this).parent().parent().parent().find('div.collapsable').hide();", StorageView.GetImageResourceUrl(this, "collapse.gif"));
                
                objWriter.Write("</div>");
                objWriter.Write("</div>");

                bool blnIsCurrentCategory = false;

                foreach (ArticleCategory objCategory in Storage.Categories)
                {
                    objWriter.Write("<div>");

                    

                    // A category without subcategories still gets an empty wrapper div but no
                    // header or panel.
                    if (objCategory.CategoriesCount > 0)
                    {
                        // The header is highlighted when the current category's parent is this
                        // category or lies below it. E.g. with S current under top-level T, the
                        // main category is T, so T is highlighted; when T itself is current, its
                        // parent is tested instead and T is not highlighted.
                        blnIsCurrentCategory = IsCurrentCategory(objCurrenMainCategory, objCategory);
                        //Header
                        objWriter.WriteBeginTag("div");
                        objWriter.WriteAttribute("class", blnIsCurrentCategory ? "SidebarMainCategorySelected" : "SidebarMainCategory");
                        // Clicking a header goes up two levels to the SidebarView div, hides every
                        // panel there, then shows only this category's panel.
                        objWriter.WriteAttribute("onclick", "$(this).parent().parent().find('div.collapsable').hide();$(this).parent().find('div.collapsable').show();");
                        objWriter.WriteAttribute("onmouseover", !blnIsCurrentCategory ? "$(this).addClass('SidebarMainCategory_Hover')" : "");                       
                        objWriter.WriteAttribute("onmouseout", !blnIsCurrentCategory ? "$(this).removeClass('SidebarMainCategory_Hover')" : "");
                        objWriter.Write(">");
                        objWriter.Write(objCategory.Label);
                        objWriter.WriteEndTag("div");

                        // Unlike the header, this test uses the current category itself, so T's
                        // panel is open when T or any category below it is current.
                        objWriter.Write("<div class='collapsable {0}' style='{1}' >", "SidebarSubCategory", IsCurrentCategory(objCurrentCategory, objCategory) ? "" : "display:none");

                        foreach (ArticleCategory objSubCategory in objCategory.Categories)
                        {
                            objWriter.Write("<div class='{0}' >", "SidebarSubCategory");
                            
                            //Handle the selected category
                            if (IsCurrentCategory(objCurrentCategory, objSubCategory))
                            {
                                //Selected
                                objWriter.WriteBeginTag("a");
                                // A subcategory is marked when it is the current category or an
                                // ancestor of it, and each marked link gets the id "selected" and
                                // the SidebarSelectedSubCategory class. Both branches link through
                                // GetNavigationUrl with the subcategory's FullCode.
                                objWriter.WriteAttribute("id", "selected");
                                objWriter.WriteAttribute("href", StorageView.GetNavigationUrl(this, null, objSubCategory.FullCode, null,null,null));
                                objWriter.WriteAttribute("class", "SidebarSelectedSubCategory");
                                objWriter.Write('>');
                                objWriter.Write(objSubCategory.Label);
                                objWriter.WriteEndTag("a");
                            }
                            else
                            {
                                //Not selected
                                objWriter.WriteBeginTag("a");
                                objWriter.WriteAttribute("href", StorageView.GetNavigationUrl(this, null, objSubCategory.FullCode, null, null, null));
                                objWriter.Write('>');
                                objWriter.Write(objSubCategory.Label);
                                objWriter.WriteEndTag("a");
                            }
                            
                            objWriter.Write("</div>");
                        }
                        
                        objWriter.Write("</div>");
                    }

                    objWriter.Write("</div>");
                }

                objWriter.Write("</div>");
            }

        }

        /// <summary>
        /// Determines whether category is the current category or is a part of it.
        /// </summary>
        /// <param name="objCurrentCategory">The current category.</param>
        /// <param name="objCategory">The category.</param>
        /// <returns>
        /// 	<c>true</c> if the specified category is the current category; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsCurrentCategory(ArticleCategory objCurrentCategory, ArticleCategory objCategory)
        {
            // Starts at objCurrentCategory and climbs Parent until it meets objCategory or runs
            // out; true means objCategory is the current category or one of its ancestors. The
            // "as" cast ends the climb at any parent that is not an ArticleCategory.
            if (objCurrentCategory != null)
            {
                if (objCurrentCategory == objCategory)
                {
                    return true;
                }
                else
                {
                    return IsCurrentCategory(objCurrentCategory.Parent as ArticleCategory, objCategory);
                }
            }
            else
                return false;
        }


        /// <summary>
        /// Raises the <see cref="E:PreRender"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // The inline handlers written in Render call $, so jQuery must be on the page.
            RegisterScript("jquery.js");
        }

    }
}
