/*
 * Renders a code snippet. Language picks a highlighter; Render writes that highlighter's HTML in a
 * div with line numbers and alternating rows. When no highlighter applies, it writes the
 * HTML-encoded code inside a pre block.
 */
using System;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using Gizmox.WebGUI.Forms.KB.Engine.Code;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Summary description for CodeView.
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:CodeView runat=server></{0}:CodeView>")]
	public class CodeView : WebControl
	{
		#region Private Fields

		private string mstrCode;
		private string mstrLanguage;

		#endregion

		#region Protected Methods

		protected override void Render(HtmlTextWriter writer)
		{
			string strCode = this.Code;
			SourceFormat objSourceFormat = this.GetSourceFormat();

			if (objSourceFormat != null)
			{
				writer.WriteBeginTag("div");
				writer.Write(">");
				// The style sheet is not embedded in the output, so the highlighter's styles have
				// to come from the page.
				objSourceFormat.Alternate = true;
				objSourceFormat.EmbedStyleSheet = false;
				objSourceFormat.LineNumbers = true;
				writer.Write(objSourceFormat.FormatCode(strCode));
				writer.WriteEndTag("div");
			}
			else
			{
				writer.WriteBeginTag("pre");
				writer.Write(">");
				writer.Write(System.Web.HttpUtility.HtmlEncode(strCode));
				writer.WriteEndTag("pre");
			}
		}
		
		
		#endregion

		#region Private Methods

		/// <summary>
		/// Matches the lowercased language against fixed aliases; a language mapped to null, or not
		/// listed at all, falls back to the plain pre output in Render.
		/// </summary>
		private SourceFormat GetSourceFormat() 
		{
			switch (mstrLanguage) 
			{
				case "actionscript3":
				case "as3":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "shell":
				case "bash":
					StorageControl.RegisterScript(this.Page, "shBrushAS3.js");
					break;
				case "coldfusion":
				case "cf":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "cpp":
				case "c":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "c#":
				case "c-sharp":
				case "csharp":
					return new CSharpFormat();
				case "css":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "delphi":
				case "pascal":
				case "pas":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "diff":
				case "patch":
					return null;
				case "erl":
				case "erlang":
					return null;
				case "groovy":
					return null;
				case "java":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "javafx":
				case "jfx":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.CSharpFormat();
				case "js":
				case "jscript":
				case "javascript":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.JavaScriptFormat();
				case "perl":
				case "pl":
					return null;
				case "php":
					return null;
				case "text":
				case "plain":
					return null;
				case "powershell":
				case "ps":
					return null;
				case "py":
				case "python":
					return null;
				case "ruby":
				case "rails":
				case "ror":
				case "rb":
					return null;
				case "scala":
					return null;
				case "sql":
					return new TsqlFormat();
				case "vb":
				case "vbnet":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.VisualBasicFormat();
				case "xml":
				case "xhtml":
				case "xslt":
				case "html":
					return new Gizmox.WebGUI.Forms.KB.Engine.Code.HtmlFormat();
			}

			return null;
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Raw source text; Render either formats it or HTML-encodes it, so it is stored unescaped.
		/// </summary>
		public string Code
		{
			get { return mstrCode; }
			set { mstrCode = value; }
		}

		/// <summary>
		/// Lowercased on set so "CSharp" and "csharp" reach the same switch case; null and empty
		/// are stored as given and select no highlighter.
		/// </summary>
		public string Language
		{
			get { return mstrLanguage; }
			set 
			{
				if (!string.IsNullOrEmpty(value))
				{
					mstrLanguage = value.ToLowerInvariant();
				}
				else
				{
					mstrLanguage = value;
				}
			}
		}

		
		#endregion
	}
}
