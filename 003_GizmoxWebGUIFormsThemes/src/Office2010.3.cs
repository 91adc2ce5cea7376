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
	public class Office2010: Skins.Theme
	{
		#region Methods

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion Methods
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Office2010"/> class.
		/// </summary>
		public Office2010()
		{
		}

		#endregion Constructors
	}
}
