/*
 * Renders a block holding a link to the "articlesubmit" view and an image that reuses the same
 * message as its alt text. The link passes the full code of the current category, or null when no
 * category is current.
 */
using System;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Summary description for ArticleSubmitLink.
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:ArticleSubmitLink runat=server></{0}:ArticleSubmitLink>")]
	public class ArticleSubmitLink : StorageControl
	{
		#region Private Fields

		/// <summary>
		/// Default text for both the link and the image alt; a page can replace it through
		/// SubmitMessage.
		/// </summary>
		private string mstrSubmitMessage = "Submit your article";

		#endregion

		#region Protected Methods

		protected override void Render(HtmlTextWriter objWriter)
		{
			objWriter.WriteBeginTag("div");
			objWriter.WriteAttribute("id", this.ID);
			objWriter.Write(">");

			objWriter.WriteBeginTag("a");
			objWriter.WriteAttribute("href", StorageView.GetNavigationUrl(this, "articlesubmit", this.GetCurrentCategoryCode(), null, null, null));
			objWriter.Write(">");
			objWriter.WriteEncodedText(this.SubmitMessage);
			objWriter.WriteEndTag("a");

			objWriter.WriteBeginTag("div");
			objWriter.WriteAttribute("id", "submitarticleid");
			objWriter.Write(">");

			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "submitarticle.gif"));
			objWriter.WriteAttribute("alt", this.SubmitMessage);
			objWriter.Write("/>");

			objWriter.WriteEndTag("div");
			objWriter.WriteEndTag("div");
		}

		/// <summary>
		/// Null when no category is current, which leaves the category out of the navigation URL
		/// arguments.
		/// </summary>
		private string GetCurrentCategoryCode()
		{
			ArticleCategory objCategory = this.GetCurrentCategory();
			return objCategory == null ? null : objCategory.FullCode;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the message to display instead of input box.
		/// </summary>
		public string SubmitMessage
		{
			get { return this.mstrSubmitMessage; }
			set { this.mstrSubmitMessage = value; }
		}

		#endregion
	}
}
