using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Xsl;
using Gizmox.WebGUI.Common.Tokens.Xml;

namespace Gizmox.WebGUI.Common.Tokens.Xslt
{
	/// <summary>
	/// Represents a name attribute in an xslt file
	/// </summary>
	public class XsltNameAttributeToken : Gizmox.WebGUI.Common.Tokens.Xml.XmlAttributeToken
	{
		/// <summary>
		/// Underlying token reader 
		/// </summary>
		private TokenReader mobjTokenReader = null;

		/// <summary>
		/// The type of the token used for the attribute content.
		/// </summary>
		private TokenType menmType = TokenType.XmlAttributeValue;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objContext"></param>
		/// <param name="enmType"></param>
		/// <param name="strContent"></param>
		internal XsltNameAttributeToken(TokenContext objContext, TokenType enmType, string strContent)
			: base(objContext, TokenType.XmlAttributeValue, strContent)
		{
			//Store the expected type
			this.menmType = enmType;
		}

		/// <summary>
		/// Sub tokens
		/// </summary>
		public override TokenReader SubTokens
		{
			// This reader field is separate from the base class's private one. The base
			// constructor always receives XmlAttributeValue, and the type passed in is used only
			// here, to tokenize the attribute content.
			get
			{
				//Check if token reader wasnt created
				if (mobjTokenReader == null)
				{
					//Create token reader to enable parsing of attribute content. 
					mobjTokenReader = new Gizmox.WebGUI.Common.Tokens.Xml.XmlAttributeContentTokenReader(this.Context, this.Content, this.menmType);
				}

				//Return result
				return mobjTokenReader;
			}
		}
	}
}
