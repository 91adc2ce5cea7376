/*
 * Builds the action links shown with an article, all in its constructor. It adds a link to the
 * edit view or the plain view, and postback buttons to submit a draft or to publish it. Each one
 * is added only when the Article's own checks allow the given user. The button handlers change the
 * article's state and then redirect to the matching view. Every URL is built by
 * StorageView.GetNavigationUrl from the category and article codes.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// The action links of an article: edit or view, submit for review and publish, each shown
	/// only when the user may take it.
	/// </summary>
	[ToolboxItem(false)]
	public class ActionsView : WebControl, INamingContainer
	{
		#region Members

		private readonly Article mobjArticle;
		private readonly ArticleAuthor mobjUser;
		private readonly ArticleCategory mobjCategory;

		#endregion

		#region Construction

		public ActionsView(StorageManagerControl objStorageManager, Article objArticle, ArticleAuthor objUser, ArticleCategory objCategory, bool blnIsEditable)
			: base(HtmlTextWriterTag.Div)
		{
			mobjArticle = objArticle;
			mobjUser = objUser;
			mobjCategory = objCategory;
			CssClass = "VWGActions";

			// In the plain view, only users allowed to edit see Edit; in the edit view, View is
			// always offered.
			if (!blnIsEditable)
			{
				if (objArticle.CanEdit(objUser))
				{
					AddLink("Edit", GetArticleUrl("articleedit"));
				}
			}
			else
			{
				AddLink("View", GetArticleUrl(null));
			}
			if (objArticle.IsDraft && objArticle.CanSubmit(objUser))
			{
				AddButton("Submit", new EventHandler(OnSubmit));
			}
			// Publish is offered for drafts and for submitted articles, so a permitted user can
			// publish without submitting first.
			if ((objArticle.IsDraft || objArticle.IsSubmitted) && objArticle.CanPublish(objUser))
			{
				AddButton("Publish", new EventHandler(OnPublish));
			}
		}

		#endregion

		#region Methods

		private string GetArticleUrl(string strView)
		{
			// Without a category, null is passed as its code. A null view asks for the article's
			// default view URL.
			return StorageView.GetNavigationUrl(this, strView, mobjCategory != null ? mobjCategory.FullCode : null, mobjArticle.Code, null, null);
		}

		private void AddLink(string strText, string strUrl)
		{
			Controls.Add(new HyperLink() { Text = strText, NavigateUrl = strUrl });
			// The literal space keeps adjacent links apart.
			Controls.Add(new LiteralControl(" "));
		}

		private void AddButton(string strText, EventHandler objHandler)
		{
			// Fixed IDs ("kb_action_submit", "kb_action_publish") let the posted-back button be
			// matched to the same control on the next request, so its Click handler runs.
			LinkButton objButton = new LinkButton() { Text = strText, ID = "kb_action_" + strText.ToLowerInvariant() };
			objButton.Click += objHandler;
			Controls.Add(objButton);
			Controls.Add(new LiteralControl(" "));
		}

		private void OnSubmit(object sender, EventArgs e)
		{
			mobjArticle.Submit(mobjUser);
			// The redirect reloads the edit view, so the links are rebuilt for the article's new
			// state.
			Page.Response.Redirect(GetArticleUrl("articleedit"));
		}

		private void OnPublish(object sender, EventArgs e)
		{
			mobjArticle.Publish(mobjUser);
			Page.Response.Redirect(GetArticleUrl(null));
		}

		#endregion
	}
}
