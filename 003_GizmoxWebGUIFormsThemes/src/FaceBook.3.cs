using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms.Skins.Colors;
using Gizmox.WebGUI.Forms.Skins.Resources;
using Gizmox.WebGUI.Forms.Skins.Laf;
using Gizmox.WebGUI.Forms.Skins.States;

namespace Gizmox.WebGUI.Forms.Themes
{
	/// <summary>
	/// Contains the logic for setting the theme colors.  
	/// </summary>
	public class FaceBook : Skins.Theme
	{
		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="FaceBook"/> class.
		/// </summary>
		public FaceBook()
		{
		}
	}
}
