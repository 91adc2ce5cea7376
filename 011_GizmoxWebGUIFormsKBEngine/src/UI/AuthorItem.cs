using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// This class represents an author item.
	/// </summary>
	[ToolboxItem(false)]
	public class AuthorItem : GeneralItem
	{
		#region Members

		private readonly ArticleAuthor mobjAuthor = null;

		#endregion

		#region Constructors
		
		/// <summary>
		/// Creates a new author item.
		/// </summary>
		/// <param name="objAuthor"></param>
		internal AuthorItem(ArticleAuthor objAuthor)
		{
			// Remember author
			mobjAuthor = objAuthor;
		}
		
		#endregion

		#region Properties

		
		public ArticleAuthor Author
		{
			get { return mobjAuthor; }
		}

		/// <summary>
		/// Gets the edit link.
		/// </summary>
		/// <value></value>
		public override string EditLink
		{
			get
			{
				// The author must be non-null; EditLink, ItemLink and AuthorImageUrl all
				// dereference it.
				return StorageView.GetNavigationUrl(this, "authoredit", null, null, mobjAuthor.Code, null);
			}
		}

		/// <summary>
		/// Author items are never editable, even though an edit link can be built.
		/// </summary>
		public override bool IsEditable
		{
			get
			{
				return false;
			}
		}		

		/// <summary>
		/// Gets the link to display the author item.
		/// </summary>
		public string ItemLink
		{
			get
			{
				return StorageView.GetNavigationUrl(this, null, null, null, mobjAuthor.Code, null);
			}
		}

		public string AuthorImageUrl
		{
			get
			{
				ArticleResource objAuthorImage = mobjAuthor.AuthorImage;

				if (objAuthorImage != null)
				{
					// Every value except the literal action is URL-encoded. The result has the
					// form "app/KB.ashx?action=view&type=authors&code=...&res=...&storage=...".
					const string ResourceUrlFormat = "{0}/KB.ashx?action={1}&type={2}&code={3}&res={4}&storage={5}";					
					
					return string.Format(ResourceUrlFormat,
						Gizmox.WebGUI.Forms.KB.Engine.KBHandler.GetApplicationPath(),
						"view", 
						HttpUtility.UrlEncode("authors"), 
						HttpUtility.UrlEncode(mobjAuthor.Code),						
						HttpUtility.UrlEncode(objAuthorImage.Code),
						HttpUtility.UrlEncode(mobjAuthor.Storage.Code));
				}
				// An author without an image yields an empty string, not null.
				return "";
			}
		}
		#endregion 
	}
}
