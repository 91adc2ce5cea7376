/*
 * A plain, mutable pair of a text string and an image source, so one value can carry both; the tab
 * item binding delegate returns a new one of these as its header content.
 */
using System.Windows.Media;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Wraps a tab text and image
	/// </summary>
	public class BindableTextImageData
	{
		public BindableTextImageData(string strText, ImageSource objImage)
		{
			mstrText = strText;
			mobjImage = objImage;
		}

		#region Public Properties

		public string Text
		{
			get { return mstrText; }
			set { mstrText = value; }
		}

		public ImageSource Image
		{
			get { return mobjImage; }
			set { mobjImage = value; }
		}

		#endregion Public Properties

		#region Private members

		private string mstrText;
		private ImageSource mobjImage;

		#endregion Private members
	}
}
