namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Represents an author's status.
	/// </summary>
	public enum ArticleAuthorLevel
    {
		/// <summary>
		/// Indicates a normal user. 
		/// </summary>
        None,

		/// <summary>
		/// Indicates a Bronze authorer based on post count.
		/// </summary>
        Bronze,

		/// <summary>
		/// Indicates a Silver authorer based on post count.
		/// </summary>
        Silver,

		/// <summary>
		/// Indicates a Gold authorer based on post count.
		/// </summary>
        Gold,

		/// <summary>
		/// Indicates a Platinum authorer based on post count.
		/// </summary>
        Platinum
    }
}
