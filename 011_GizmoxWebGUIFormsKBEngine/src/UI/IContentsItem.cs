namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Represents contents item interface - can be either category or article.
	/// </summary>
	public interface IContentsItem
	{
		/// <summary>
		/// Gets if object is a content item.
		/// </summary>
		bool IsContent { get; }

		/// <summary>
		/// Gets the content ID number.
		/// </summary>
		string ContentID { get; }

		/// <summary>
		/// Gets the content title.
		/// </summary>
		string ContentTitle { get; }
	}
}
