/*
 * Renders a table of contents from the sibling controls that implement IContentsItem and mark
 * themselves as content, linking each to "#<ContentID>_anchor". Without a parent or any such
 * sibling, it writes nothing.
 */
using System.ComponentModel;   
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Text;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	[ToolboxItem(false)]
	public class ContentsView : Control, INamingContainer
	{
		protected override void Render(HtmlTextWriter writer) 
		{
			if (this.Parent != null)
			{
				StringBuilder sbContents = new StringBuilder();

				foreach (Control objControl in Parent.Controls)
				{
					IContentsItem objItem = objControl as IContentsItem;
					if (objItem != null)
					{
						if (objItem.IsContent)
						{
							sbContents.Append("<li>");
							string strLink = string.Format("<a href=\"#{0}_anchor\">{1}</a>", objItem.ContentID, objItem.ContentTitle);
							sbContents.Append(strLink);
							sbContents.Append("</li>");
						}
					}
				}
				
				// The header and list tags are added only when at least one entry exists.
				if (sbContents.Length > 0)
				{
					sbContents.Insert(0, "<div class='CategoryViewHeader'>Contents</div><ul class='CategoryViewContentsItems'>");
					sbContents.Append("</ul>");
				}

				writer.Write(sbContents.ToString());
			}
		}
	}
}
