using System;

namespace Gizmox.WebGUI.Forms.Google
{
	/// <summary>
	/// The base of the overlays that a Google map shows over its tiles.
	/// </summary>
	[Serializable]
	public abstract class GoogleMapOverlay
	{
	}
}
