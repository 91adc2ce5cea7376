namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Represents an article post status.
	/// </summary>
	public enum ArticleStatus
	{
		/// <summary>
		/// Represents a draft status.
		/// </summary>
		Draft,

		/// <summary>
		/// Represents a submit status.
		/// </summary>
		Submitted,

		/// <summary>
		/// Represents a publish status.
		/// </summary>
		Publish
	}
}
