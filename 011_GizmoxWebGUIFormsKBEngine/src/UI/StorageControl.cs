/*
 * Base class for the knowledge-base web controls: it locates a StorageManagerControl by ID or by
 * walking up the control tree, caches it and the storage it exposes, and maps request values to a
 * view type and to the current category, article or author read from that storage. Derived
 * controls call these helpers while building or rendering. They can also register scripts and
 * style sheets embedded under the assembly's Scripts resource prefix.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.Data;


namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    public class StorageControl : WebControl
    {
        string mstrStorageManagerID;
        StorageManagerControl mobjStorageManager = null;
        ArticleStorage mobjStorage = null;
        bool mblnIsEditable;
        /// <summary>
        /// IsReadOnly starts true while IsEditable starts false; the two flags are separate fields.
        /// </summary>
        bool mblnIsReadOnly = true;
        public StorageControl()
        {
        }

        protected void RegisterScript(string strScriptName)
        {
            RegisterScript(Page, strScriptName);
        }


        /// <summary>
        /// The short name is prefixed into a full resource name, e.g. "kb.js" becomes
        /// "Gizmox.WebGUI.Forms.KB.Engine.Scripts.kb.js"; typeof(StorageControl) makes the lookup
        /// use this base class's assembly whichever control calls it.
        /// </summary>
        public static void RegisterScript(Page objPage, string strScriptName)
        {
            ClientScriptManager objManager = objPage.ClientScript;
            if(objManager != null)
            {
                objManager.RegisterClientScriptResource(typeof(StorageControl), string.Format("Gizmox.WebGUI.Forms.KB.Engine.Scripts.{0}", strScriptName));
            }
        }

        protected void RegisterCss(string strCssName)
        {
            //add the include script to the current page
            
            const string includeScriptMarkup = "<link rel='stylesheet' text='text/css' href='{0}' />";
            // Unlike RegisterScript this passes GetType(), so the resource is looked up in the
            // derived control's assembly; Page.Header must exist, i.e. the page needs a
            // server-side head, and each call appends another link.
            string script = Page.ClientScript.GetWebResourceUrl(GetType(), string.Format("Gizmox.WebGUI.Forms.KB.Engine.Scripts.{0}", strCssName));
            var javaScriptRegistration = new LiteralControl(string.Format(includeScriptMarkup, script));
            Page.Header.Controls.Add(javaScriptRegistration);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Calling RenderContents instead of base.Render skips the outer tag WebControl would
            // otherwise write, so only the child output reaches the page.
            base.RenderContents(writer);
        }

        internal StorageManagerControl StorageManager
        {
            get
            {
                // Lookup order: the cached manager, then a page-level FindControl by
                // StorageManagerID, then a walk up the parent chain.
                if (mobjStorageManager == null)
                {
                    if (!string.IsNullOrEmpty(mstrStorageManagerID))
                    {
                        Page objPage = Page;
                        if(objPage != null)
                        {
                            mobjStorageManager = objPage.FindControl(mstrStorageManagerID) as StorageManagerControl;
                        }
                    }
                }
                // A failed search is not cached, so each access repeats the search until a manager
                // is found.
                if (mobjStorageManager == null)
                {
                    mobjStorageManager = GetStorageManagerFromParent(Parent);
                }
                return mobjStorageManager;
            }
        }

        /// <summary>
        /// Climbs from the given control toward the root; at each naming container it tries
        /// StorageManagerID, and it returns null once it passes the top.
        /// </summary>
        StorageManagerControl GetStorageManagerFromParent(Control objControl)
        {
            if (objControl != null)
            {
                if (objControl is INamingContainer)
                {
                    if(!string.IsNullOrEmpty(StorageManagerID))
                    {
                        StorageManagerControl objManager = objControl.FindControl(StorageManagerID) as StorageManagerControl;
                        if(objManager != null)
                        {
                            return objManager;
                        }
                    }
                }
                // An ancestor StorageControl resolves its own manager, so the search hands off to
                // it, and that call may climb further, instead of continuing from here.
                if(objControl is StorageControl)
                {
                    return ((StorageControl)objControl).StorageManager;
                }
                return GetStorageManagerFromParent(objControl.Parent);
            }
            return null;
        }

        public ArticleStorage Storage
        {
            get
            {
                if(mobjStorage == null)
                {
                    if(StorageManager != null)
                    {
                        // The assignment caches whatever the manager exposes; if that is null,
                        // null is returned and the next access asks again.
                        return mobjStorage = StorageManager.Storage;
                    }
                }
                else
                {
                    return mobjStorage;
                }
                // Reached only when no manager was found at all.
                throw new ArticleException("Could not find storage control.");
            }
        }

        internal ArticleAuthor GetCurrentUser()
        {
            // Requires a manager to be found; unlike Storage, there is no null check or
            // ArticleException here.
            return StorageManager.Author;
        }

        public virtual StorageViewType ControlViewType
        {
            get{
                // Base default; AuthorView overrides it with its own type.
                return StorageViewType.InvalidView;
            }
        }

        /// <summary>
        /// Precedence is "view", then "query", "article", "category", "author", then MainView; e.g.
        /// view=ArticleEdit with article=x gives ArticleEdit, and article=a with category=c gives
        /// ArticleView.
        /// </summary>
        protected virtual StorageViewType GetCurrentViewType()
        {
            //search for the view in the request
            
            string strView = this.Context.Request["view"];
            if(!string.IsNullOrEmpty(strView))
            {
                // Lower-casing makes the match case-insensitive; a value outside the four cases
                // falls through to the checks below.
                strView = strView.ToLowerInvariant();
                switch (strView)
                {
                    case "categoryedit":
                        return StorageViewType.CategoryEdit;

                    case "articleedit":
                        return StorageViewType.ArticleEdit;

                    case "authoredit":
                        return StorageViewType.AuthorEdit;

                    case "articlesubmit":
                        return StorageViewType.ArticleSubmit;
                }
            }

            //now search other known request types
            string strSearchQuery = this.Context.Request["query"];
            if (!string.IsNullOrEmpty(strSearchQuery))
            {
                return StorageViewType.SearchView;
            }

            string strArticle = this.Context.Request["article"];
            if(!string.IsNullOrEmpty(strArticle))
            {
                return StorageViewType.ArticleView;
            }

            string strCategory = this.Context.Request["category"];
            if (!string.IsNullOrEmpty(strCategory))
            {
                return StorageViewType.CategoryView;
            }

            string strAuthor = this.Context.Request["author"];
            if (!string.IsNullOrEmpty(strAuthor))
            {
                return StorageViewType.AuthorView;
            }
                        
            return StorageViewType.MainView;
        }

        public string StorageManagerID
        {
            get
            {
                return mstrStorageManagerID;
            }
            set
            {
                mstrStorageManagerID = value;
            }
        }


        
        public ArticleCategory GetCurrentCategory()
        {
            ArticleCategory objCategory = null;
            string strCategoryCode = this.Context.Request["category"];
            if(!string.IsNullOrEmpty(strCategoryCode))
            {
                // Goes through Storage, so a missing manager raises ArticleException instead of
                // returning null.
                objCategory = Storage.GetCategory(strCategoryCode);
            }            
            return objCategory;
        }

        internal virtual string GetCurrentPageTitle()
        {
            return GetType().ToString();
        }

        public Article GetCurrentArticle()
        {
            Article objArticle = null;
            string strArticleCode = this.Context.Request["article"];
            if (!string.IsNullOrEmpty(strArticleCode))
            {
                objArticle = Storage.GetArticle(strArticleCode);
            }      
            // In edit mode the stored article is replaced by its ArticleDraft; a missing article
            // stays null.
            if(IsEditable)
            {
                if(objArticle != null)
                {

                    objArticle = objArticle.ArticleDraft;
                }
            }
            return objArticle;
        }

        public ArticleAuthor GetCurrentAuthor()
        {
            ArticleAuthor objAuthor = null;
            string strAuthorCode = this.Context.Request["author"];
            if (!string.IsNullOrEmpty(strAuthorCode))
            {
                objAuthor = Storage.GetAuthor(strAuthorCode);
            }      
            return objAuthor;
        }

        protected internal bool IsEditable
        {
            get
            {
                return mblnIsEditable;
            }
            set
            {
                mblnIsEditable = value;
            }
        }

        internal bool IsReadOnly
        {
            get
            {
                return mblnIsReadOnly;
            }
            set
            {
                mblnIsReadOnly = value;
            }
        }
    }
}
