using System;
using System.Collections.Generic;

using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Editor for one ArticleElement. It adds move-up, move-down and delete buttons to the editable
	/// toolbar and handles them as callback actions.
	/// </summary>
	public class ArticleElementEditor : EditorControl
	{
		/// <summary>
		/// The ArticleElement
		/// </summary>
		private readonly ArticleElement mobjArticleElement = null;

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ArticleElementEditor"/> class.
		/// </summary>
		/// <param name="objArticleElement">The article element.</param>
		public ArticleElementEditor(ArticleElement objArticleElement)
		{
			mobjArticleElement = objArticleElement;
		}

		#endregion Construction

		/// <summary>
		/// Renders the editable content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected override void RenderEditableContent(System.Web.UI.HtmlTextWriter objWriter)
		{
			// The view control is added as a child before RenderContents, so it is rendered inside
			// the editable container. A null view adds nothing.
			System.Web.UI.Control objView = mobjArticleElement.CreateViewControl();
			if (objView != null)
			{
				Controls.Add(objView);
			}
			RenderContents(objWriter);
		}

		/// <summary>
		/// Renders the callback.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="objArguments">The arguments.</param>
		protected override void RenderCallback(System.Web.UI.HtmlTextWriter objWriter, Dictionary<String, String> objArguments)
		{
			// The indexer throws KeyNotFoundException when the arguments have no "action" entry.
			switch (objArguments["action"])
			{
				case "moveup":
					{
						// The element is saved only when the move reports a change. Otherwise
						// nothing is written and the client receives an empty response.
						if (mobjArticleElement.MoveUp())
						{
							mobjArticleElement.Save(GetCurrentUser());
							// The instruction callback receives this text to learn which action
							// succeeded.
							objWriter.Write("action:moveup");
						}
						return;
					}
				case "movedown":
					{
						if (mobjArticleElement.MoveDown())
						{
							mobjArticleElement.Save(GetCurrentUser());
							objWriter.Write("action:movedown");
						}
						return;
					}

				case "delete":
					{
						if (mobjArticleElement.Delete())
						{
							mobjArticleElement.Save(GetCurrentUser());
							objWriter.Write("action:delete");
						}
						return;
					}

				default:
					{
						// Cancel, edit, submit and unknown actions fall through to EditorControl.
						base.RenderCallback(objWriter, objArguments);
						return;
					}
			}

		}

		/// <summary>
		/// Renders the editable toolbar content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected override void RenderEditableToolbarContent(System.Web.UI.HtmlTextWriter objWriter)
		{
			base.RenderEditableToolbarContent(objWriter);
			//Render move up
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "up.png"));
			objWriter.WriteAttribute("style", "height:24px;width:24px;cursor:pointer;");
			objWriter.WriteAttribute("title", "Move Up");
			objWriter.WriteAttribute("valign", "absmiddle");
			// Stopping propagation keeps the click from also reaching the container's onclick,
			// which would request edit mode.
			objWriter.WriteAttribute("onclick", GetExclusiveEvent(GetInstructionAction("moveup")));
			objWriter.Write("/>");
			objWriter.WriteEndTag("td");

			//Render move down
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "down.png"));
			objWriter.WriteAttribute("style", "height:24px;width:24px;cursor:pointer;");
			objWriter.WriteAttribute("title", "Move Down");
			objWriter.WriteAttribute("valign", "absmiddle");
			objWriter.WriteAttribute("onclick", GetExclusiveEvent(GetInstructionAction("movedown")));
			objWriter.Write("/>");
			objWriter.WriteEndTag("td");

			//Render delete
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "delete.png"));
			objWriter.WriteAttribute("style", "height:24px;width:24px;cursor:pointer;");
			objWriter.WriteAttribute("title", "Delete");
			objWriter.WriteAttribute("valign", "absmiddle");
			// The callback runs only when the browser confirm dialog is accepted.
			objWriter.WriteAttribute("onclick", GetConfirmation("Are you sure you want to delete element?", GetExclusiveEvent(GetInstructionAction("delete"))));
			objWriter.Write("/>");
			objWriter.WriteEndTag("td");
		}


		/// <summary>
		/// Gets the confirmation script.
		/// </summary>
		/// <returns></returns>
		private string GetConfirmation(string strMessage, string strCode)
		{
			// For example, message "it's" and code "x()" give "if(confirm('it\'s')){x()};".
			return string.Format("if(confirm('{0}')){1};",
						EncodeJSString(strMessage),
						"{" + strCode + "}");
		}

		/// <summary>
		/// Encodings the JS string value.
		/// </summary>
		/// <param name="strMessage">The message.</param>
		/// <returns></returns>
		private string EncodeJSString(string strMessage)
		{
			// A null or empty message is returned unchanged.
			if (!string.IsNullOrEmpty(strMessage))
			{
				return strMessage.Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
			}
			return strMessage;
		}

		/// <summary>
		/// Gets the exclusive event.
		/// </summary>
		/// <param name="strScript">The script.</param>
		/// <returns></returns>
		private string GetExclusiveEvent(string strScript)
		{
			return string.Format("$.Event(event).stopPropagation();{0}", strScript);
		}

		/// <summary>
		/// Gets the article element.
		/// </summary>
		/// <value>
		/// The article element.
		/// </value>
		public ArticleElement ArticleElement
		{
			get
			{
				return mobjArticleElement;
			}
		}
	}
}
