using System.IO;
using Gizmox.WebGUI.Common.Tokens.Xml;
using Gizmox.WebGUI.Common.Tokens.JS;

namespace Gizmox.WebGUI.Common.Tokens.Xslt
{
	/// <summary>
	/// Reads XSLT into XML tokens, where the names of templates, called templates and template
	/// params, the $references of select and test expressions, class names and on* scripts are
	/// read further.
	/// </summary>
	public class XsltTokenReader : XmlTokenReader
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XsltTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="objSource">The source.</param>
		public XsltTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
		{
		}

		/// <summary>
		/// Adds the tokens of an attribute value.
		/// </summary>
		protected override void AddAttributeValue(string strTagName, string strAttributeName, string strValue)
		{
			switch (strAttributeName)
			{
				case "name":
					switch (strTagName)
					{
						case "xsl:template":
							Add(new XsltNameAttributeToken(this.Context, TokenType.XsltTemplateDefinition, strValue));
							return;
						case "xsl:call-template":
							Add(new XsltNameAttributeToken(this.Context, TokenType.XsltTemplateReference, strValue));
							return;
						case "xsl:param":
							Add(new XsltNameAttributeToken(this.Context, TokenType.XsltParamDefinition, strValue));
							return;
					}
					break;
				case "select":
				case "test":
					Add(new XsltNameAttributeToken(this.Context, TokenType.Text, strValue));
					return;
				case "class":
					Add(new XsltNameAttributeToken(this.Context, TokenType.CssClassReference, strValue));
					return;
			}

			if (strAttributeName.StartsWith("on") && strValue.Length > 1 && (strValue[0] == '"' || strValue[0] == '\''))
			{
				// The script between the quotes is read as JavaScript.
				string strScript = strValue.Substring(1, strValue.Length - 2);
				Add(TokenType.Text, strValue.Substring(0, 1));
				Add(new Token(this.Context, TokenType.XmlAttributeValue, strScript, new JSTokenReader(this.Context, new StringReader(strScript))));
				Add(TokenType.Text, strValue.Substring(strValue.Length - 1));
				return;
			}

			base.AddAttributeValue(strTagName, strAttributeName, strValue);
		}

		/// <summary>
		/// Content between XSLT tags is read with formated references.
		/// </summary>
		protected override TokenReader CreateContentReader(string strTagName, string strContent)
		{
			return new XsltContentTokenReader(this.Context, strContent);
		}
	}
}
