using System;
using System.Collections;

namespace Gizmox.WebGUI.Forms.Google
{
	/// <summary>
	/// The overlays of a Google map; its typed indexer tells the collection editor the item type.
	/// </summary>
	[Serializable]
	public class GoogleMapOverlayCollection : CollectionBase
	{
		/// <summary>
		/// Gets or sets the overlay at the specified index.
		/// </summary>
		public GoogleMapOverlay this[int intIndex]
		{
			get { return (GoogleMapOverlay)this.List[intIndex]; }
			set { this.List[intIndex] = value; }
		}

		/// <summary>
		/// Adds an overlay.
		/// </summary>
		public int Add(GoogleMapOverlay objOverlay)
		{
			return this.List.Add(objOverlay);
		}
	}
}
