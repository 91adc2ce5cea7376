namespace Gizmox.WebGUI.Silverlight
{
	/// <summary>
	/// Defines a general show message functionality
	/// </summary>
    /// <param name="strMessage">The message to display</param>
    public delegate void ShowMessage(string strMessage);
}
