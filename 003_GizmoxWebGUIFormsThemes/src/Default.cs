#region Imports

using Gizmox.WebGUI.Forms.Themes;

#endregion

namespace Gizmox.WebGUI.Forms.Themes
{
	/// <summary>
	/// This has no initialiser of its own. It looks the same as LiveOffice, by way of Android and
	/// Vista.
	/// </summary>
	public class Default : LiveOffice
	{
		#region C'Tor / D'Tor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Default"/> class.
		/// </summary>
		public Default()
		{
		}

		#endregion
	}
}
