using System.ComponentModel;
using System.Web;
using System.Web.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Shows an error message in place of an article.
	/// </summary>
	[ToolboxItem(false)]
	public class ArticleErrorView : Control
	{
		private readonly string mstrMessage;

		public ArticleErrorView(string strMessage)
		{
			mstrMessage = strMessage;
		}

		protected override void Render(HtmlTextWriter objWriter)
		{
			objWriter.Write("<div class='VWGError'>{0}</div>", HttpUtility.HtmlEncode(mstrMessage));
		}
	}
}
