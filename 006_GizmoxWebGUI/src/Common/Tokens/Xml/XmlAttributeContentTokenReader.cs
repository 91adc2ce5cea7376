using System.IO;

namespace Gizmox.WebGUI.Common.Tokens.Xml
{
	/// <summary>
	/// Reads an attribute value: each name in it is a token of the given type, each $name an
	/// XsltMemberReference (the "$" itself is text), the rest text.
	/// </summary>
	public class XmlAttributeContentTokenReader : TokenReader
	{
		private readonly TokenType menmType;

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlAttributeContentTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="strSource">The attribute value.</param>
		/// <param name="enmType">The type of the names in the value.</param>
		public XmlAttributeContentTokenReader(TokenContext objTokenContext, string strSource, TokenType enmType) : base(objTokenContext, new StringReader(strSource))
		{
			menmType = enmType;
		}

		/// <summary>
		/// Reads the next token.
		/// </summary>
		protected override void ReadTokens()
		{
			if (Peek(0) == '$' && XmlTokenReader.IsNameChar(Peek(1)))
			{
				Add(TokenType.Text, Next(1));
				Add(TokenType.XsltMemberReference, NextWhile(XmlTokenReader.IsNameChar));
			}
			else if (XmlTokenReader.IsNameChar(Peek(0)))
			{
				Add(menmType, NextWhile(XmlTokenReader.IsNameChar));
			}
			else
			{
				Add(TokenType.Text, Next(1) + NextWhile(delegate(char chr) { return !XmlTokenReader.IsNameChar(chr) && chr != '$'; }));
			}
		}
	}
}
