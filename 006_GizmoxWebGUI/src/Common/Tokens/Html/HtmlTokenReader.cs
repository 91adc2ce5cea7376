using System.IO;
using Gizmox.WebGUI.Common.Tokens.Xml;
using Gizmox.WebGUI.Common.Tokens.JS;
using Gizmox.WebGUI.Common.Tokens.Css;

namespace Gizmox.WebGUI.Common.Tokens.Html
{
	/// <summary>
	/// Reads HTML into XML tokens; the content of script and style elements is read as
	/// JavaScript and as style sheet.
	/// </summary>
	public class HtmlTokenReader : XmlTokenReader
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HtmlTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="objSource">The source.</param>
		public HtmlTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
		{
		}

		/// <summary>
		/// Script and style elements hold other languages.
		/// </summary>
		protected override bool IsRawContent(string strTagName)
		{
			strTagName = strTagName.ToLowerInvariant();
			return strTagName == "script" || strTagName == "style";
		}

		/// <summary>
		/// Creates the reader for the content of a script or style element, or of text.
		/// </summary>
		protected override TokenReader CreateContentReader(string strTagName, string strContent)
		{
			switch (strTagName == null ? null : strTagName.ToLowerInvariant())
			{
				case "script":
					return new JSTokenReader(this.Context, new StringReader(strContent));
				case "style":
					return new CssTokenReader(this.Context, new StringReader(strContent));
			}
			return base.CreateContentReader(strTagName, strContent);
		}
	}
}
