#region Imports

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms.Skins;

using Size = Gizmox.WebGUI.Common.Resources.Size;
using ImageResourceHandle = Gizmox.WebGUI.Common.Resources.ImageResourceHandle;

#endregion

namespace Gizmox.WebGUI.Forms.Themes
{
	/// <summary>
	/// Represents a Vista theme.
	/// </summary>
	public class Vista : Theme
	{
		#region Private

		/// <summary>
		/// This is private, so no subclass overrides it. Any setting here becomes the default for
		/// all derived themes.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

		#region C'Tor / D'Tor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Vista"/> class.
		/// </summary>
		public Vista()
		{
			// The base Theme constructor runs before this one. Every theme in the set passes
			// through this call.
			this.InitializeComponent();
		}

		#endregion
	}
}
