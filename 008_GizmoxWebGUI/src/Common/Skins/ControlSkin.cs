using System;

namespace Gizmox.WebGUI.Common.Skins
{
	/// <summary>
	/// The base of the skins that hold a control's visual style.
	/// </summary>
	[Serializable]
	public class ControlSkin
	{
	}
}
