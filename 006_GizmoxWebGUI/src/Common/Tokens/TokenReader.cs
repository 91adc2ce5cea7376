using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Common.Tokens
{
	/// <summary>
	/// Reads a source into tokens. Every character of the source ends up in exactly one token, in
	/// order, so joining the contents gives the source back. This base reader returns text and the
	/// run time place holders ([Skin.Name], [Tag.Name], [Attribute.Name], [Context.Name]).
	/// </summary>
	public class TokenReader
	{
		#region Members

		/// <summary>
		/// Matches a run time place holder.
		/// </summary>
		private static readonly Regex mobjPlaceHolderExp = new Regex(@"\[(?'kind'Skin|Tag|Attribute|Context)\.[\w.]+\]");

		private TextReader mobjSource = null;
		private string mstrSource = null;
		private int mintPosition = 0;
		private int mintLine = 1;
		private TokenContext mobjContext = null;
		private readonly Queue<Token> mobjTokens = new Queue<Token>();

		#endregion

		#region C'Tor

		/// <summary>
		/// Creates a reader over a source.
		/// </summary>
		/// <param name="objContext">The context of the tokenization process; null starts a root context.</param>
		/// <param name="objSource">The source.</param>
		public TokenReader(TokenContext objContext, TextReader objSource)
		{
			mobjContext = objContext ?? new TokenContext(null);
			mobjSource = objSource;
		}

		#endregion

		#region Reading

		/// <summary>
		/// Returns the next token, or null at the end of the source.
		/// </summary>
		public Token Read()
		{
			// A step may add no token (an empty script element's content), so read on until one comes.
			while (mobjTokens.Count == 0 && !this.IsEnd)
			{
				ReadTokens();
			}
			return mobjTokens.Count > 0 ? mobjTokens.Dequeue() : null;
		}

		/// <summary>
		/// Consumes at least one character of the source and adds its tokens.
		/// </summary>
		protected virtual void ReadTokens()
		{
			Match objMatch = mobjPlaceHolderExp.Match(this.Source, mintPosition);
			if (objMatch.Success && objMatch.Index == mintPosition)
			{
				TokenType enmType = TokenType.SkinPlaceHolder;
				switch (objMatch.Groups["kind"].Value)
				{
					case "Tag": enmType = TokenType.TagPlaceHolder; break;
					case "Attribute": enmType = TokenType.AttributePlaceHolder; break;
					case "Context": enmType = TokenType.ContextPlaceHolder; break;
				}
				Add(enmType, Next(objMatch.Length));
			}
			else
			{
				Add(TokenType.Text, Next((objMatch.Success ? objMatch.Index : this.Source.Length) - mintPosition));
			}
		}

		#endregion

		#region Helpers for readers

		/// <summary>
		/// Gets or sets the context new tokens are read in.
		/// </summary>
		protected TokenContext Context
		{
			get { return mobjContext; }
			set { mobjContext = value; }
		}

		/// <summary>
		/// The whole source, read on first use.
		/// </summary>
		private string Source
		{
			get
			{
				if (mstrSource == null)
				{
					mstrSource = mobjSource == null ? string.Empty : mobjSource.ReadToEnd();
				}
				return mstrSource;
			}
		}

		/// <summary>
		/// Gets whether the whole source was read.
		/// </summary>
		protected bool IsEnd
		{
			get { return mintPosition >= this.Source.Length; }
		}

		/// <summary>
		/// Returns the character at the given distance from the current position, '\0' past the end.
		/// </summary>
		protected char Peek(int intOffset)
		{
			int intIndex = mintPosition + intOffset;
			return intIndex < this.Source.Length ? this.Source[intIndex] : '\0';
		}

		/// <summary>
		/// Gets whether the source goes on with the given text.
		/// </summary>
		protected bool IsNext(string strText)
		{
			return string.CompareOrdinal(this.Source, mintPosition, strText, 0, strText.Length) == 0;
		}

		/// <summary>
		/// Consumes and returns the given number of characters (less at the end).
		/// </summary>
		protected string Next(int intLength)
		{
			intLength = Math.Max(0, Math.Min(intLength, this.Source.Length - mintPosition));
			string strText = this.Source.Substring(mintPosition, intLength);
			mintPosition += intLength;
			return strText;
		}

		/// <summary>
		/// Consumes and returns characters while they match.
		/// </summary>
		protected string NextWhile(Predicate<char> objMatch)
		{
			int intLength = 0;
			while (mintPosition + intLength < this.Source.Length && objMatch(this.Source[mintPosition + intLength]))
			{
				intLength++;
			}
			return Next(intLength);
		}

		/// <summary>
		/// Consumes and returns characters up to the given text, with it when blnInclude is set, or
		/// to the end when the text does not follow.
		/// </summary>
		protected string NextUntil(string strEnd, bool blnInclude)
		{
			int intIndex = this.Source.IndexOf(strEnd, mintPosition, StringComparison.Ordinal);
			if (intIndex < 0)
			{
				return Next(this.Source.Length - mintPosition);
			}
			return Next(intIndex - mintPosition + (blnInclude ? strEnd.Length : 0));
		}

		/// <summary>
		/// Same as NextUntil, ignoring case; the end text is not included.
		/// </summary>
		protected string NextUntilIgnoreCase(string strEnd)
		{
			int intIndex = this.Source.IndexOf(strEnd, mintPosition, StringComparison.OrdinalIgnoreCase);
			return Next((intIndex < 0 ? this.Source.Length : intIndex) - mintPosition);
		}

		/// <summary>
		/// Adds a token of the current context.
		/// </summary>
		protected Token Add(TokenType enmType, string strContent)
		{
			return Add(new Token(mobjContext, enmType, strContent));
		}

		/// <summary>
		/// Adds a token; its line is the line after all tokens added before it.
		/// </summary>
		protected Token Add(Token objToken)
		{
			if (objToken.Content.Length > 0)
			{
				objToken.LineNumber = mintLine;
				foreach (char chrChar in objToken.Content)
				{
					if (chrChar == '\n')
					{
						mintLine++;
					}
				}
				mobjTokens.Enqueue(objToken);
			}
			return objToken;
		}

		/// <summary>
		/// Letters, digits and underscores.
		/// </summary>
		protected static bool IsWordChar(char chrChar)
		{
			return char.IsLetterOrDigit(chrChar) || chrChar == '_';
		}

		#endregion
	}
}
