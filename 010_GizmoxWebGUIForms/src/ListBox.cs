namespace Gizmox.WebGUI.Forms
{
	/// <summary>
	/// A list box; its toolbox image (ListBox.bmp) is also that of the list control skin.
	/// </summary>
	public class ListBox : Control
	{
	}
}
