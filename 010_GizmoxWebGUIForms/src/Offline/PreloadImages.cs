using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// Handles the client's report that the preloading of all images is complete.
	/// </summary>
	public delegate void PreloadImagesCompleteEventHandler(object objSender, PreloadImagesCompleteEventArgs objArgs);

	/// <summary>
	/// The counts the client reports when the preloading of all images is complete.
	/// </summary>
	public class PreloadImagesCompleteEventArgs : EventArgs
	{
		/// <summary>
		/// The number of images loaded
		/// </summary>
		public readonly int TotalImagesLoaded;

		/// <summary>
		/// The number of images that failed with an error
		/// </summary>
		public readonly int TotalImagesFailedWithError;

		/// <summary>
		/// Creates a new instance of the &lt;see cref="PreloadImagesCompleteEventArgs"/&gt; class
		/// </summary>
		public PreloadImagesCompleteEventArgs(int intTotalImagesLoaded, int intTotalImagesFailedWithError)
		{
			TotalImagesLoaded = intTotalImagesLoaded;
			TotalImagesFailedWithError = intTotalImagesFailedWithError;
		}
	}

	/// <summary>
	/// The server target of the client's PreloadImagesComplete event: it has its own ID and keeps
	/// the handler given to PreloadImages. The client framework's event queue (wg.Event) sends the
	/// event; the plain page writer of this server core has no such queue.
	/// </summary>
	internal class PreloadImagesCompleteEventTargetComponent
	{
		/// <summary>
		/// The last ID given out
		/// </summary>
		private static long mlngLastID;

		private readonly long mlngID;
		private readonly PreloadImagesCompleteEventHandler mobjHandler;

		/// <summary>
		/// Creates a new instance of the &lt;see cref="PreloadImagesCompleteEventTargetComponent"/&gt; class
		/// </summary>
		/// <param name="objHandler">The handler of the completion event</param>
		public PreloadImagesCompleteEventTargetComponent(PreloadImagesCompleteEventHandler objHandler)
		{
			mlngID = Interlocked.Increment(ref mlngLastID);
			mobjHandler = objHandler;
		}

		/// <summary>
		/// Gets the ID the client event is sent to
		/// </summary>
		public long ID
		{
			get { return mlngID; }
		}
	}

	/// <summary>
	/// The static gateway whose GetPreloadImagesData method answers the image preloading requests.
	/// </summary>
	public class PreloadAllImagesGateway : IStaticGateway
	{
		/// <summary>
		/// Gets a block of the image data items to preload, each with its src: the URL the site
		/// serves a file of the Images or Icons directory under. The block starts at the render
		/// index and holds at most intBlockSize items (all the rest when it is 0 or negative); it
		/// is empty once every image was sent.
		/// </summary>
		/// <param name="intBlockSize">The maximum number of image data items of the block</param>
		/// <param name="intRender">The index of the block's first image</param>
		public static object[] GetPreloadImagesData(int intBlockSize, int intRender)
		{
			IServer objServer = VWGContext.Current.Server;
			List<object> objImages = new List<object>();
			foreach (ResourceHandle objHandle in new ResourceHandle[] { new ImageResourceHandle(), new IconResourceHandle() })
			{
				string strDirectory = objServer.GetDirectory(objHandle.DirectoryCode);
				string[] arrFiles = strDirectory == string.Empty ? new string[0] : Directory.GetFiles(strDirectory);
				// Sorted, so every request counts the images in the same order.
				Array.Sort(arrFiles, StringComparer.Ordinal);
				foreach (string strFile in arrFiles)
				{
					objHandle.File = Path.GetFileName(strFile);
					objImages.Add(new { src = objServer.GetResourceUrl(objHandle) });
				}
			}
			return objImages.Skip(intRender).Take(intBlockSize > 0 ? intBlockSize : objImages.Count).ToArray();
		}
	}
}
