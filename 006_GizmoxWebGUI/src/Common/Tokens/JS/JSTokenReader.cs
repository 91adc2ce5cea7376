using System;
using System.IO;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Common.Tokens.JS
{
	/// <summary>
	/// Reads JavaScript into tokens: comments, strings, keywords, identifiers, function names and
	/// arguments, and braces. Every brace block is read in a context inside the outer one.
	/// </summary>
	public class JSTokenReader : TokenReader
	{
		#region Members

		private static readonly List<string> mobjKeywords = new List<string>(new string[] {
			"break", "case", "catch", "continue", "default", "delete", "do", "else", "false", "finally",
			"for", "function", "if", "in", "instanceof", "new", "null", "return", "switch", "this",
			"throw", "true", "try", "typeof", "var", "void", "while", "with", "undefined" });

		/// <summary>
		/// 1 after "function", 2 inside its argument list, 3 after the list.
		/// </summary>
		private int mintFunctionState = 0;

		/// <summary>
		/// The last token that was not white space or a comment, to tell a regular expression from a division.
		/// </summary>
		private string mstrLastSignificant = string.Empty;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="JSTokenReader"/> class.
		/// </summary>
		/// <param name="objTokenContext">The context of the tokenization process.</param>
		/// <param name="objSource">The source.</param>
		public JSTokenReader(TokenContext objTokenContext, TextReader objSource) : base(objTokenContext, objSource)
		{
		}

		/// <summary>
		/// Reads the next token.
		/// </summary>
		protected override void ReadTokens()
		{
			char chrChar = Peek(0);
			if (char.IsWhiteSpace(chrChar))
			{
				Add(TokenType.Text, NextWhile(char.IsWhiteSpace));
				return;
			}
			if (IsNext("//"))
			{
				Add(TokenType.Comment, NextWhile(delegate(char chr) { return chr != '\n' && chr != '\r'; }));
				return;
			}
			if (IsNext("/*"))
			{
				Add(TokenType.Comment, NextUntil("*/", true));
				return;
			}

			Token objToken = null;
			if (chrChar == '"' || chrChar == '\'' || (chrChar == '/' && IsRegexAllowed()))
			{
				objToken = Add(TokenType.JsString, NextLiteral(chrChar));
			}
			else if (IsWordChar(chrChar) || chrChar == '$')
			{
				string strWord = NextWhile(delegate(char chr) { return IsWordChar(chr) || chr == '$'; });
				objToken = Add(GetWordType(strWord), strWord);
			}
			else if (chrChar == '{')
			{
				objToken = Add(TokenType.JsStartFunctionBlock, Next(1));
				this.Context = new TokenContext(this.Context);
				mintFunctionState = 0;
			}
			else if (chrChar == '}')
			{
				if (this.Context.Parent != null)
				{
					this.Context = this.Context.Parent;
				}
				objToken = Add(TokenType.JsEndFunctionBlock, Next(1));
			}
			else
			{
				if (chrChar == '(' && mintFunctionState == 1)
				{
					mintFunctionState = 2;
				}
				else if (chrChar == ')' && mintFunctionState == 2)
				{
					mintFunctionState = 3;
				}
				objToken = Add(TokenType.Text, Next(1));
			}
			mstrLastSignificant = objToken.Content;
		}

		/// <summary>
		/// Returns the type of a word, following a function declaration.
		/// </summary>
		private TokenType GetWordType(string strWord)
		{
			if (mobjKeywords.Contains(strWord))
			{
				mintFunctionState = strWord == "function" ? 1 : mintFunctionState;
				return TokenType.JsKeyword;
			}
			if (char.IsDigit(strWord[0]))
			{
				return TokenType.Text;
			}
			if (mintFunctionState == 1)
			{
				return TokenType.JsFunctionDeclatation;
			}
			if (mintFunctionState == 2)
			{
				return TokenType.JsFunctionArgument;
			}
			return TokenType.JsIdentifier;
		}

		/// <summary>
		/// A slash starts a regular expression where a value is expected.
		/// </summary>
		private bool IsRegexAllowed()
		{
			if (mstrLastSignificant.Length == 0 || mstrLastSignificant == "return" || mstrLastSignificant == "typeof")
			{
				return true;
			}
			return "(,=:[!&|?{};+-*%<>~^".IndexOf(mstrLastSignificant[mstrLastSignificant.Length - 1]) >= 0;
		}

		/// <summary>
		/// Reads a string or regular expression literal up to its unescaped closing character.
		/// </summary>
		private string NextLiteral(char chrQuote)
		{
			int intLength = 1;
			bool blnInClass = false;
			while (Peek(intLength) != '\0' && Peek(intLength) != '\n')
			{
				char chrChar = Peek(intLength++);
				if (chrChar == '\\')
				{
					intLength++;
				}
				else if (chrQuote == '/' && (chrChar == '[' || chrChar == ']'))
				{
					blnInClass = chrChar == '[';
				}
				else if (chrChar == chrQuote && !blnInClass)
				{
					if (chrQuote == '/')
					{
						while (char.IsLetter(Peek(intLength)))
						{
							intLength++;
						}
					}
					break;
				}
			}
			return Next(intLength);
		}
	}
}
