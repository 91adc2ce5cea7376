namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// The kinds of client code blocks an offline context opens.
	/// </summary>
	internal enum ScopeType
	{
		If,
		ElseIf,
		While,
		For,
		Try,
		Catch,
		Function,
		AsyncFunction,
		AsyncMethodCallback,
		Timeout,
		Interval,
		GetJSON,
		GetJSONWithTimeout,
		Transaction
	}

	/// <summary>
	/// An open client code block, with the code that closes it.
	/// </summary>
	internal class Scope
	{
		#region Fields

		private readonly Scope mobjParent;
		private readonly ScopeType menmType;
		private readonly string mstrClosingCode;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the &lt;see cref="Scope"/&gt; class
		/// </summary>
		/// <param name="objParent">The enclosing scope</param>
		/// <param name="enmType">The kind of block</param>
		/// <param name="strClosingCode">The code that closes the block</param>
		public Scope(Scope objParent, ScopeType enmType, string strClosingCode)
		{
			mobjParent = objParent;
			menmType = enmType;
			mstrClosingCode = strClosingCode;
		}

		#endregion

		#region Properties

		public Scope Parent
		{
			get { return mobjParent; }
		}

		public ScopeType Type
		{
			get { return menmType; }
		}

		public string ClosingCode
		{
			get { return mstrClosingCode; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets whether this block or one around it is of the specified kind
		/// </summary>
		public bool InScope(ScopeType enmType)
		{
			for (Scope objScope = this; objScope != null; objScope = objScope.Parent)
			{
				if (objScope.Type == enmType)
				{
					return true;
				}
			}
			return false;
		}

		#endregion
	}
}
