using Gizmox.WebGUI.Common;
using System;
using Gizmox.WebGUI.Common.Skins;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Forms.Skins
{
	/// <summary>
	/// Represent a skin that encapsulate a special ListControlItem visual style
	/// </summary>
	[Serializable]
	[System.Drawing.ToolboxBitmap(typeof(Gizmox.WebGUI.Forms.ListBox), "ListBox.bmp")]
	public class ListControlSkin : ControlSkin
	{
		/// <summary>
		/// The skin declares no state of its own and inherits everything from ControlSkin. Its
		/// toolbox image is the ListBox.bmp resource taken from the ListBox type's assembly.
		/// </summary>
		private void InitializeComponent()
		{
		}

		#region Construction
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public ListControlSkin()
			: base()
		{
		}
		#endregion
	}
}
