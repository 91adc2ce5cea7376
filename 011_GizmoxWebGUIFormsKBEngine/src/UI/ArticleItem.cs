/*
 * Wraps one article, an optional category and an alternate-row flag, and exposes display text and
 * navigation links for rendering the article as a list item. Every link comes from
 * StorageView.GetNavigationUrl, with the category full code, article code, author code or license
 * code passed in separate argument positions. Article and category are fixed at construction, and
 * a missing author or license gives an empty string.
 */
using System.ComponentModel;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	[ToolboxItem(false)]
	public class ArticleItem : GeneralItem
	{
		bool mblnAlternate;

		public bool Alternate
		{
			get { return mblnAlternate; }
			set { mblnAlternate = value; }
		}

		public string AlternateClass
		{
			// Gives the CSS class name only when Alternate is set, so every other row can be
			// styled differently.
			get { return Alternate ? "CALTAlternate" : ""; }
		}

		private readonly Article mobjArticle = null;
		private readonly ArticleCategory mobjCategory = null;

		/// <summary>
		/// Uses the article's first category, if it has one, and otherwise leaves the category
		/// null.
		/// </summary>
		internal ArticleItem(Article objArticle) 
		{
			this.mobjArticle = objArticle;
			foreach (ArticleCategory objCategory in this.mobjArticle.Categories)
			{
				this.mobjCategory = objCategory;
				break;
			}
		}

		internal ArticleItem(Article objArticle, ArticleCategory objCategory)
			: this(objArticle, objCategory, false)
		{
		}

		internal ArticleItem(Article objArticle, ArticleCategory objCategory, bool blnAlternate)
		{
			this.mobjArticle = objArticle;
			this.mobjCategory = objCategory;
			this.mblnAlternate = blnAlternate;
		}

		public Article Article
		{
			get { return mobjArticle; }
		}

		public ArticleCategory Category
		{
			get { return mobjCategory; }
		}

		public ArticleLicense License
		{
			get { return mobjArticle.License; }
		}

		public string ItemLink 
		{
			get 
			{
				// With no category, only the article code is passed, so the link omits the
				// category path.
				if (mobjCategory != null)
				{
					return StorageView.GetNavigationUrl(this, null, mobjCategory.FullCode, mobjArticle.Code, null, null);
				}
				else
				{
					return StorageView.GetNavigationUrl(this, null, null, mobjArticle.Code, null, null );
				}
			}
		}

		public string AuthorLink
		{
			get
			{
				if (mobjArticle.CreatedBy != null)
					return StorageView.GetNavigationUrl(this, null, null, null, mobjArticle.CreatedBy.Code, null);
				else return "";
			}
		}

		public string AuthorName
		{
			get
			{
				if (mobjArticle.CreatedBy != null)
					return mobjArticle.CreatedBy.DisplayName;
				else return "";
			}
		}

		public string LicenseLink
		{
			get
			{
				if (mobjArticle.License != null)
					return StorageView.GetNavigationUrl(this, null, null, null, null, mobjArticle.License.Code);
				else return "";
			}
		}

		public int Bookmarked
		{
			get { return 1; }
		}

		public int Revision
		{
			// A count of stored revisions is turned into a 1-based number: a RevisionsCount of 0
			// gives revision 1.
			get { return mobjArticle.RevisionsCount + 1; }
		}

		public override string EditLink
		{
			get
			{
				if (mobjCategory != null)
				{
					// Builds the same link as ItemLink, but with "articleedit" as the second
					// argument.
					return StorageView.GetNavigationUrl(this, "articleedit", mobjCategory.FullCode, mobjArticle.Code, null, null);
				}
				else
				{
					return StorageView.GetNavigationUrl(this, "articleedit", null, mobjArticle.Code, null, null);
				}
			}
		}

		public override bool IsEditable
		{
			get { return false; }
		}
	}
}
