using System;

namespace Gizmox.WebGUI.Forms.Google
{
	/// <summary>
	/// A marker overlay, with the content of the info window it opens.
	/// </summary>
	[Serializable]
	public class GoogleMapMarkerOverlay : GoogleMapOverlay
	{
		#region Members

		private string mstrWindowInfoContent = string.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the content of the marker's info window.
		/// </summary>
		public string WindowInfoContent
		{
			get { return mstrWindowInfoContent; }
			set { mstrWindowInfoContent = value; }
		}

		#endregion
	}
}
