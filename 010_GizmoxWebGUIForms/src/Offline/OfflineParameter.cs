namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A parameter of the client function being written.
	/// </summary>
	public class OfflineParameter : OfflineVariable
	{
		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineParameter"/&gt; class
		/// </summary>
		/// <param name="objContext">The offline context</param>
		/// <param name="strName">The parameter name</param>
		internal OfflineParameter(OfflineContext objContext, string strName) : base(objContext, strName)
		{
		}
	}
}
