using System.ComponentModel;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// The container of the search header and footer templates.
	/// </summary>
	[ToolboxItem(false)]
	public class SearchItem : GeneralItem
	{
	}
}
