namespace Gizmox.WebGUI.Common.Tokens
{
	/// <summary>
	/// A piece of source text read by a token reader, with its type, context and line.
	/// </summary>
	public class Token
	{
		#region Members

		private readonly TokenContext mobjContext = null;
		private readonly TokenType menmType;
		private readonly string mstrContent = string.Empty;
		private readonly TokenReader mobjSubTokens = null;
		private int mintLineNumber = 0;

		#endregion

		#region C'Tor

		/// <summary>
		/// Creates a token with no sub tokens.
		/// </summary>
		/// <param name="objContext">The context the token was read in.</param>
		/// <param name="enmType">The token type.</param>
		/// <param name="strContent">The token text.</param>
		protected internal Token(TokenContext objContext, TokenType enmType, string strContent)
			: this(objContext, enmType, strContent, null)
		{
		}

		/// <summary>
		/// Creates a token whose content is read further by the given reader.
		/// </summary>
		internal Token(TokenContext objContext, TokenType enmType, string strContent, TokenReader objSubTokens)
		{
			mobjContext = objContext;
			menmType = enmType;
			mstrContent = strContent;
			mobjSubTokens = objSubTokens;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the context the token was read in.
		/// </summary>
		public TokenContext Context
		{
			get { return mobjContext; }
		}

		/// <summary>
		/// Gets the token type.
		/// </summary>
		public TokenType Type
		{
			get { return menmType; }
		}

		/// <summary>
		/// Gets the token text.
		/// </summary>
		public string Content
		{
			get { return mstrContent; }
		}

		/// <summary>
		/// Gets the line (1 based) the token starts on within its reader's source.
		/// </summary>
		public int LineNumber
		{
			get { return mintLineNumber; }
			internal set { mintLineNumber = value; }
		}

		/// <summary>
		/// Gets a reader over the token's content, or null when the content is not read further.
		/// </summary>
		public virtual TokenReader SubTokens
		{
			get { return mobjSubTokens; }
		}

		/// <summary>
		/// Gets whether the token's content is read further by SubTokens.
		/// </summary>
		public bool HasSubTokens
		{
			get { return this.SubTokens != null; }
		}

		#endregion
	}
}
