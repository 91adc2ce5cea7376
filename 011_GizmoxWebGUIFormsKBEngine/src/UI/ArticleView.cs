/*
 * Builds the page section that shows or edits one article from templates set in the page markup.
 * OnInit clears the children and finds the current article and user. In edit mode it then chooses
 * full editing, read-only display for a creator who may not edit, or an error view. It adds
 * sections in a fixed order (header, actions, contents links, content, license, author, related,
 * comments unless in iframe mode, then footer) and data-binds at the end. Each section method is
 * virtual and chooses its controls from IsEditable, IsReadOnly and which templates are set.
 */
using System;
using System.ComponentModel;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.Config;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web.UI;
using System.Web;
using FredCK.FCKeditorV2;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
    /// Article View
	/// </summary>
	[Serializable]
    [ToolboxData("<{0}:ArticleView runat=server></{0}:ArticleView>")]
    public class ArticleView : StorageControl
	{
        #region Member Variables

        /// <summary>
        /// Each template field stays null unless set in markup, and a null template makes its
        /// section, or that part of a section, be skipped.
        /// </summary>
        private ITemplate mobjArticleHeaderTemplate = null;
        private ITemplate mobjArticleFooterTemplate = null;
        private ITemplate mobjLicenseTemplate = null;
        private ITemplate mobjLicenseHeaderTemplate = null;
        private ITemplate mobjArticleAuthorTemplate = null;
        private ITemplate mobjArticleCommentsHeaderTemplate = null;
        private ITemplate mobjArticleCommentsFooterTemplate = null;
        private ITemplate mobjArticleRelatedHeaderTemplate = null;
        private ITemplate mobjArticleRelatedListHeaderTemplate = null;
        private ITemplate mobjArticleRelatedListItemTemplate = null;
        private ITemplate mobjArticleRelatedListFooterTemplate = null;
        /// <summary>
        /// Optional CSS class for the related-articles table; null or empty leaves the table's
        /// class unset.
        /// </summary>
        private string mstrArticleListTableClass = null;

        #endregion

        #region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="ArticleView"/> class.
		/// </summary>
        public ArticleView()
		{			
		} 

		#endregion

		#region Protected/Private Methods

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Removes any existing children so the control tree holds only what this method builds
            // below.
            this.Controls.Clear();

            // Becomes false only when the permission error replaces the article, and then no other
            // section is built.
            bool blnContinue = true;

            Data.Article objCurrentArticle = this.GetCurrentArticle();

            // With no current article, or below with no current user, no section is added and only
            // DataBind runs.
            if (objCurrentArticle != null)
            {
                Data.ArticleAuthor objCurrentUser = this.GetCurrentUser();
                if (objCurrentUser != null)
                {
                    if (this.IsEditable)
                    {
                        // A user who may not edit still sees the article read-only if they created
                        // it; anyone else gets only the permission error view.
                        if (!objCurrentArticle.CanEdit(objCurrentUser))
                        {
                            if (objCurrentArticle.CreatedBy == objCurrentUser)
                            {
                                this.IsReadOnly = true;
                            }
                            else
                            {
                                ArticleErrorView objErrorControl = new ArticleErrorView("Permission denied when trying to edit article.");
                                this.Controls.Add(objErrorControl);
                                blnContinue = false;
                            }
                        }
                        else
                        {
                            // Set explicitly, so an editable view with a user allowed to edit
                            // always ends up not read-only.
                            this.IsReadOnly = false;
                        }
                    }
                    if (blnContinue)
                    {
                        // The order of these calls is the order in which the sections appear on
                        // the page.
                        this.CreateChildControlsArticleHeader(objCurrentArticle);
                        this.CreateChildControlsActions(objCurrentArticle, objCurrentUser, this.GetCurrentCategory());
                        this.CreateChildControlsContentsLinks(objCurrentArticle);
                        this.CreateChildControlsContent(objCurrentArticle);
                        this.CreateChildControlsLicense(objCurrentArticle);
                        this.CreateChildControlsAuthor(objCurrentArticle);
                        this.CreateChildControlsRelated(objCurrentArticle);
                        // Without a StorageManager the view counts as not in iframe mode, so
                        // comments are shown.
                        bool blnIFrameMode = false;
                        if (this.StorageManager != null)
                        {
                            blnIFrameMode = this.StorageManager.IFrameMode;
                        }
                        if (!blnIFrameMode)
                        {
                            this.CreateChildControlsComments(objCurrentArticle);	
                        }
                        if (this.mobjArticleFooterTemplate != null)
                        {
                            ArticleItem objFooterItem = new ArticleItem(objCurrentArticle);
                            // The footer item is bound to the current article, like the header
                            // item.
                            this.mobjArticleFooterTemplate.InstantiateIn(objFooterItem);
                            this.Controls.Add(objFooterItem);
                        }
                    }
                }
            }
            // Runs even when nothing was built, and resolves the binding expressions of every
            // template instantiated above against its container item.
            this.DataBind();
        }      

        protected virtual void CreateChildControlsActions(Data.Article objArticle, Data.ArticleAuthor objUser, Data.ArticleCategory objCategory)
        {
            ActionsView objActionsView = new ActionsView(this.StorageManager, objArticle, objUser, objCategory, this.IsEditable);
            // The fixed ID gives the actions control the same name on every request.
            objActionsView.ID = "KBActionsControl";
            this.Controls.Add(objActionsView);
        }

        protected virtual void CreateChildControlsContentsLinks(Data.Article objArticle)
        {
            // The contents links appear only in view mode.
            if (!this.IsEditable)
            {
                ContentsView objContentsView = new ContentsView();
                this.Controls.Add(objContentsView);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Editor scripts are registered only for a view that is editable and not read-only, so
            // the read-only creator case and plain viewing load none.
            if (this.IsEditable && !this.IsReadOnly)
            {
                RegisterScript(this.Page, "jquery.js");
                RegisterScript(this.Page, "jquery.kbeditor.js");
            }
        }
        
        protected virtual void CreateChildControlsRelated(Data.Article objArticle)
        {
            // Related articles appear only in view mode. When the article has none, nothing at all
            // is added, not even the header.
            if (!this.IsEditable)
            {
                Data.Article[] objRelatedArticles = objArticle.GetRelatedArticles();
                if (objRelatedArticles.Length > 0)
                {
                    ArticleItem objRelatedItem;
                    if (this.mobjArticleRelatedHeaderTemplate != null)
                    {
                        objRelatedItem = new ArticleItem(objArticle);
                        this.mobjArticleRelatedHeaderTemplate.InstantiateIn(objRelatedItem);
                        // The section header is registered through SetContentItem under the key
                        // related and the title Related Articles; the license, author and comments
                        // headers do the same with their own keys.
                        objRelatedItem.SetContentItem(true, "related", "Related Articles");
                        this.Controls.Add(objRelatedItem);	
                    }
                    
                    // The list header and item rows go inside the table, while the section header
                    // before it and the list footer after it are added outside.
                    TableView objTable = new TableView();
                    if (!string.IsNullOrEmpty(this.mstrArticleListTableClass))
                    {
                        objTable.CssClass = this.mstrArticleListTableClass;
                    }
                    if (this.mobjArticleRelatedListHeaderTemplate != null)
                    {                        
                        objRelatedItem = new ArticleItem(objArticle);
                        this.mobjArticleRelatedListHeaderTemplate.InstantiateIn(objRelatedItem);
                        objTable.Controls.Add(objRelatedItem);	
                    }
                    // Without an item template the table is still added, holding only the list
                    // header if one is set.
                    if (this.mobjArticleRelatedListItemTemplate != null)
                    {
                        foreach (Article objRelatedArticle in objRelatedArticles)
                        {
                            // Each row is bound to its related article, whereas the header and
                            // footer items are bound to the article being shown.
                            objRelatedItem = new ArticleItem(objRelatedArticle);
                            this.mobjArticleRelatedListItemTemplate.InstantiateIn(objRelatedItem);
                            objTable.Controls.Add(objRelatedItem);	
                        }	
                    }
                    this.Controls.Add(objTable);

                    if (this.mobjArticleRelatedListFooterTemplate != null)
                    {
                        objRelatedItem = new ArticleItem(objArticle);
                        this.mobjArticleRelatedListFooterTemplate.InstantiateIn(objRelatedItem);
                        this.Controls.Add(objRelatedItem);	
                    }
                }
            }
        }

        protected virtual void CreateChildControlsArticleHeader(Data.Article objArticle)
        {
            if (this.mobjArticleHeaderTemplate != null)
            {
                ArticleItem objHeaderItem = new ArticleItem(objArticle);
                this.mobjArticleHeaderTemplate.InstantiateIn(objHeaderItem);
                this.Controls.Add(objHeaderItem);	
            }
        }

        protected virtual void CreateChildControlsAuthor(Data.Article objArticle)
        {
            if (!this.IsEditable)
            {
                if (this.mobjArticleAuthorTemplate != null)
                {
                    // The author template binds to the article's creator through AuthorItem, not
                    // to the article itself.
                    AuthorItem objAuthorItem = new AuthorItem(objArticle.CreatedBy);
                    this.mobjArticleAuthorTemplate.InstantiateIn(objAuthorItem);
                    objAuthorItem.SetContentItem(true, "about_the_author", "About the author");
                    this.Controls.Add(objAuthorItem);	
                }
            }

        }

        protected virtual void CreateChildControlsLicense(Data.Article objArticle)
        {
            // In edit mode the license section is built even when the article has no license; in
            // view mode it is built only when HasLicense is true.
            if (this.IsEditable || objArticle.HasLicense)
            {
                if (this.mobjLicenseHeaderTemplate != null)
                {
                    LicenseItem objLicenseHeader = new LicenseItem(objArticle.License);
                    this.mobjLicenseHeaderTemplate.InstantiateIn(objLicenseHeader);
                    objLicenseHeader.SetContentItem(true, "license", "License");
                    this.Controls.Add(objLicenseHeader);
                }
                if (this.mobjLicenseTemplate != null)
                {
                    // The header and body use separate LicenseItem containers over the same
                    // License object.
                    LicenseItem objLicenseView = new LicenseItem(objArticle.License);
                    this.mobjLicenseTemplate.InstantiateIn(objLicenseView);
                    this.Controls.Add(objLicenseView);    
                }                
            }
        }

        protected virtual void CreateChildControlsComments(Data.Article objArticle)
        {
            // Comments, like related articles and the author, appear only in view mode.
            if (!this.IsEditable)
            {
                //
                // comments template
                //
                if (this.mobjArticleCommentsHeaderTemplate != null)
                {
                    ArticleItem objCommentHeader = new ArticleItem(objArticle);
                    this.mobjArticleCommentsHeaderTemplate.InstantiateIn(objCommentHeader);
                    objCommentHeader.SetContentItem(true, "comments", "Comments");
                    this.Controls.Add(objCommentHeader);
                }
                
                // The comment header and footer templates are still shown when GetComments returns
                // null; only the comments list is left out.
                ArticleComments objArticleComments = objArticle.GetComments();
                if (objArticleComments != null)
                {
                    CommentsView objCommentsView = new CommentsView(objArticleComments);
                    this.Controls.Add(objCommentsView);
                }

                if (this.mobjArticleCommentsFooterTemplate != null)
                {
                    ArticleItem objCommentFooter = new ArticleItem(objArticle);
                    this.mobjArticleCommentsFooterTemplate.InstantiateIn(objCommentFooter);
                    this.Controls.Add(objCommentFooter);
                }
            }            
        }

        protected virtual void CreateChildControlsContent(Data.Article objArticle)
        {
            ArticleContent objContent = objArticle.GetContent();
            if (objContent != null)
            {
                foreach (ArticleElement objElement in objContent.Elements)
                {
                    // Non-editable views and read-only editable views take this branch; only a
                    // view that is editable and not read-only gets editors.
                    if (!this.IsEditable || this.IsReadOnly)
                    {
                        //
                        // Render as read only element.
                        //
                        System.Web.UI.Control objControl = objElement.CreateViewControl();
                        // An element whose view control is an ArticleMissingContentView is left
                        // off the page entirely.
                        if (!(objControl is ArticleMissingContentView))
                        {
                            // Don't render a control if it is missing content. 
                            this.Controls.Add(objControl);
                        }
                    }
                    else
                    {
                        System.Web.UI.Control objControl = objElement.CreateEditableControl();
                        // The element's Code becomes the editor's ID and its placeholder gets Code
                        // plus _placeholder. An element with code p1 yields controls p1 and
                        // p1_placeholder, so codes must differ for the IDs to be unique.
                        objControl.ID = objElement.Code;

                        ArticlePlaceHolderEditor objPlaceholder = new ArticlePlaceHolderEditor(objContent, objElement);
                        objPlaceholder.ID = string.Format("{0}_placeholder", objElement.Code);

                        // Each placeholder is added just before its element's editor.
                        this.Controls.Add(objPlaceholder);
                        this.Controls.Add(objControl);
                    }
                }

                // This checks IsEditable alone, so the trailing placeholder with a null element is
                // also added when the view is read-only.
                if (this.IsEditable)
                {
                    //
                    // Place an add new element place holder at the end of the content.
                    //
                    ArticlePlaceHolderEditor objPlaceholder = new ArticlePlaceHolderEditor(objContent, null);
                    // The fixed ID last_placeholder marks the insertion point after the last
                    // element.
                    objPlaceholder.ID = "last_placeholder";
                    this.Controls.Add(objPlaceholder);
                }
            }
        }

        #endregion
        #region Public Properties
        public override StorageViewType ControlViewType
        {
            // Both view types are combined with a bitwise OR, so this one control serves article
            // viewing and article editing.
            get { return StorageViewType.ArticleView | StorageViewType.ArticleEdit; }
        }
        /// <summary>
        /// TemplateContainer tells the page parser that Container inside this template's binding
        /// expressions is an ArticleItem, and InnerProperty lets the template be written as a
        /// nested element in markup. The other template properties follow the same pattern with
        /// their own container types.
        /// </summary>
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]        
        public virtual ITemplate ArticleHeaderTemplate
        {
            get { return this.mobjArticleHeaderTemplate; }
            set { this.mobjArticleHeaderTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleFooterTemplate
        {
            get { return this.mobjArticleFooterTemplate; }
            set { this.mobjArticleFooterTemplate = value; }
        }

        [TemplateContainer(typeof(LicenseItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate LicenseTemplate
        {
            get { return this.mobjLicenseTemplate; }
            set { this.mobjLicenseTemplate = value; }
        }
        [TemplateContainer(typeof(LicenseItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate LicenseHeaderTemplate
        {
            get { return this.mobjLicenseHeaderTemplate; }
            set { this.mobjLicenseHeaderTemplate = value; }            
        }

        [TemplateContainer(typeof(AuthorItem))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        [DefaultValue(null)]        
        public virtual ITemplate ArticleAuthorTemplate
        {
            get { return this.mobjArticleAuthorTemplate; }
            set { this.mobjArticleAuthorTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleCommentsHeaderTemplate
        {
            get { return this.mobjArticleCommentsHeaderTemplate; }
            set { this.mobjArticleCommentsHeaderTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleCommentsFooterTemplate
        {
            get { return this.mobjArticleCommentsFooterTemplate; }
            set { this.mobjArticleCommentsFooterTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleRelatedHeaderTemplate
        {
            get { return this.mobjArticleRelatedHeaderTemplate; }
            set { this.mobjArticleRelatedHeaderTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleRelatedListHeaderTemplate
        {
            get { return this.mobjArticleRelatedListHeaderTemplate; }
            set { this.mobjArticleRelatedListHeaderTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleRelatedListItemTemplate
        {
            get { return this.mobjArticleRelatedListItemTemplate; }
            set { this.mobjArticleRelatedListItemTemplate = value; }
        }
        [TemplateContainer(typeof(ArticleItem))]
        [Browsable(false)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate ArticleRelatedListFooterTemplate
        {
            get { return this.mobjArticleRelatedListFooterTemplate; }
            set { this.mobjArticleRelatedListFooterTemplate = value; }
        }
        
        /// <summary>
        /// Applied as the related table's CssClass only when it is neither null nor empty.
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
