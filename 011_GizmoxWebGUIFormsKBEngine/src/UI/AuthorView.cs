/*
 * Builds an author page from templates: it reads the author named by the request's "author" value
 * through the storage, then stacks a header, a contents view, a written-articles table and a
 * bookmarks table, each framed by optional title, header and footer templates. Page markup sets
 * every template through the properties below, and a template left null drops its piece. Item
 * templates are instantiated once per article or per bookmark of that author, in collection order.
 * A final DataBind then evaluates the binding expressions inside every container built here.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    [Serializable()]
    [ToolboxData("<{0}:AuthorView runat=server></{0}:AuthorView>")]
    public class AuthorView : StorageControl
    {
        protected override void CreateChildControls()
        {
            // Clearing first means a repeated call rebuilds the tree instead of appending a second
            // copy of every section.
            this.Controls.Clear();
            // This is null when the request has no "author" value or the storage returns no author
            // for it; then no section is added, though DataBind below still runs. The Storage
            // property behind this call throws ArticleException when no storage manager can be
            // found.
            ArticleAuthor objAuthor = GetCurrentAuthor();
            if (objAuthor != null)
            {
                AuthorItem objAuthorItem;
                                
                //add the header template
                if (mobjAuthorHeaderTemplate != null)
                {
                    // Each section gets its own new AuthorItem because each container is added to
                    // the control tree on its own; one shared instance would end up in only one
                    // place.
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorHeaderTemplate.InstantiateIn(objAuthorItem);
                    this.Controls.Add(objAuthorItem);
                }

                //add the contents view for this author
                this.Controls.Add(new ContentsView());

                
                //add the article list title template
                if (mobjAuthorArticleListTitleTemplate != null)
                {
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorArticleListTitleTemplate.InstantiateIn(objAuthorItem);
                    // Only the two title containers get SetContentItem, with the key "articles"
                    // here and "bookmarks" for the bookmarks title; header and footer containers
                    // get no such call.
                    objAuthorItem.SetContentItem(true, "articles", "Written articles.");
                    this.Controls.Add(objAuthorItem); 
                }

                //add a table for the articles view
                TableView objTable = new TableView();
                // The class is assigned only for a non-empty value; otherwise the table keeps
                // whatever CssClass it starts with.
                if(!string.IsNullOrEmpty(mstrArticleListTableClass))
                {
                    objTable.CssClass = mstrArticleListTableClass;
                }

                //add the article list header template
                if (mobjAuthorArticleListHeaderTemplate != null)
                {
                    // The list header goes inside the table ahead of the article rows, while the
                    // title and footer are siblings of the table in this control's own collection.
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorArticleListHeaderTemplate.InstantiateIn(objAuthorItem);
                    objTable.Controls.Add(objAuthorItem); 
                }

                //add the article list items
                foreach (Article objArticle in objAuthor.Articles) 
                {
                    // The template check sits inside the loop, so with no item template the loop
                    // still visits every article but adds nothing, leaving the table with at most
                    // its header.
                    if (mobjAuthorArticleListItemTemplate != null)
                    {
                        ArticleItem objArticleItem = new ArticleItem(objArticle);
                        mobjAuthorArticleListItemTemplate.InstantiateIn(objArticleItem);
                        objTable.Controls.Add(objArticleItem); 
                    }
                }

                // The table is added even when the author has no articles, so the header template
                // still appears above an empty list.
                this.Controls.Add(objTable);
                
                //add the article list footer template
                if (mobjAuthorArticleListFooterTemplate != null)
                {
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorArticleListFooterTemplate.InstantiateIn(objAuthorItem);
                    this.Controls.Add(objAuthorItem); 
                }


                //add the articles bookmarks title template
                if (mobjAuthorArticleBookmarksTitleTemplate != null)
                {
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorArticleBookmarksTitleTemplate.InstantiateIn(objAuthorItem);
                    objAuthorItem.SetContentItem(true, "bookmarks", "Bookmarks.");
                    this.Controls.Add(objAuthorItem);
                }

                //add a table for the articles bookmarks view
                TableView objArticleBookmarkTable = new TableView();
                // Same rule as the articles table: the class is applied only when non-empty.
                if (!string.IsNullOrEmpty(mstrArticleBookmarksTableClass))
                {
                    objArticleBookmarkTable.CssClass = mstrArticleBookmarksTableClass;
                }

                //add the article Bookmark list header template
                if (mobjAuthorArticleBookmarksHeaderTemplate != null)
                {
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorArticleBookmarksHeaderTemplate.InstantiateIn(objAuthorItem);
                    objArticleBookmarkTable.Controls.Add(objAuthorItem);
                }

                //add the article Bookmark list items
                foreach (ArticleBookmark objBookmark in objAuthor.Bookmarks)
                {
                    // As with articles, one BookmarkItem container is built per bookmark, and only
                    // when an item template exists.
                    if (mobjAuthorArticleBookmarksItemTemplate != null)
                    {
                        BookmarkItem objBookmarkItem = new BookmarkItem(objBookmark);
                        mobjAuthorArticleBookmarksItemTemplate.InstantiateIn(objBookmarkItem);
                        objArticleBookmarkTable.Controls.Add(objBookmarkItem);
                    }
                }

                // Added unconditionally, like the articles table, so an author without bookmarks
                // still shows the bookmarks header.
                this.Controls.Add(objArticleBookmarkTable);                

                //add the article Bookmark list footer template
                if (mobjAuthorArticleBookmarksFooterTemplate != null)
                {
                    objAuthorItem = new AuthorItem(objAuthor);
                    mobjAuthorArticleBookmarksFooterTemplate.InstantiateIn(objAuthorItem);
                    this.Controls.Add(objAuthorItem);
                }
            }
            // Runs whether or not an author was found; binding expressions in the templates
            // resolve against their AuthorItem, ArticleItem or BookmarkItem containers.
            DataBind();
        }

        //{{ custom templates specific for this control -
        private ITemplate mobjAuthorHeaderTemplate = null;
        /// <summary>
        /// These fields back the template properties below; the page parser fills them from inner
        /// elements of the control tag, and a null value makes CreateChildControls skip that
        /// section.
        /// </summary>
        private ITemplate mobjAuthorArticleListTitleTemplate = null;
        private ITemplate mobjAuthorArticleListHeaderTemplate = null;
        private ITemplate mobjAuthorArticleListItemTemplate = null;
        private ITemplate mobjAuthorArticleListFooterTemplate = null;
        private ITemplate mobjAuthorArticleBookmarksTitleTemplate = null;
        private ITemplate mobjAuthorArticleBookmarksHeaderTemplate = null;
        private ITemplate mobjAuthorArticleBookmarksItemTemplate = null;
        private ITemplate mobjAuthorArticleBookmarksFooterTemplate = null;
        //}}

        //{{ custom CSS classes -
        private string mstrArticleListTableClass = null;
        /// <summary>
        /// Applied in CreateChildControls only when non-empty, like the articles table class.
        /// </summary>
        private string mstrArticleBookmarksTableClass = null;
        //}}

        public override StorageViewType ControlViewType
        {
            get
            {
                // Fixes this control's view type; GetCurrentViewType in StorageControl yields the
                // same value when the request carries "author" and none of the keys it checks
                // earlier.
                return StorageViewType.AuthorView;
            }
        }

        //{{ the following section will provide Intelligence in VS.NET designer
        //   when developing web pages.
        // show specifc custom templates
        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorHeaderTemplate
        {
            get { return mobjAuthorHeaderTemplate; }
            set { mobjAuthorHeaderTemplate = value; }
        }

        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorArticleListTitleTemplate
        {
            get { return mobjAuthorArticleListTitleTemplate; }
            set { mobjAuthorArticleListTitleTemplate = value; }
        }


        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorArticleListHeaderTemplate
        {
            get { return mobjAuthorArticleListHeaderTemplate; }
            set { mobjAuthorArticleListHeaderTemplate = value; }
        }
        
        /// <summary>
        /// TemplateContainer names the type that Container refers to in this template's bindings;
        /// it matches the ArticleItem built per article in CreateChildControls.
        /// </summary>
        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(ArticleItem))
        ]
        public virtual ITemplate AuthorArticleListItemTemplate
        {
            get { return mobjAuthorArticleListItemTemplate; }
            set { mobjAuthorArticleListItemTemplate = value; }
        }        

        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorArticleListFooterTemplate
        {
            get { return mobjAuthorArticleListFooterTemplate; }
            set { mobjAuthorArticleListFooterTemplate = value; }
        }

        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorArticleBookmarksTitleTemplate
        {
            get { return mobjAuthorArticleBookmarksTitleTemplate; }
            set { mobjAuthorArticleBookmarksTitleTemplate = value; }
        }


        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorArticleBookmarksHeaderTemplate
        {
            get { return mobjAuthorArticleBookmarksHeaderTemplate; }
            set { mobjAuthorArticleBookmarksHeaderTemplate = value; }
        }

        /// <summary>
        /// The container type here is BookmarkItem, matching the per-bookmark container; the other
        /// templates use AuthorItem.
        /// </summary>
        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(BookmarkItem))
        ]
        public virtual ITemplate AuthorArticleBookmarksItemTemplate
        {
            get { return mobjAuthorArticleBookmarksItemTemplate; }
            set { mobjAuthorArticleBookmarksItemTemplate = value; }
        }

        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue((string)null),
        Browsable(false),
        TemplateContainer(typeof(AuthorItem))
        ]
        public virtual ITemplate AuthorArticleBookmarksFooterTemplate
        {
            get { return mobjAuthorArticleBookmarksFooterTemplate; }
            set { mobjAuthorArticleBookmarksFooterTemplate = value; }
        }

        //}}

        //{{ show css custom properties for intelligence in VS.NET designer
        [
        DefaultValue((string)null)
        ]
        public string ArticleListTableClass
        {
            // The value is a plain field, so it must be supplied on each request, as markup does,
            // to reach CreateChildControls.
            get { return mstrArticleListTableClass; }
            set { mstrArticleListTableClass = value; }
        }

        [
        DefaultValue((string)null)
        ]
        public string ArticleBookmarksTableClass
        {
            get { return mstrArticleBookmarksTableClass; }
            set { mstrArticleBookmarksTableClass = value; }
        }
        //}}
    }
}
