using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Common.Tokens.Css
{
	/// <summary>
	/// Reads a style sheet into tokens: comments (also "//" line comments outside rules, which
	/// carry the "///" documentation), selectors, blocks, style names and values.
	/// </summary>
	public class CssTokenReader : TokenReader
	{
		/// <summary>
		/// The parts of a selector: a place holder, a class, an id or an element name.
		/// </summary>
		private static readonly Regex mobjSelectorExp = new Regex(@"(?'holder'\[\w+\.[\w.]+\])|\.(?'class'[\w-]+)|(?'id'#[\w-]+)|(?<![:\w-])(?'element'[A-Za-z][\w-]*)");

		/// <summary>
		/// Whether the reader is inside a rule's block.
		/// </summary>
		private bool mblnInBlock = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="CssTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="objSource">The source.</param>
		public CssTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
		{
		}

		/// <summary>
		/// Reads the next tokens.
		/// </summary>
		protected override void ReadTokens()
		{
			char chrChar = Peek(0);
			if (char.IsWhiteSpace(chrChar))
			{
				Add(TokenType.Text, NextWhile(char.IsWhiteSpace));
			}
			else if (IsNext("/*"))
			{
				Add(TokenType.Comment, NextUntil("*/", true));
			}
			else if (IsNext("//") && !mblnInBlock)
			{
				Add(TokenType.Comment, NextWhile(delegate(char chr) { return chr != '\n' && chr != '\r'; }));
			}
			else if (chrChar == '{')
			{
				mblnInBlock = true;
				Add(TokenType.CssStartBlock, Next(1));
			}
			else if (chrChar == '}')
			{
				mblnInBlock = false;
				Add(TokenType.CssEndBlock, Next(1));
			}
			else if (mblnInBlock)
			{
				ReadStyle();
			}
			else
			{
				ReadSelector(NextWhile(delegate(char chr) { return chr != '{' && chr != '}'; }));
			}
		}

		/// <summary>
		/// Reads "name: value;" inside a block.
		/// </summary>
		private void ReadStyle()
		{
			string strName = NextWhile(delegate(char chr) { return chr != ':' && chr != ';' && chr != '}' && !char.IsWhiteSpace(chr); });
			if (strName.Length > 0)
			{
				Add(TokenType.CssStyleName, strName);
			}
			Add(TokenType.Text, NextWhile(char.IsWhiteSpace));
			if (Peek(0) == ':')
			{
				Add(TokenType.Text, Next(1) + NextWhile(char.IsWhiteSpace));
				string strValue = NextWhile(delegate(char chr) { return chr != ';' && chr != '}'; });
				Add(new CssValueToken(this.Context, TokenType.CssStyleValue, strValue));
			}
			if (Peek(0) == ';')
			{
				Add(TokenType.Text, Next(1));
			}
		}

		/// <summary>
		/// Adds the tokens of a selector text; in each comma separated selector the last class is
		/// the class defined, earlier ones are references.
		/// </summary>
		private void ReadSelector(string strSelector)
		{
			int intPosition = 0;
			foreach (string strPart in strSelector.Split(','))
			{
				if (intPosition > 0)
				{
					Add(TokenType.Text, ",");
				}
				intPosition++;

				MatchCollection objMatches = mobjSelectorExp.Matches(strPart);
				int intLastClass = -1;
				for (int intIndex = 0; intIndex < objMatches.Count; intIndex++)
				{
					if (objMatches[intIndex].Groups["class"].Success)
					{
						intLastClass = intIndex;
					}
				}

				int intDone = 0;
				for (int intIndex = 0; intIndex < objMatches.Count; intIndex++)
				{
					Match objMatch = objMatches[intIndex];
					Add(TokenType.Text, strPart.Substring(intDone, objMatch.Index - intDone));
					if (objMatch.Groups["class"].Success)
					{
						Add(TokenType.Text, ".");
						Add(intIndex == intLastClass ? TokenType.CssClassDefinition : TokenType.CssClassReference, objMatch.Groups["class"].Value);
					}
					else if (objMatch.Groups["id"].Success)
					{
						Add(TokenType.CssIDSelector, objMatch.Value);
					}
					else if (objMatch.Groups["element"].Success)
					{
						Add(TokenType.CssIdentifier, objMatch.Value);
					}
					else
					{
						Add(new Token(this.Context, TokenType.Text, objMatch.Value, new TokenReader(this.Context, new StringReader(objMatch.Value))));
					}
					intDone = objMatch.Index + objMatch.Length;
				}
				Add(TokenType.Text, strPart.Substring(intDone));
			}
		}
	}
}
