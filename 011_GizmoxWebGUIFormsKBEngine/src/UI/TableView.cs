using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// A table holding list items; each item template writes its own rows.
	/// </summary>
	[ToolboxItem(false)]
	public class TableView : WebControl
	{
		public TableView()
			: base(HtmlTextWriterTag.Table)
		{
		}
	}
}
