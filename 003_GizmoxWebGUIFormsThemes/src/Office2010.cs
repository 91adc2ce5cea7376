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
	/// Represents a Office2010 theme.
	/// </summary>
	public class Office2010 : Vista
	{
	
		#region Private

		/// <summary>
		/// This is private and hides Vista's method of the same name. Nothing added here affects
		/// Vista or other themes.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

		#region C'Tor / D'Tor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Office2010"/> class.
		/// </summary>
		public Office2010()
		{
			// The Vista constructor has already run. This call invokes only the Office2010
			// initialiser, which is empty.
			this.InitializeComponent();
		}

		#endregion
	}
}
