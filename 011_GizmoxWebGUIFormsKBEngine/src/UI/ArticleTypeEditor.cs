/*
 * Editor that lists every article type in the storage in a multi-select box, with the current
 * article's types preselected. On submit it brings the article's type registrations in line with
 * the submitted selection, and it saves the article only when a registration changed. The Article
 * and Storage properties each fetch their value from StorageControl on first use and cache it in a
 * field. RenderContents writes Message followed by the article's type labels separated by commas.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// This server control can be used within an aspx page to provide management of article types
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:ArticleTypeEditor runat=server></{0}:ArticleTypeEditor>")]
	public class ArticleTypeEditor : EditorControl
	{
		#region Members
		private Article mobjArticle = null;
		private ArticleStorage mobjArticleStorage = null;
		/// <summary>
		/// Written before the type labels in RenderContents; it is not set anywhere in this class.
		/// </summary>
		private string mstrMessage;
		#endregion

		protected override void RenderEditorContent(HtmlTextWriter objWriter)
		{
			objWriter.WriteBeginTag("select");
			// This id is the argument key SumbitChanges looks for.
			objWriter.WriteAttribute("id", "kb_field_type");
			objWriter.WriteAttribute("size", "10");
			objWriter.WriteAttribute("multiple", "multiple");
			objWriter.WriteAttribute("style", "width:100%;border:none;");
			objWriter.Write(">");

			// Copied into a list so each storage type can be checked for membership with Contains.
			List<ArticleType> objSelectedArticleTypes = new List<ArticleType>(Article.Types);
			foreach (ArticleType objArticleType in Storage.Types)
			{
				objWriter.WriteBeginTag("option");
				objWriter.WriteAttribute("value", objArticleType.Code);
				if (objSelectedArticleTypes.Contains(objArticleType))
				{
					objWriter.WriteAttribute("selected", "true");
				}
				objWriter.Write(">");
				objWriter.Write(objArticleType.Label);
				objWriter.WriteEndTag("option");
			}				
			objWriter.WriteEndTag("select");	
		}

		protected override void SumbitChanges(System.Collections.Generic.Dictionary<string, string> objArguments)
		{
			base.SumbitChanges(objArguments);
			// When the argument is absent, the article's types are left untouched.
			if (objArguments.ContainsKey("kb_field_type"))
			{
				List<ArticleType> objSelectedArticleTypes = new List<ArticleType>();
				bool blnChanged = false;

				// Load selected types
				foreach (string strSelectedArticleTypeCode in  objArguments["kb_field_type"].Split(','))
				{
					ArticleType objArticleType = Article.Storage.GetType(strSelectedArticleTypeCode);
					if (objArticleType != null) 
					{
						objSelectedArticleTypes.Add(objArticleType);
					}
				}

				// Remove types that are not selected
				List<ArticleType> objArticleTypes = new List<ArticleType>(Article.Types);
				// Loops over a snapshot, so Unregister may change Article.Types without disturbing
				// the loop.
				foreach (ArticleType objArticleType in objArticleTypes)
				{
					if (!objSelectedArticleTypes.Contains(objArticleType))
					{
						Article.Unregister(objArticleType);
						blnChanged = true;
					}
				}
				foreach (ArticleType objArticleType in objSelectedArticleTypes)
				{
					// Only types missing from the snapshot are registered, so types that were
					// already there are not registered again.
					if (!objArticleTypes.Contains(objArticleType))
					{
						Article.Register(objArticleType);
						blnChanged = true;
					}
				}

				if (blnChanged)
				{
					Article.Save(GetCurrentUser());
				}
			}
		}

		protected override void RenderContents(HtmlTextWriter objWriter)
		{
			objWriter.Write(Message);	
			bool blnFirst = true;
			// Example: with types labelled "A" and "B", the output is Message followed by "A, B".
			foreach (ArticleType objArticleType in Article.Types)
			{
				if (!blnFirst)
				{
					objWriter.Write(", ");	
				}
				objWriter.Write(objArticleType.Label);
				blnFirst = false;
			}
		}

		#region Protected Properties

		protected Article Article
		{
			get
			{
				if (mobjArticle == null)
				{
					mobjArticle = this.StorageControl.GetCurrentArticle();
				}
				return mobjArticle;
			}
		}

		protected ArticleStorage Storage
		{
			get
			{
				if (mobjArticleStorage == null)
				{
					mobjArticleStorage = this.StorageControl.Storage;
				}
				return mobjArticleStorage;
			}
		}

		#endregion
		#region Properties
		public string Message
		{
			get
			{
				return mstrMessage;
			}
			set
			{
				mstrMessage = value;
			}
		}
		#endregion
	}
}
