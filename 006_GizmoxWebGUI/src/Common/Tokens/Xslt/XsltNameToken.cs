using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Xsl;
using Gizmox.WebGUI.Common.Tokens.Xml;

namespace Gizmox.WebGUI.Common.Tokens.Xslt
{
	/// <summary>
	/// Represents an Xslt name
	/// </summary>
	public class XsltNameToken : Gizmox.WebGUI.Common.Tokens.Xml.XmlAttributeToken
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objContext"></param>
		/// <param name="enmType"></param>
		/// <param name="strContent"></param>
		internal XsltNameToken(TokenContext objContext, TokenType enmType, string strContent)
			: base(objContext, enmType, strContent)
		{
		}

		/// <summary>
		/// Sub tokens
		/// </summary>
		public override TokenReader SubTokens
		{
			get
			{
				// Names are never split into sub tokens. Callers of SubTokens get null here, not
				// an empty reader.
				return null;
			}
		}
	}
}
