using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web.UI;

using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Control that renders its content either plainly or inside an in-place editor. It switches
	/// between view and editor markup through ASP.NET client callbacks: RaiseCallbackEvent parses
	/// the arguments, then GetCallbackResult renders the reply.
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:EditorControl runat=server></{0}:EditorControl>")]
	[ParseChildren(false)]
	public class EditorControl : System.Web.UI.WebControls.WebControl, ICallbackEventHandler
	{

		private StorageControl mobjStorageControl = null;

		/// <summary>
		/// Returns the results of a callback event that targets a control.
		/// </summary>
		/// <returns>
		/// The result of the callback.
		/// </returns>
		string ICallbackEventHandler.GetCallbackResult()
		{
			// Reads the arguments stored by RaiseCallbackEvent. If that was not called first, the
			// cast gives null and RenderCallback throws.
			var objBuffer = new StringWriter();
			var objWriter = new HtmlTextWriter(objBuffer);

			//Render callback
			RenderCallback(objWriter, (Dictionary<string, string>)mobjCallbackArguments);
			objWriter.Flush();
			return objBuffer.ToString();
		}

		/// <summary>
		/// Renders the callback.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="objArguments">The arguments.</param>
		protected virtual void RenderCallback(HtmlTextWriter objWriter, Dictionary<string, string> objArguments)
		{
			// A missing "action" entry throws KeyNotFoundException.
			switch (objArguments["action"])
			{
				case "cancel":
					{
						RenderEditableContainer(objWriter);
						return;
					}
				case "edit":
					{
						//Render editor
						RenderEditorContainer(objWriter, null);
						return;
					}
				case "submit":
					{
						//Submit changes
						try
						{
							// Any exception from submitting re-renders the editor with the
							// exception message instead of the view.
							SumbitChanges(objArguments);
						}
						catch (System.Exception objException)
						{
							//Render editor again with the error so the user is notified
							RenderEditorContainer(objWriter, objException.Message);
							return;
						}
						//Render view
						RenderEditableContainer(objWriter);
						return;
					}
				// Unknown actions render the view.
				default:
					{
						//Render view
						RenderEditableContainer(objWriter);
						return;
					}
			}
		}

		/// <summary>
		/// Sumbits the changes.
		/// </summary>
		/// <param name="objArguments">The arguments.</param>
		protected virtual void SumbitChanges(Dictionary<string, string> objArguments)
		{
		}


		/// <summary>
		/// Processes a callback event that targets a control.
		/// </summary>
		/// <param name="strArguments">A string that represents an event argument to pass to the event handler. </param>
		void ICallbackEventHandler.RaiseCallbackEvent(string strArguments)
		{

			// Parses "a=1&b=x%20y" into {a:"1", b:"x y"}. Parts without exactly one '=' are
			// dropped, so an '=' inside a value must arrive encoded.
			var objArguments = new Dictionary<string, string>();
			if (!string.IsNullOrEmpty(strArguments))
			{
				foreach (var strPart in strArguments.Split('&'))
				{
					var strParams = strPart.Split('=');
					if (strParams.Length == 2)
					{
						if (!objArguments.ContainsKey(strParams[0]))
						{
							objArguments[strParams[0]] = System.Web.HttpUtility.UrlDecode(strParams[1]);
						}
						else
						{
							// A repeated key joins its values with a comma. For example, "a=1&a=2"
							// gives "1,2".
							objArguments[strParams[0]] = string.Format("{0},{1}", objArguments[strParams[0]], strParams[1]);
						}
					}
				}
			}

			mobjCallbackArguments = objArguments;
		}

		/// <summary>
		/// Render this control to the output parameter specified.
		/// </summary>
		/// <param name="objWriter">The HTML writer to write out to </param>
		protected override void Render(HtmlTextWriter objWriter)
		{
			// When not editable, only the children are rendered, with no wrapper, handlers or
			// toolbar.
			if (IsEditable)
			{
				RenderEditableContainer(objWriter);
			}
			else
			{
				RenderContents(objWriter);
			}
		}

		/// <summary>
		/// Renders the editable container.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected virtual void RenderEditableContainer(HtmlTextWriter objWriter)
		{
			objWriter.WriteBeginTag("div");
			objWriter.WriteAttribute("style", "position:relative;z-index:1000;");
			objWriter.WriteAttribute("class", "VWGEditable");
			objWriter.WriteAttribute("kbeditor", "true");
			// A click anywhere in the container requests edit mode. Toolbar buttons that must not
			// do so stop propagation.
			objWriter.WriteAttribute("onclick", GetEditAction());

			// Both enter/leave and over/out pairs are bound. Adding or removing the same class
			// twice has no further effect.
			objWriter.WriteAttribute("onmouseenter", "$(this).addClass('VWGEditableHover')");
			objWriter.WriteAttribute("onmouseleave", "$(this).removeClass('VWGEditableHover')");

			objWriter.WriteAttribute("onmouseover", "$(this).addClass('VWGEditableHover')");
			objWriter.WriteAttribute("onmouseout", "$(this).removeClass('VWGEditableHover')");
			objWriter.Write(">");
			//Render Editable Content
			RenderEditableContent(objWriter);
			//Render Toolbar
			objWriter.WriteBeginTag("table");
			objWriter.WriteAttribute("class", "VWGEditableToolbar");
			objWriter.Write(">");
			objWriter.WriteBeginTag("tr");
			objWriter.Write(">");
			RenderEditableToolbarContent(objWriter);
			objWriter.WriteEndTag("tr");
			objWriter.WriteEndTag("table");
			objWriter.WriteEndTag("div");
		}

		/// <summary>
		/// Renders the editable toolbar content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected virtual void RenderEditableToolbarContent(HtmlTextWriter objWriter)
		{
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "edit.png"));
			objWriter.WriteAttribute("style", "height:24px;width:24px;cursor:pointer;");
			objWriter.WriteAttribute("title", "Edit");
			objWriter.WriteAttribute("valign", "absmiddle");
			// The edit image has no handler of its own; its click bubbles to the container's edit
			// action.
			objWriter.Write("/>");
			objWriter.WriteEndTag("td");
		}


		/// <summary>
		/// Renders the editable content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected virtual void RenderEditableContent(HtmlTextWriter objWriter)
		{
			RenderContents(objWriter);
		}

		/// <summary>
		/// Renders the editor.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		internal void RenderEditor(HtmlTextWriter objWriter)
		{
			RenderEditorContainer(objWriter, null);
		}

		/// <summary>
		/// Renders the editor.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="strError">The error of the last submit, shown above the editor, or null.</param>
		private void RenderEditorContainer(HtmlTextWriter objWriter, string strError)
		{
			objWriter.WriteBeginTag("div");
			objWriter.WriteAttribute("style", "position:relative;");
			objWriter.WriteAttribute("class", "VWGEditor");
			objWriter.WriteAttribute("kbeditor", "true");
			objWriter.Write(">");
			// Null means no error box. An empty string still renders an empty one.
			if (strError != null)
			{
				objWriter.WriteBeginTag("div");
				objWriter.WriteAttribute("class", "VWGError");
				objWriter.Write(">");
				// Encoded so exception text cannot add markup.
				objWriter.WriteEncodedText(strError);
				objWriter.WriteEndTag("div");
			}
			//Render Toolbar
			objWriter.WriteBeginTag("table");
			objWriter.WriteAttribute("class", "VWGEditorToolbar");
			objWriter.Write(">");

			// Custom toolbar cells come first, so Submit and Cancel are always the last two
			// buttons.
			objWriter.WriteBeginTag("tr");
			objWriter.Write(">");
			//Render toolbar
			RenderEditorToolbarContent(objWriter);
			//Render Default toolbar buttons
			RenderEditorToolbarDefaultContent(objWriter);
			objWriter.WriteEndTag("tr");
			objWriter.WriteEndTag("table");
			//Render content
			objWriter.WriteBeginTag("div");
			objWriter.Write(">");
			RenderEditorContent(objWriter);
			objWriter.WriteEndTag("div");
			objWriter.WriteEndTag("div");
		}

		/// <summary>
		/// Renders the editor toolbar default content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		private void RenderEditorToolbarDefaultContent(HtmlTextWriter objWriter)
		{
			//Render Submit
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "submit.png"));
			objWriter.WriteAttribute("onclick", GetSubmitAction());
			objWriter.WriteAttribute("style", "height:24px;width:24px;cursor:pointer;");
			objWriter.WriteAttribute("title", "Submit");
			objWriter.WriteAttribute("valign", "absmiddle");
			objWriter.Write("/>");
			objWriter.WriteEndTag("td");

			//Render Cancel
			objWriter.WriteBeginTag("td");
			objWriter.WriteAttribute("valign", "center");
			objWriter.Write(">");
			objWriter.WriteBeginTag("img");
			objWriter.WriteAttribute("src", StorageView.GetImageResourceUrl(this, "cancel.png"));
			objWriter.WriteAttribute("onclick", GetCancelAction());
			objWriter.WriteAttribute("title", "Cancel");
			objWriter.WriteAttribute("valign", "absmiddle");
			objWriter.WriteAttribute("style", "height:24px;width:24px;cursor:pointer;");
			objWriter.Write("/>");
			objWriter.WriteEndTag("td");
		}


		/// <summary>
		/// Renders the editor toolbar content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected virtual void RenderEditorToolbarContent(HtmlTextWriter objWriter)
		{
		}

		/// <summary>
		/// Renders the editor content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected virtual void RenderEditorContent(HtmlTextWriter objWriter)
		{
			RenderContents(objWriter);
		}

		/// <summary>
		/// Gets the edit action.
		/// </summary>
		/// <returns></returns>
		protected string GetEditAction()
		{
			// Arguments are: the client argument expression, the client callback, the context, and
			// false for a synchronous call.
			return this.Page.ClientScript.GetCallbackEventReference(
			this,
			"$.KBEditorArguments(this,'edit')",
			"$.KBEditorCallback",
			"$.KBEditorContext(this)",
			false);
		}

		/// <summary>
		/// Gets the instruction action.
		/// </summary>
		/// <returns></returns>
		protected string GetInstructionAction(string strAction)
		{
			// strAction is placed inside a JavaScript string literal unescaped. Callers pass fixed
			// action names without quotes.
			return this.Page.ClientScript.GetCallbackEventReference(
			this,
			string.Format("$.KBEditorArguments(this,'{0}')", strAction),
			"$.KBEditorInstructionCallback",
			"$.KBEditorContext(this)",
			false);
		}

		/// <summary>
		/// Gets the submit action.
		/// </summary>
		/// <returns></returns>
		private string GetSubmitAction()
		{
			return this.Page.ClientScript.GetCallbackEventReference(
			this,
			"$.KBEditorArguments(this,'submit')",
			"$.KBEditorCallback",
			"$.KBEditorContext(this)",
			false);
		}

		/// <summary>
		/// Gets the cancel action.
		/// </summary>
		/// <returns></returns>
		private string GetCancelAction()
		{
			return this.Page.ClientScript.GetCallbackEventReference(
			this,
			"$.KBEditorArguments(this,'cancel')",
			"$.KBEditorCallback",
			"$.KBEditorContext(this)",
			false);
		}

		/// <summary>
		/// Gets the storage control from parent.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		/// <returns></returns>
		private StorageControl GetStorageControlFromParent(Control objControl)
		{
			// Walks up the Parent chain and returns null at the root.
			if (objControl != null)
			{
				if (objControl is StorageControl)
				{
					return(StorageControl)objControl;
				}
				else
				{
					return GetStorageControlFromParent(objControl.Parent);
				}
			}
			return null;
		}
		

		protected StorageControl StorageControl
		{
			get
			{
				// A found control is cached. A miss is not cached, so every later access searches
				// again and throws.
				if (mobjStorageControl == null)
				{
					mobjStorageControl = GetStorageControlFromParent(this.Parent);
				}
				if (mobjStorageControl == null)
				{
					throw new Exception("EditorControl controls must be with in a storage control.");
				}
				return mobjStorageControl;
			}
		}


		protected StorageManagerControl StorageManager
		{
			get
			{
				return StorageControl.StorageManager;
			}
		}

		protected ArticleAuthor GetCurrentUser()
		{
			return StorageControl.GetCurrentUser();
		}

		/// <summary>
		/// Gets if is editable.
		/// </summary>
		/// <value>
		/// The edit mode value.
		/// </value>
		protected bool IsEditable
		{
			get
			{
				// Editing needs the storage control to be editable and not read-only.
				return StorageControl.IsEditable && !IsReadOnly;
			}
		}

		/// <summary>
		/// Gets if readonly.
		/// </summary>
		/// <value>
		/// The read only value.
		/// </value>
		protected bool IsReadOnly
		{
			get
			{
				return StorageControl.IsReadOnly;
			}
		}

		/// <summary>
		/// The CallbackArguments.
		/// </summary>
		private object mobjCallbackArguments = null;
	}
}
