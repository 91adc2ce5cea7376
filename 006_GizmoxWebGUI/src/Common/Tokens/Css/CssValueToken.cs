using System.IO;

namespace Gizmox.WebGUI.Common.Tokens.Css
{
	/// <summary>
	/// Css Property Value
	/// </summary>
	public class CssValueToken : Token
	{
		/// <summary>
		/// Underlying token reader
		/// </summary>
		private TokenReader mobjTokenReader = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objContext"></param>
		/// <param name="strType"></param>
		/// <param name="strContent"></param>
		internal CssValueToken(TokenContext objContext, TokenType strType, string strContent)
			: base(objContext, strType, strContent)
		{}

		/// <summary>
		/// Sub tokens
		/// </summary>
		public override TokenReader SubTokens
		{
			// The reader is created on first access over the value content, and the same instance
			// is returned on every later access.
			get
			{
				//Check if token reader wasnt created
				if (mobjTokenReader == null)
				{
					//Create token reader to enable parsing of value content. 
					mobjTokenReader = new TokenReader(this.Context, new StringReader(this.Content));
				}

				//Return result
				return mobjTokenReader;
			}
		}
	}
}
