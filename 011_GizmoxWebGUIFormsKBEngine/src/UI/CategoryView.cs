/*
 * Builds the view of the current category. It adds an optional header for that category, a
 * ContentsView and an optional filter section, then handles each subcategory that has articles.
 * For each such subcategory it adds a header, a TableView holding a list header and article items
 * with alternating odd flags, and a list footer after the table. If there is no current category,
 * only DataBind runs. ControlViewType reports StorageViewType.CategoryView.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// This control is a server control that can be placed within an aspx page to provide displaying of category support.
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:CategoryListView runat=server></{0}:CategoryListView>")]
	public class CategoryView : StorageControl, INamingContainer
	{
		#region Members

		private ITemplate mobjFilterTemplate = null;		
		private ITemplate mobjCurrentCategoryHeaderTemplate = null;
		private ITemplate mobjCategoryHeaderTemplate = null;
		private ITemplate mobjCategoryListHeaderTemplate = null;
		private ITemplate mobjCategoryListFooterTemplate = null;
		private ITemplate mobjCategoryListItemTemplate = null;

		/// <summary>
		/// Extra CSS class appended after "VWGFilterable" on every article table; null or empty
		/// leaves only "VWGFilterable".
		/// </summary>
		private string mstrArticleListTableClass = null;
		#endregion

		#region Constructors

		public CategoryView()
		{
		}

		#endregion

		#region Methods

		protected override void CreateChildControls()
		{
			// Clearing first keeps repeated calls from adding the children twice.
			this.Controls.Clear();
			
			ArticleCategory objCategory = GetCurrentCategory();
			if (objCategory != null)
			{
				if (mobjCurrentCategoryHeaderTemplate != null)
				{
					CategoryItem objCurrentCategoryHeaderItem = new CategoryItem(objCategory);
					mobjCurrentCategoryHeaderTemplate.InstantiateIn(objCurrentCategoryHeaderItem);
					this.Controls.Add(objCurrentCategoryHeaderItem);
				}

				// The ContentsView is always added, even when no header template is set.
				this.Controls.Add(new ContentsView());		

				if (mobjFilterTemplate != null)
				{
					CategoryItem objFilterTemplateItem = new CategoryItem(objCategory);
					mobjFilterTemplate.InstantiateIn(objFilterTemplateItem);
					this.Controls.Add(objFilterTemplateItem);
				}
				
				foreach (ArticleCategory objCategoryInstance in objCategory.Categories)
				{
					// Subcategories with no articles are skipped entirely, including their header,
					// table and footer.
					if (objCategoryInstance.ArticlesCount > 0)
					{
						if (mobjCategoryHeaderTemplate != null)
						{
							CategoryItem objHeaderItem = new CategoryItem(objCategoryInstance);
							mobjCategoryHeaderTemplate.InstantiateIn(objHeaderItem);		
							// The header item is given the subcategory's code and label through
							// SetContentItem with the flag set to true.
							objHeaderItem.SetContentItem(true, objCategoryInstance.Code, objCategoryInstance.Label);
							this.Controls.Add(objHeaderItem);
						}
						
						// Each subcategory gets its own table, so the CSS class and list header
						// apply per subcategory.
						TableView objListView = new TableView();

						if (!string.IsNullOrEmpty(mstrArticleListTableClass))
						{
							// Example: "wide" gives the class "VWGFilterable wide".
							objListView.CssClass = string.Format("VWGFilterable {0}",  mstrArticleListTableClass);
						}
						else
						{
							objListView.CssClass = "VWGFilterable";
						}
						// The list header is placed inside the table, while the list footer goes
						// after the table in this control.
						if (mobjCategoryListHeaderTemplate != null)
						{
							CategoryItem objItem = new CategoryItem(objCategoryInstance);
							mobjCategoryListHeaderTemplate.InstantiateIn(objItem);					
							objListView.Controls.Add(objItem);
						}
						
						if (mobjCategoryListItemTemplate != null)
						{
							//Boolean initialized to false as we want the first alternate implementation to be used because it is the first to be rendered.
							Boolean blnIsOdd = false;

							// Example: three articles receive the odd flags false, true and false,
							// in that order.
							foreach (Article objArticle in objCategoryInstance.Articles)
							{
								ArticleItem objItem = new ArticleItem(objArticle, objCategoryInstance, blnIsOdd);

								mobjCategoryListItemTemplate.InstantiateIn(objItem);	

								objListView.Controls.Add(objItem);

								//toggle between odd and even.
								blnIsOdd = (blnIsOdd) ? false : true;
							}
						}

						this.Controls.Add(objListView);
						
						// Added after the table, outside it.
						if (mobjCategoryListFooterTemplate != null)
						{
							CategoryItem objItem = new CategoryItem(objCategoryInstance);
							mobjCategoryListFooterTemplate.InstantiateIn(objItem);					
							this.Controls.Add(objItem);
						}
					}
				}
			}			
			
			// Called even when there is no current category.
			DataBind();
		}

		public override StorageViewType ControlViewType
		{
			get { return StorageViewType.CategoryView; }
		}
		#endregion

		#region Properties

		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(CategoryItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]	
		public virtual ITemplate FilterTemplate
		{
			get
			{
				return mobjFilterTemplate;
			}
			set
			{
				mobjFilterTemplate = value;
			}
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(CategoryItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]	
		public virtual ITemplate CurrentCategoryHeaderTemplate
		{
			get
			{
				return mobjCurrentCategoryHeaderTemplate;
			}
			set
			{
				mobjCurrentCategoryHeaderTemplate = value;
			}
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(CategoryItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]	
		public virtual ITemplate CategoryHeaderTemplate
		{
			get
			{
				return mobjCategoryHeaderTemplate;
			}
			set
			{
				mobjCategoryHeaderTemplate = value;
			}
		}
		
		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(CategoryItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]	
		public virtual ITemplate CategoryListHeaderTemplate
		{
			get
			{
				return mobjCategoryListHeaderTemplate;
			}
			set
			{
				mobjCategoryListHeaderTemplate = value;
			}
		}

		[DefaultValue(null)]	
		[Browsable(false)]
		[TemplateContainer(typeof(CategoryItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]	
		public virtual ITemplate CategoryListFooterTemplate
		{
			get
			{
				return mobjCategoryListFooterTemplate;
			}
			set
			{
				mobjCategoryListFooterTemplate = value;
			}
		}
		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(ArticleItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]	
		public virtual ITemplate CategoryListItemTemplate
		{
			get
			{
				return mobjCategoryListItemTemplate;
			}
			set
			{
				mobjCategoryListItemTemplate = value;
			}
		}

	

		/// <summary>
		/// Has no template; it only adds a CSS class to each article table.
		/// </summary>
		[DefaultValue(null)]
		public string ArticleListTableClass
		{
			get
			{
				return mstrArticleListTableClass;
			}
			set
			{
				mstrArticleListTableClass = value;
			}
		}
	}
	#endregion
}
