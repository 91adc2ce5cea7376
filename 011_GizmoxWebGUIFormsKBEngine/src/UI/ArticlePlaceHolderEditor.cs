/*
 * Renders a clickable placeholder in article content. When it is submitted with a chosen element
 * type, it creates that element before a following element, saves the content, and is replaced by
 * three controls: a new placeholder, the new element's editable control, and a placeholder for the
 * original following element. RenderEditorContent writes the type choices as radio buttons named
 * ClientID plus "_option". SumbitChanges hands the submitted arguments to CreateElement, which
 * reads that same key. mobjReplacingControls stays null until an element is created, and both
 * render methods check it to choose between the placeholder and the replacing controls.
 */
using System.Collections.Generic;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web.UI;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Placeholder editor that lets the user insert a new element into article content.
	/// </summary>
	class ArticlePlaceHolderEditor : EditorControl
	{

		#region Members
		/// <summary>
		/// Element that new content is inserted before; it may be null, and SumbitChanges then
		/// gives the trailing placeholder the ID "last_placeholder".
		/// </summary>
		private readonly ArticleElement mobjFollowingElement = null;
		private readonly ArticleContent mobjArticleContent = null;
		/// <summary>
		/// Null until a submit creates an element; it then holds, in this order, the placeholder
		/// before the new element, the new element's editing control and the trailing placeholder.
		/// </summary>
		private List<Control> mobjReplacingControls = null;
		#endregion

		#region Constructors

		public ArticlePlaceHolderEditor(ArticleContent objArticleContent, ArticleElement objFollowingElement)
		{
			mobjArticleContent = objArticleContent;
			mobjFollowingElement = objFollowingElement;
		}

		#endregion

		#region Overridden Methods
		/// <summary>
		/// Renders the placeholder container or the controls that replaced it.
		/// </summary>
		/// <param name="objWriter">the html writer</param>
		protected override void RenderEditableContainer(HtmlTextWriter objWriter)
		{
			// While nothing has been inserted, the placeholder div is rendered; after a successful
			// submit, only the replacing controls are rendered.
			if (mobjReplacingControls == null)
			{
				objWriter.WriteBeginTag("div");
				objWriter.WriteAttribute("style", "overflow:hidden;padding-top:5px;");
				objWriter.WriteAttribute("class", "VWGPlaceholder");
				objWriter.WriteAttribute("kbeditor", "true");
				// Clicking the div runs the script returned by GetEditAction.
				objWriter.WriteAttribute("onclick", GetEditAction());
				// The hover class is added and removed by both the mouseenter/mouseleave pair and
				// the mouseover/mouseout pair.
				objWriter.WriteAttribute("onmouseenter", "$(this).addClass('VWGPlaceholderHover')");
				objWriter.WriteAttribute("onmouseleave", "$(this).removeClass('VWGPlaceholderHover')");
				objWriter.WriteAttribute("onmouseover", "$(this).addClass('VWGPlaceholderHover')");
				objWriter.WriteAttribute("onmouseout", "$(this).removeClass('VWGPlaceholderHover')");
				objWriter.Write(">");
				RenderEditableContent(objWriter);
				objWriter.WriteEndTag("div");
			}
			else
			{
				// Each replacing control is rendered in list order, so the new element appears
				// between its two placeholders.
				foreach (Control objControl in mobjReplacingControls)
				{
					EditorControl objEditorControl = objControl as EditorControl;
					if (objEditorControl != null)
					{	
						// Nested placeholders go through RenderControl so they run their own
						// container logic; other editor controls use RenderEditor, and plain
						// controls use RenderControl.
						if (objEditorControl is ArticlePlaceHolderEditor)
						{
							objControl.RenderControl(objWriter);
						}
						else
						{
							objEditorControl.RenderEditor(objWriter);
						}
					}
					else
					{
						objControl.RenderControl(objWriter);
					}
				}
			}
		}

		/// <summary>
		/// Shows the "Click to add content here." prompt before insertion; otherwise it falls back
		/// to the base content rendering.
		/// </summary>
		protected override void RenderEditableContent(HtmlTextWriter objWriter)
		{
			if (mobjReplacingControls == null)
			{
				objWriter.Write("Click to add content here.");
			} 
			else
			{
				base.RenderContents(objWriter);
			}
		}

		/// <summary>
		/// Renders the element type options.
		/// </summary>
		/// <param name="objWriter">the html writer</param>
		protected override void RenderEditorContent(HtmlTextWriter objWriter)
		{
			// The header option is pre-checked, so submitting without changing the choice creates
			// a header.
			RenderEditorContentOption(objWriter, "header", "Header", true);
			RenderEditorContentOption(objWriter, "paragraph", "Paragraph", false);
			RenderEditorContentOption(objWriter, "code", "Code", false);
			RenderEditorContentOption(objWriter, "image", "Image", false);
			RenderEditorContentOption(objWriter, "download", "Download", false);
			RenderEditorContentOption(objWriter, "video", "Video", false);
		}

		/// <summary>
		/// The parameter shadows the field of the same name, and the parameter is the one passed to
		/// the Create calls. Returns null when the option key is missing, its value is null, or the
		/// value is not one of the six types. Example: with ClientID "ph1", the argument
		/// "ph1_option" = "code" leads to CreateCode.
		/// </summary>
		private ArticleElement CreateElement ( Dictionary<string, string> objArguments, ArticleElement mobjFollowingElement )
		{
			ArticleElement objArticleElement = null;
			// This key must match the radio button name written in RenderEditorContentOption.
			string strOptionNodeId = string.Format("{0}_option", this.ClientID);
			if (objArguments.ContainsKey(strOptionNodeId))
			{
				string strOption = objArguments[strOptionNodeId];
				if ( strOption != null)
				{
					switch (strOption)
					{						
						case "header":
							objArticleElement = mobjArticleContent.CreateHeader(mobjFollowingElement);
							break;						
						case "paragraph":
							objArticleElement = mobjArticleContent.CreateParagraph(mobjFollowingElement);
							break;
						case "code":
							objArticleElement = mobjArticleContent.CreateCode(mobjFollowingElement);
							break;
						case "image":
							objArticleElement = mobjArticleContent.CreateImage(mobjFollowingElement);
							break;
						case "download":
							objArticleElement = mobjArticleContent.CreateDownload(mobjFollowingElement);
							break;
						case "video":
							objArticleElement = mobjArticleContent.CreateVideo(mobjFollowingElement);
							break;
					}
				}
			}

			// The content is saved with the current user only when an element was actually
			// created.
			if (objArticleElement != null)
			{
				mobjArticleContent.Save(this.StorageControl.GetCurrentUser());
			}

			return objArticleElement;
		}

		/// <summary>
		/// Called when state changes are submited.
		/// </summary>
		/// <param name="objArguments">the arguments as string indexes attribute</param>
		protected override void SumbitChanges(Dictionary<string, string> objArguments)
		{
			// Base processing runs before the new element is created.
			base.SumbitChanges(objArguments);

			ArticleElement objArticleElement = null;
			
			objArticleElement = CreateElement(objArguments, mobjFollowingElement);

			if (objArticleElement != null)
			{				
				// A fresh list is made, so the controls from an earlier insert are no longer
				// rendered by this placeholder.
				mobjReplacingControls = new List<Control>();

				Control objPrefectionControl = new ArticlePlaceHolderEditor(mobjArticleContent, objArticleElement);
				// Example: a new element with Code "e5" gets a placeholder "e5_placeholder" and an
				// editing control "e5".
				objPrefectionControl.ID = string.Format("{0}_placeholder", objArticleElement.Code);
				this.Parent.Controls.Add(objPrefectionControl);
				mobjReplacingControls.Add(objPrefectionControl);

				Control objEditingControl = objArticleElement.CreateEditableControl();
				objEditingControl.ID = objArticleElement.Code;					
				this.Parent.Controls.Add(objEditingControl);					
				mobjReplacingControls.Add(objEditingControl);

				// The trailing placeholder keeps the original following element, so a later insert
				// from it still lands before that element.
				Control objPostfectionControl = new ArticlePlaceHolderEditor(mobjArticleContent, mobjFollowingElement);
				if (mobjFollowingElement != null)
				{
					objPostfectionControl.ID = string.Format("{0}_placeholder", mobjFollowingElement.Code);
				}
				else
				{
					objPostfectionControl.ID = "last_placeholder";
				}
				this.Parent.Controls.Add(objPostfectionControl);					
				mobjReplacingControls.Add(objPostfectionControl);
			}
		}
		#endregion
		
		#region Private Members
		/// <summary>
		/// Writes one radio input, then its label and a line break; every option shares one name,
		/// so only the selected value is submitted.
		/// </summary>
		private void RenderEditorContentOption( HtmlTextWriter objWriter, string strType, string strLabel, bool blnChecked)
		{
			objWriter.WriteBeginTag("input");
			objWriter.WriteAttribute("type", "radio");
			objWriter.WriteAttribute("value", strType);
			objWriter.WriteAttribute("name", this.ClientID + "_option");
			objWriter.WriteAttribute("id", this.ClientID + "_option");
			if (blnChecked)
			{
				objWriter.WriteAttribute("checked", "true");
			}
			objWriter.Write("/>");
			objWriter.Write(strLabel);
			objWriter.WriteFullBeginTag("br");			
		}

		#endregion
	}
}
