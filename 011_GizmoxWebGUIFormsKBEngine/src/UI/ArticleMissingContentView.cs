using System.ComponentModel;
using System.Web;
using System.Web.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Stands for an element whose content is not set yet; shown only while editing.
	/// </summary>
	[ToolboxItem(false)]
	public class ArticleMissingContentView : Control
	{
		private readonly string mstrMessage;

		public ArticleMissingContentView(string strMessage)
		{
			mstrMessage = strMessage;
		}

		protected override void Render(HtmlTextWriter objWriter)
		{
			objWriter.Write("<div class='VWGMissingContent'>{0}</div>", HttpUtility.HtmlEncode(mstrMessage));
		}
	}
}
