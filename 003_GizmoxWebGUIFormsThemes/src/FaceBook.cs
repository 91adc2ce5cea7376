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
	/// Represents a FaceBook theme.
	/// </summary>
	public class FaceBook : Vista
	{
		#region Private

		/// <summary>
		/// This is private, so Vista never calls it. Only the FaceBook constructor runs this body,
		/// which is empty.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

		#region C'Tor / D'Tor

		/// <summary>
		/// Initializes a new instance of the <see cref="T:FaceBook"/> class.
		/// </summary>
		public FaceBook()
		{
			// The Vista constructor runs first. Settings added here would be applied after Vista's
			// and could replace them.
			this.InitializeComponent();
		}

		#endregion
	}
}
