using System;
using System.IO;

namespace Gizmox.WebGUI.Common.Tokens.Xml
{
	/// <summary>
	/// Reads XML into tokens: tags with their names and attributes, content between tags,
	/// comments, document types and processing instructions.
	/// </summary>
	public class XmlTokenReader : TokenReader
	{
		/// <summary>
		/// The name of the element whose content is read as a whole (see IsRawContent), or null.
		/// </summary>
		private string mstrRawContentTag = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="objSource">The source.</param>
		public XmlTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
		{
		}

		/// <summary>
		/// Reads the next tokens.
		/// </summary>
		protected override void ReadTokens()
		{
			if (mstrRawContentTag != null)
			{
				string strTag = mstrRawContentTag;
				mstrRawContentTag = null;
				AddContent(strTag, NextUntilIgnoreCase("</" + strTag));
			}
			else if (IsNext("<!--"))
			{
				// The delimiters are tokens of their own, so the comment text ("/// ..." for
				// documentation) is a token by itself.
				Add(TokenType.Comment, Next(4));
				Add(TokenType.Comment, NextUntil("-->", false));
				Add(TokenType.Comment, Next(3));
			}
			else if (IsNext("<![CDATA["))
			{
				Add(TokenType.XmlTagContent, NextUntil("]]>", true));
			}
			else if (IsNext("<!"))
			{
				Add(TokenType.XmlDocType, NextUntil(">", true));
			}
			else if (IsNext("<?"))
			{
				Add(TokenType.XmlProcessingInstruction, NextUntil("?>", true));
			}
			else if (IsNext("</"))
			{
				Add(TokenType.XmlCloseTag, Next(2));
				Add(TokenType.XmlTagName, NextWhile(IsNameChar));
				Add(TokenType.Text, NextWhile(delegate(char chr) { return chr != '>' && chr != '<'; }));
				Add(TokenType.XmlCloseTagEnd, IsNext(">") ? Next(1) : string.Empty);
			}
			else if (Peek(0) == '<' && IsNameChar(Peek(1)))
			{
				ReadOpenTag();
			}
			else
			{
				AddContent(null, Next(1) + NextWhile(delegate(char chr) { return chr != '<'; }));
			}
		}

		/// <summary>
		/// Reads a start tag with its attributes.
		/// </summary>
		private void ReadOpenTag()
		{
			Add(TokenType.XmlOpenTag, Next(1));
			string strTagName = NextWhile(IsNameChar);
			Add(TokenType.XmlTagName, strTagName);
			while (!this.IsEnd)
			{
				if (char.IsWhiteSpace(Peek(0)))
				{
					Add(TokenType.Text, NextWhile(char.IsWhiteSpace));
				}
				else if (IsNext("/>"))
				{
					Add(TokenType.XmlFullOpenTagEnd, Next(2));
					return;
				}
				else if (Peek(0) == '>')
				{
					Add(TokenType.XmlOpenTagEnd, Next(1));
					if (IsRawContent(strTagName))
					{
						mstrRawContentTag = strTagName;
					}
					return;
				}
				else if (Peek(0) == '<')
				{
					return;
				}
				else if (IsNameChar(Peek(0)))
				{
					string strAttributeName = NextWhile(IsNameChar);
					Add(TokenType.XmlAttributeName, strAttributeName);
					Add(TokenType.Text, NextWhile(char.IsWhiteSpace));
					if (Peek(0) == '=')
					{
						Add(TokenType.XmlArrtibuteEqulSign, Next(1));
						Add(TokenType.Text, NextWhile(char.IsWhiteSpace));
						char chrQuote = Peek(0);
						string strValue = (chrQuote == '"' || chrQuote == '\'') ?
							Next(1) + NextUntil(chrQuote.ToString(), true) :
							NextWhile(delegate(char chr) { return !char.IsWhiteSpace(chr) && chr != '>'; });
						AddAttributeValue(strTagName, strAttributeName, strValue);
					}
				}
				else
				{
					Add(TokenType.Text, Next(1));
				}
			}
		}

		/// <summary>
		/// Adds the tokens of an attribute value (given with its quotes).
		/// </summary>
		/// <param name="strTagName">The name of the tag.</param>
		/// <param name="strAttributeName">The name of the attribute.</param>
		/// <param name="strValue">The value with its quotes.</param>
		protected virtual void AddAttributeValue(string strTagName, string strAttributeName, string strValue)
		{
			Add(new XmlAttributeToken(this.Context, TokenType.XmlAttributeValue, strValue));
		}

		/// <summary>
		/// Adds a content token, read further by CreateContentReader.
		/// </summary>
		private void AddContent(string strTagName, string strContent)
		{
			Add(new Token(this.Context, TokenType.XmlTagContent, strContent, CreateContentReader(strTagName, strContent)));
		}

		/// <summary>
		/// Creates the reader for content between tags.
		/// </summary>
		/// <param name="strTagName">The element whose content is read as a whole, else null.</param>
		/// <param name="strContent">The content.</param>
		protected virtual TokenReader CreateContentReader(string strTagName, string strContent)
		{
			return new XmlContentTokenReader(this.Context, strContent);
		}

		/// <summary>
		/// Gets whether an element's content is read as a whole, up to its end tag.
		/// </summary>
		protected virtual bool IsRawContent(string strTagName)
		{
			return false;
		}

		/// <summary>
		/// Characters of tag and attribute names.
		/// </summary>
		internal static bool IsNameChar(char chrChar)
		{
			return IsWordChar(chrChar) || chrChar == ':' || chrChar == '-' || chrChar == '.';
		}
	}
}
