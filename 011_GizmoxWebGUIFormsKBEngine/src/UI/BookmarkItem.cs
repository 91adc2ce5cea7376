using System.ComponentModel;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// The container of an author's bookmark item template.
	/// </summary>
	[ToolboxItem(false)]
	public class BookmarkItem : GeneralItem
	{
		private readonly ArticleBookmark mobjBookmark = null;

		internal BookmarkItem(ArticleBookmark objBookmark)
		{
			mobjBookmark = objBookmark;
		}

		public ArticleBookmark Bookmark
		{
			get { return mobjBookmark; }
		}
	}
}
