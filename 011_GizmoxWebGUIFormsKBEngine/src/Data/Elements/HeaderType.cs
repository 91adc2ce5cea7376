namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
	/// <summary>
	/// Header type enum for Header class.
	/// </summary>
	public enum HeaderType
	{
		/// <summary>
		/// Represents heading 1 level.
		/// </summary>
		Heading1,

		/// <summary>
		/// Represents heading 2 level.
		/// </summary>
		Heading2,

		/// <summary>
		/// Represents title level.
		/// </summary>
		Title,

		/// <summary>
		/// Represents subtitle level.
		/// </summary>
		Subtitle
	}
}
