namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
	/// <summary>
	/// Resource types for ResourceUrl class.
	/// </summary>
	public enum ResourceType
	{
		/// <summary>
		/// Indicates a link resource.
		/// </summary>
		Link = 0,

		/// <summary>
		/// Indicates a download resource.
		/// </summary>
		Resource = 1
	}
}
