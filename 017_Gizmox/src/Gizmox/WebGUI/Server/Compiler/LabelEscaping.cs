namespace Gizmox.WebGUI.Server.Compiler
{
	/// <summary>
	/// Defines the escaping of the label
	/// </summary>
	public enum LabelEscaping
	{
		/// <summary>
		/// None is zero, so it is the default value of an uninitialised field; JavaScript is
		/// therefore 1.
		/// </summary>
		None = 0,
			// Escape label for use within JavaScript string
		JavaScript
	}
}
