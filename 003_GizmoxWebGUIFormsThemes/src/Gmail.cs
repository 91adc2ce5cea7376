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
	/// Represents a Gmail theme.
	/// </summary>
	public class Gmail : Vista
	{
		#region Private

		/// <summary>
		/// This is private and distinct from Vista's method of the same name. Nothing added here
		/// reaches other themes.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

		#region C'Tor / D'Tor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Gmail"/> class.
		/// </summary>
		public Gmail()
		{
			// The Vista constructor has already run its initialiser. This call only runs the Gmail
			// one, which is empty.
			this.InitializeComponent();
		}

		#endregion
	}
}
