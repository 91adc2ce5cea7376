using System;

namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A client expression, written as given or as a format whose arguments are written as code.
	/// </summary>
	public class OfflineExpression : OfflineValue
	{
		#region Fields

		/// <summary>
		/// The expression or its format
		/// </summary>
		private readonly string mstrExpression;

		/// <summary>
		/// The format arguments: offline values are written as code, anything else as text
		/// </summary>
		private readonly object[] marrArguments;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineExpression"/&gt; class
		/// </summary>
		/// <param name="strExpression">The expression, or a format when arguments are given</param>
		/// <param name="arrArguments">The format arguments</param>
		public OfflineExpression(string strExpression, params object[] arrArguments)
		{
			mstrExpression = strExpression;
			marrArguments = arrArguments;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the expression as client code
		/// </summary>
		public override string ToCode(OfflineContext objContext)
		{
			if (marrArguments == null || marrArguments.Length == 0)
			{
				return mstrExpression;
			}
			object[] arrCode = new object[marrArguments.Length];
			for (int intIndex = 0; intIndex < marrArguments.Length; intIndex++)
			{
				OfflineValue objValue = marrArguments[intIndex] as OfflineValue;
				arrCode[intIndex] = objValue != null ? objValue.ToCode(objContext) : (marrArguments[intIndex] ?? "null");
			}
			return string.Format(mstrExpression, arrCode);
		}

		#endregion
	}
}
