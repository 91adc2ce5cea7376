using System.ComponentModel;

namespace Gizmox.WebGUI.Forms.Skins
{
	/// <summary>
	/// The base of the themes (designer components); the server core creates the one the
	/// Themes section of web.config selects.
	/// </summary>
	public class Theme : Component
	{
	}
}
