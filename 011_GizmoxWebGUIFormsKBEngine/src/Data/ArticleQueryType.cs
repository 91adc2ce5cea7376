namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Article query types.
	/// </summary>
	public enum ArticleQueryType
	{
		/// <summary>
		/// Latest
		/// </summary>
		Latest,

		/// <summary>
		/// Popular
		/// </summary>
		Popular,
	
		/// <summary>
		/// Featured
		/// </summary>
		Featured
	}
}
