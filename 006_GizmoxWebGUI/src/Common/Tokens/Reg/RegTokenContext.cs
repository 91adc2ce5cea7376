namespace Gizmox.WebGUI.Common.Tokens.Reg 
{
	/// <summary>
	/// Represents a RegTokenContext
	/// </summary>
	public class RegTokenContext : TokenContext
	{
        /// <summary>
        /// Initializes a new instance of the RegTokenContext class
        /// </summary>
        /// <param name="objParentContext"></param>
        public RegTokenContext(TokenContext objParentContext) : base(objParentContext) 
        {
        }
	}
}
