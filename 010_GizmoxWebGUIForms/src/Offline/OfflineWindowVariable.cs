namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A global variable, held by the client window.
	/// </summary>
	public class OfflineWindowVariable : OfflineValue
	{
		/// <summary>
		/// The global variable name
		/// </summary>
		private readonly string mstrName;

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineWindowVariable"/&gt; class
		/// </summary>
		/// <param name="strName">The global variable name</param>
		public OfflineWindowVariable(string strName)
		{
			mstrName = strName;
		}

		/// <summary>
		/// Gets the global variable as client code
		/// </summary>
		public override string ToCode(OfflineContext objContext)
		{
			return string.Format("window.{0}", mstrName);
		}
	}
}
