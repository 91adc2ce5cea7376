/*
 * Renders the Template string inside a div with fixed inline styling. The Template setter turns
 * null into an empty string, so Render always has a string to write.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// This control is a server control that can be placed within an aspx master page to provide displaying of template support.
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:TemplateView runat=server></{0}:TemplateView>")]
	public class TemplateView : WebControl
	{
		#region Members

		private string mstrTemplate = string.Empty;	
				

		#endregion
	
		#region Constructors

		public TemplateView()
		{
		}
		
		#endregion

		#region Methods

		protected override void Render(HtmlTextWriter writer)
		{
			writer.WriteBeginTag("div");
			// The style is fixed and cannot be changed through this control's properties.
			writer.WriteAttribute("style", "background-color:white;\r\n" +
"background:none repeat scroll 0 0 #FBFBFB;\r\n" +
"border-color:#AAAAAA #AAAAAA #AAAAAA #1E90FF;\r\n" +
"border-left:10px solid #B22222;\r\n" +
"border-style:solid;\r\n" +
"border-width:1px 1px 1px 10px;\r\n" +
"color:black;\r\n" +
"font-size:100%;\r\n" +
"line-height:1.5em;\r\n" +
"padding:0.25em 0.5em;\r\n" +
"margin: 1px;");
			writer.Write(">");
			// The template text is written as is, without HTML encoding, so any markup in it is
			// rendered as markup.
			writer.Write(Template);
			writer.WriteEndTag("div");
		}
		#endregion		
		
		#region Properties

		public string Template
		{
			get
			{
				return mstrTemplate;
			}
			set
			{
				// Null becomes an empty string, so the getter never returns null.
				if (value == null)
				{
					mstrTemplate = string.Empty;
				}
				else
				{
					mstrTemplate = value;
				}
			}
		}		
		#endregion
	}
}
