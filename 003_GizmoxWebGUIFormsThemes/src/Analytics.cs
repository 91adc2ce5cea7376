#region Imports

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms.Skins;
using Gizmox.WebGUI.Forms.Themes;

using Size = Gizmox.WebGUI.Common.Resources.Size;
using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

#endregion

namespace Gizmox.WebGUI.Forms.Themes
{
	/// <summary>
	/// Represents a Analytics theme.
	/// </summary>
	public class Analytics : Vista
	{
		#region Private

		/// <summary>
		/// This is private, so it hides rather than overrides Vista's method. Settings placed here
		/// apply after Vista's.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

		#region C'Tor / D'Tor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Analytics"/> class.
		/// </summary>
		public Analytics()
		{
			// The Vista constructor has already run its own private InitializeComponent. This call
			// only runs the Analytics one, which is empty.
			this.InitializeComponent();
		}

		#endregion
	}
}
