/*
 * Lets an XML token be split into finer tokens by running an XmlTokenReader over its own Content,
 * sharing the token's context.
 */
namespace Gizmox.WebGUI.Common.Tokens.Xml 
{
	/// <summary>
	/// Summary description for XmlToken.
	/// </summary>
	internal class XmlToken : Token
	{
        /// <param name="objContext"></param>
        /// <param name="strType"></param>
        /// <param name="strContent"></param>
        internal XmlToken(TokenContext objContext, TokenType strType, string strContent) : base(objContext, strType, strContent)
        {
        }

        private XmlTokenReader mobjXmlTokenReader = null;

        public override TokenReader SubTokens
        {
            get 
            {
                // The reader is created on first access and cached, so each later read of
                // SubTokens returns the same reader instance.
                if (mobjXmlTokenReader == null)
                {
                    mobjXmlTokenReader = new XmlTokenReader(this.Context, new System.IO.StringReader(this.Content));
                }
                return mobjXmlTokenReader;
            }
        }
    }
}
