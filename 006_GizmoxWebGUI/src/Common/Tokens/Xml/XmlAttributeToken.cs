using System;
using System.IO;
using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Xsl;

namespace Gizmox.WebGUI.Common.Tokens.Xml
{
	/// <summary>
	/// Xml Attribute token is an attribute inside an Xml tag.
	/// </summary>
	public class XmlAttributeToken : Token
	{
		/// <summary>
		///  Underlying token reader which is accessible in read-only mode for "sub tokenizing"
		/// </summary>
		private TokenReader mobjTokenReader = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objContext"></param>
		/// <param name="enmType"></param>
		/// <param name="strContent"></param>
		internal XmlAttributeToken(TokenContext objContext, TokenType enmType, string strContent)
			: base(objContext, enmType, strContent)
		{
		}

		/// <summary>
		/// Sub tokens
		/// </summary>
		public override TokenReader SubTokens
		{
			// The reader is created on first access over the attribute content, and the same
			// instance is returned on every later access.
			get
			{
				//Check if token reader wasnt created
				if (mobjTokenReader == null)
				{
					//Create token reader to enable parsing of attribute content. 
					mobjTokenReader = new TokenReader(this.Context, new StringReader(this.Content));
				}

				//Return result
				return mobjTokenReader;
			}
		}
	}
}
