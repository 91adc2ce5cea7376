/*
 * Shows a list of search results built from templates set in page markup. When storage is
 * available, CreateChildControls clears the children and adds the search header and current-search
 * header items. Next comes a table holding the list header item and one ArticleItem per article
 * found for the request's query value, then the list footer item. DataBind runs last so that every
 * template's binding expressions resolve against their containers.
 */
using System;
using System.ComponentModel;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.Config;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web.UI;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    /// <summary>
    /// Search and result View
    /// </summary>
    [Serializable]
    [ToolboxData("<{0}:SearchView runat=server></{0}:SearchView>")]
    public class SearchView : StorageControl, INamingContainer
    {
        #region Member Variables

        /// <summary>
        /// Each template stays null unless set in markup, and a null template leaves its part of
        /// the output out.
        /// </summary>
        private ITemplate mobjCurrentSearchHeaderTemplate = null;
        private ITemplate mobjSearchHeaderTemplate = null;
        private ITemplate mobjSearchListHeaderTemplate = null;
        private ITemplate mobjSearchListFooterTemplate = null;
        private ITemplate mobjSearchListItemTemplate = null;
        /// <summary>
        /// Extra CSS class appended after VWGFilterable on the result table.
        /// </summary>
        private string mstrArticleListTableClass = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchView"/> class.
        /// </summary>
        public SearchView()
        {
        }

        #endregion

        #region Protected/Private Methods

        public override StorageViewType ControlViewType
        {
            // Only the search view type is reported, unlike ArticleView, which combines two view
            // types.
            get { return StorageViewType.SearchView; }
        }

        protected override void CreateChildControls()
        {
            // ASP.NET calls this when the child controls are first needed; clearing first keeps
            // the tree to what is built here.
            this.Controls.Clear();
            Data.ArticleStorage objCurrentStorage = Storage;

            // Without storage nothing is built, but DataBind still runs below.
            if (objCurrentStorage != null)
            {
                TableView objTable = new TableView();
                if (!string.IsNullOrEmpty(mstrArticleListTableClass))
                {
                    // The table always carries VWGFilterable, and a set class is appended after
                    // it, so grid gives the class VWGFilterable grid.
                    objTable.CssClass = string.Format("VWGFilterable {0}", this.mstrArticleListTableClass);
                }
                else
                {
                    objTable.CssClass = "VWGFilterable";
                }

                SearchItem objSearchItem;

                // The search header and current-search header sit before the table as direct
                // children of this view.
                if (this.mobjSearchHeaderTemplate != null)
                {
                    objSearchItem = new SearchItem();
                    this.mobjSearchHeaderTemplate.InstantiateIn(objSearchItem);
                    this.Controls.Add(objSearchItem);
                }
                if (this.mobjCurrentSearchHeaderTemplate != null)
                {
                    objSearchItem = new SearchItem();
                    this.mobjCurrentSearchHeaderTemplate.InstantiateIn(objSearchItem);
                    this.Controls.Add(objSearchItem);
                }
                if (this.mobjSearchListHeaderTemplate != null)
                {
                    objSearchItem = new SearchItem();
                    this.mobjSearchListHeaderTemplate.InstantiateIn(objSearchItem);
                    objTable.Controls.Add(objSearchItem);
                }
                // SearchArticles is called only when an item template is set; otherwise the table
                // holds at most the list header.
                if (this.mobjSearchListItemTemplate != null)
                {
                    // Request["query"] looks the name up in the query string, form, cookies and
                    // server variables in turn and is null when the name is absent. Each result
                    // becomes one ArticleItem row inside the table.
                    foreach (Article objArticle in objCurrentStorage.SearchArticles(this.Page.Request["query"]))
                    {
                        ArticleItem objListItem = new ArticleItem(objArticle);
                        this.mobjSearchListItemTemplate.InstantiateIn(objListItem);
                        objTable.Controls.Add(objListItem);
                    }
                }
                this.Controls.Add(objTable);
                // The list footer is added after the table, outside it.
                if (this.mobjSearchListFooterTemplate != null)
                {
                    objSearchItem = new SearchItem();
                    this.mobjSearchListFooterTemplate.InstantiateIn(objSearchItem);
                    this.Controls.Add(objSearchItem);
                }
            }

            this.DataBind();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The header, list header and list footer templates bind to a SearchItem container, while
        /// the item template binds to ArticleItem so each row can reach its article.
        /// </summary>
        [TemplateContainer(typeof(SearchItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate CurrentSearchHeaderTemplate
        {
            get { return this.mobjCurrentSearchHeaderTemplate; }
            set { this.mobjCurrentSearchHeaderTemplate = value; }
        }

        [TemplateContainer(typeof(SearchItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate SearchHeaderTemplate
        {
            get { return this.mobjSearchHeaderTemplate; }
            set { this.mobjSearchHeaderTemplate = value; }
        }
        [TemplateContainer(typeof(SearchItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]        
        public virtual ITemplate SearchListHeaderTemplate
        {
            get { return this.mobjSearchListHeaderTemplate; }
            set { this.mobjSearchListHeaderTemplate = value; }
        }

        [TemplateContainer(typeof(SearchItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate SearchListFooterTemplate
        {
            get { return this.mobjSearchListFooterTemplate; }
            set { this.mobjSearchListFooterTemplate = value; }
        }

        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate SearchListItemTemplate
        {
            get { return this.mobjSearchListItemTemplate; }
            set { this.mobjSearchListItemTemplate = value; }
        }
        /// <summary>
        /// Defaults to null, which gives the result table the class VWGFilterable alone.
        /// </summary>
        [DefaultValue(null)]
        public string ArticleListTableClass
        {
            get
            {
                return this.mstrArticleListTableClass;
            }
            set
            {
                this.mstrArticleListTableClass = value;
            }
        }
        #endregion
    }
}
