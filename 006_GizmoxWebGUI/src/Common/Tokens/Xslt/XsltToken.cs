using System;
using System.IO;

namespace Gizmox.WebGUI.Common.Tokens.Xslt
{
	/// <summary>
	/// A token implementation that is a Xslt one.
	/// </summary>
	public class XsltToken : Token
	{
        /// <summary>
        /// Created on first use and then reused, so sub tokens are parsed only once per token.
        /// </summary>
        private XsltTokenReader mobjXsltTokenReader = null;
		 
		/// <summary>
		/// Initializes a new instance of the <see cref="XsltToken"/> class.
		/// </summary>
		/// <param name="objContext">The context of the token.</param>
		/// <param name="strType">Type of the token.</param>
		/// <param name="strContent">The content of the token.</param>
		internal XsltToken(TokenContext objContext, TokenType strType, string strContent) : base(objContext, strType, strContent)
		{
		}

		/// <summary>
		/// Gets the sub tokens.
		/// </summary>
		public override TokenReader  SubTokens
		{
			get 
			{

                if (this.mobjXsltTokenReader == null)
                {
                    // The reader works on the token's content, not on the surrounding source.
                    this.mobjXsltTokenReader = new XsltTokenReader(Context, new StringReader(Content));
                }

                return this.mobjXsltTokenReader;
			}
		}
		
	}
}
