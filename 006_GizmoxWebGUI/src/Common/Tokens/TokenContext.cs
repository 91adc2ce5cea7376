namespace Gizmox.WebGUI.Common.Tokens
{
	/// <summary>
	/// The context tokens are read in; nested blocks get a context whose parent is the outer one.
	/// </summary>
	public class TokenContext
	{
		private readonly TokenContext mobjParent = null;

		/// <summary>
		/// Creates a context inside the given one (null for a root context).
		/// </summary>
		/// <param name="objParentContext"></param>
		public TokenContext(TokenContext objParentContext)
		{
			mobjParent = objParentContext;
		}

		/// <summary>
		/// Gets the outer context, null for a root context.
		/// </summary>
		public TokenContext Parent
		{
			get { return mobjParent; }
		}
	}
}
