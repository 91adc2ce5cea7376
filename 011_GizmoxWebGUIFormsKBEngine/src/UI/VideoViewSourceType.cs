namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Represents the video source type.
	/// </summary>
	public enum VideoViewSourceType
	{
		/// <summary>
		/// Source type is Youtube
		/// </summary>
		YouTube,

		/// <summary>
		/// Source type is Vimeo
		/// </summary>
		Vimeo,

		/// <summary>
		/// Source type is Google
		/// </summary>
		Google,

		/// <summary>
		/// Source type is a regular SWF file
		/// </summary>
		Swf,

		/// <summary>
		/// Unknown source type
		/// </summary>
		Unkown
	}
}
