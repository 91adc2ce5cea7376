namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Author query types.
	/// </summary>
	public enum AuthorQueryType
	{
		/// <summary>
		/// Latest
		/// </summary>
		Latest,

		/// <summary>
		/// Posts
		/// </summary>
		Posts
	}
}
