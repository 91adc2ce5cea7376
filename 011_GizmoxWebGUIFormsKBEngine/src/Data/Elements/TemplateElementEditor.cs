/*
 * Edits a template element in place: the toolbar offers a drop-down of the ten known template
 * codes and the body a one-line text box for the template's parameter. On submit the posted code
 * and parameter are written back to the element, which is then saved under the current user. Any
 * exception raised there is caught by the base callback handling, which re-renders the editor with
 * the message.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
	public class TemplateElementEditor : ArticleElementEditor
	{
		public TemplateElementEditor(TemplateElement objTemplateElement)
			: base(objTemplateElement)
		{
		}

		protected override void SumbitChanges(Dictionary<string, string> objArguments)
		{
			base.SumbitChanges(objArguments);
			// The template code is applied before the parameter because SetParameter picks how to
			// store the text from the current Template. A parameter posted for any code other than
			// MsgBox or MsgNewSectionsAddedSoon is dropped.
			if (objArguments.ContainsKey( "kb_field_template"))
			{
				TemplateElement.Template = objArguments["kb_field_template"];
			}
			if (objArguments.ContainsKey("kb_field_template_text"))
			{
				TemplateElement.SetParameter(objArguments["kb_field_template_text"]);
			}

			TemplateElement.Save(StorageControl.GetCurrentUser());
		}

		/// <summary>
		/// Renders the editor content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected override void RenderEditorContent(System.Web.UI.HtmlTextWriter objWriter)
		{
			objWriter.WriteBeginTag("textarea");
			objWriter.WriteAttribute("id", "kb_field_template_text");
			objWriter.WriteAttribute("style", "width:100%;border:none;");
			objWriter.WriteAttribute("rows", "1");
			// Only MsgBox and MsgNewSectionsAddedSoon take a parameter. For the other codes the
			// box is disabled and shows the template's fixed text.
			if( !TemplateElement.HasParameters())
			{
				objWriter.WriteAttribute("disabled", "disabled");
			}
			objWriter.Write(">");
			// For MsgNewSectionsAddedSoon, stored Text "NewFooTemplate" shows here as "Foo": the
			// first three characters are cut and "Template" is removed. SetParameter turns "Foo"
			// back into "NewFooTemplate".
			objWriter.WriteEncodedText(TemplateElement.GetParameter());
			objWriter.WriteEndTag("textarea");

		}


		/// <summary>
		/// Renders the editor toolbar content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected override void RenderEditorToolbarContent(System.Web.UI.HtmlTextWriter objWriter)
		{
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("select");
			objWriter.WriteAttribute("id", "kb_field_template");
			objWriter.WriteAttribute("style", "width:550px;");
			objWriter.WriteAttribute("onchange", "OnChangeTemplate(this);");
			objWriter.Write(">");
			RenderEditorContentTemplateOption(objWriter, "MsgBeingWorkedOn");
			RenderEditorContentTemplateOption(objWriter, "MsgBox");
			RenderEditorContentTemplateOption(objWriter, "MsgInaccurate");
			RenderEditorContentTemplateOption(objWriter, "MsgInappropriate");
			RenderEditorContentTemplateOption(objWriter, "MsgNeedsCSharpcode");
			RenderEditorContentTemplateOption(objWriter, "MsgNeedsVB.NETcode");
			RenderEditorContentTemplateOption(objWriter, "MsgNeedsWork");
			RenderEditorContentTemplateOption(objWriter, "MsgRequiresContent");
			RenderEditorContentTemplateOption(objWriter, "MsgSectionNeedsWork");
			RenderEditorContentTemplateOption(objWriter, "MsgNewSectionsAddedSoon");
			objWriter.WriteEndTag("select");
			objWriter.WriteEndTag("td");
		}

		private void RenderEditorContentTemplateOption(System.Web.UI.HtmlTextWriter objWriter, string strCode)
		{
			String strText = TemplateElement.GetText(strCode);
			// Matching ignores case, so a stored code "msgbox" still selects the MsgBox option. If
			// no code matches, no option is marked.
			bool blnIsSelected = strCode.ToLowerInvariant() == TemplateElement.Template.ToLowerInvariant();
			objWriter.WriteBeginTag("option");
			objWriter.WriteAttribute("value", strCode);
			if (blnIsSelected)
			{
				objWriter.WriteAttribute("selected", "true");
			}
			objWriter.Write(">");
			objWriter.Write(strText);
			objWriter.WriteEndTag("option");

		}

		protected TemplateElement TemplateElement
		{
			get
			{
				// The cast holds because the only constructor takes a TemplateElement.
				return (TemplateElement)ArticleElement;
			}
		}
	}
}
