/*
 * Server control that builds its children from templates around a list of articles. The articles
 * come from the storage, queried by QueryType and MaxItems (Latest and 10 by default). The order
 * is header, list header, one ArticleItem per article, list footer, then footer. The list part
 * appears only when GetArticles returns a sequence, and nothing is added when Storage is null.
 * DataBind runs at the end so binding expressions in the instantiated templates are evaluated.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// This server control can be placed within an aspx page to provide dynamic querying of articles.
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:ArticleQueryView runat=server></{0}:ArticleQueryView>")]
	public class ArticleQueryView : StorageControl
	{

		#region Members

		/// <summary>
		/// Passed unchanged to GetArticles; no range check is made here or in the MaxItems setter.
		/// </summary>
		private int mintMaxItems = 10;
		private ArticleQueryType menmQueryType = ArticleQueryType.Latest;
		private ITemplate mobjFooterTemplate = null;
		private ITemplate mobjHeaderTemplate = null;
		private ITemplate mobjListHeaderTemplate = null;
		private ITemplate mobjListItemTemplate = null;
		private ITemplate mobjListFooterTemplate = null;		

		#endregion

		#region Constructors

		public ArticleQueryView()
		{

		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Creates the child controls.
		/// </summary>
		protected override void CreateChildControls()
		{
			// Clearing first keeps repeated calls from adding the template items twice.
			this.Controls.Clear();

			ArticleStorage objArticleStorage = Storage;
			if (objArticleStorage != null)
			{
				if (mobjHeaderTemplate != null)
				{
					GeneralItem objHeaderItem = new GeneralItem();
					mobjHeaderTemplate.InstantiateIn(objHeaderItem);
					this.Controls.Add(objHeaderItem);
				}

				System.Collections.Generic.IEnumerable<Article> objArticles = objArticleStorage.GetArticles(menmQueryType, mintMaxItems);

				// A null result skips the list header, items and list footer. An empty sequence
				// still renders the list header and footer with no items.
				if (objArticles != null)
				{
					if (mobjListHeaderTemplate != null)
					{
						GeneralItem objListHeaderItem = new GeneralItem();
						mobjListHeaderTemplate.InstantiateIn(objListHeaderItem);
						this.Controls.Add(objListHeaderItem);
					}
					foreach (Article objArticle in objArticles)
					{
						// Without an item template, the articles are still enumerated but no item
						// is added.
						if (mobjListItemTemplate != null)
						{
							// Each article gets its own ArticleItem container, so bindings in the
							// item template resolve against that article.
							ArticleItem objListItem = new ArticleItem(objArticle);
							mobjListItemTemplate.InstantiateIn(objListItem);
							this.Controls.Add(objListItem);
						}
					}
					if (mobjListFooterTemplate != null)
					{
						GeneralItem objListFooterItem = new GeneralItem();
						mobjListFooterTemplate.InstantiateIn(objListFooterItem);
						this.Controls.Add(objListFooterItem);
					}
				}
				if (mobjFooterTemplate != null)
				{
					GeneralItem objFooterItem = new GeneralItem();
					mobjFooterTemplate.InstantiateIn(objFooterItem);
					this.Controls.Add(objFooterItem);
				}
			}
			// Called even when no storage is available, in which case there are no children to
			// bind.
			DataBind();
		}

		#endregion

		#region Properties

		public int MaxItems
		{
			get { return mintMaxItems; }
			set { mintMaxItems = value; }
		}

		public ArticleQueryType QueryType
		{
			get { return menmQueryType; }
			set { menmQueryType = value; }
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(GeneralItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ITemplate FooterTemplate
		{
			get
			{
				return mobjFooterTemplate;
			}
			set
			{
				mobjFooterTemplate = value;
			}
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(GeneralItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ITemplate HeaderTemplate
		{
			get
			{
				return mobjHeaderTemplate;
			}
			set
			{
				mobjHeaderTemplate = value;
			}
		}

		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(GeneralItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ITemplate ListHeaderTemplate
		{
			get
			{
				return mobjListHeaderTemplate;
			}
			set
			{
				mobjListHeaderTemplate = value;
			}
		}
					   
		/// <summary>
		/// Unlike the other templates, the item template's container is ArticleItem, which carries
		/// the current article.
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(ArticleItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ITemplate ListItemTemplate
		{
			get
			{
				return mobjListItemTemplate;
			}
			set
			{
				mobjListItemTemplate = value;
			}
		}
		[DefaultValue(null)]
		[Browsable(false)]
		[TemplateContainer(typeof(GeneralItem))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ITemplate ListFooterTemplate
		{
			get
			{
				return mobjListFooterTemplate;
			}
			set
			{
				mobjListFooterTemplate = value;
			}
		}
		#endregion
	}
}
