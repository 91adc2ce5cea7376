using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server
{
	/// <summary>
	/// Summary description for Capture.
	/// </summary>
	internal class Capture : FileStream
	{
		private Stream _objMainStream;
		public Capture(Stream objMainStream, string strCapturePath) : base(strCapturePath, FileMode.Create, FileAccess.Write)
		{
			_objMainStream = objMainStream;
		}


		/// <summary>
		/// Use to determin if to use capturing.
		/// </summary>
		/// <param name="strCapturePath"></param>
		/// <returns></returns>
		public static bool UseCapture(string strCapturePath)
		{
			if (File.Exists(strCapturePath))
			{
				return false;
			}
			string strDirectoryPath = Path.GetDirectoryName(strCapturePath);
			if (!Directory.Exists(strDirectoryPath))
			{
				Directory.CreateDirectory(strDirectoryPath);
			}
			return true;
		}


		/// <summary>
		/// Create captures every responce send to the client.
		/// </summary>
		/// <param name="objContext"></param>
		public static void CreateCapture(HttpContext objHttpContext, Context objContext, string strCaptureName)
		{
			// Redirect requests are not captured.
			RequestType enumType = objContext.Request.Type;
			string strCapturePath = string.Empty, strCaptureFileName = string.Empty;
			string strCaptureDir = Path.Combine(Context.Config.GetDirectory("Capture"), strCaptureName);
			switch (enumType)
			{
				case RequestType.Handshake:
					{
						// Ticks keep each handshake capture under its own name, so repeated
						// entries and updates do not overwrite each other.
						if(!objContext.Request.IsPostback)
							strCaptureFileName = DateTime.Now.Ticks + ".entry.xml";
						else
							strCaptureFileName = DateTime.Now.Ticks + ".update.xml"; ;
						strCapturePath = Path.Combine(strCaptureDir, strCaptureFileName);
						break;
					}
				case RequestType.File:
					{
						strCaptureFileName = "Capture.wgx";
						strCapturePath = Path.Combine(strCaptureDir, strCaptureFileName);
						//In file requests we want to empty the directory before hand
						if(enumType == RequestType.File&& Directory.Exists(strCaptureDir))
						{
							string[] arrFiles = Directory.GetFiles(strCaptureDir);
							foreach(string strFile in arrFiles)
							{
								File.Delete(strFile);
							}
						}

						break;
					}
				case RequestType.Redirect:
					{
						return;
					}
				default:
					{
						strCaptureFileName = objHttpContext.Request.FilePath;
						// The part after "/Route/" becomes a path relative to the capture folder.
						// If the marker is missing, IndexOf returns -1 and the +7 skips the first
						// six characters instead.
						strCaptureFileName = strCaptureFileName.Substring(strCaptureFileName.IndexOf("/Route/")+7).Replace("/", "\\").TrimStart('\\');
						strCapturePath = Path.Combine(strCaptureDir, strCaptureFileName);
						// A route containing ".." could resolve outside the capture folder, so
						// those requests are not captured.
						if (!IsInsideDirectory(strCapturePath, strCaptureDir))
						{
							return;
						}
						break;
					}
			}
			// An existing capture is never overwritten, since UseCapture refuses when the file is
			// already there.
			if (UseCapture(strCapturePath))
			{
				// The new filter wraps the current one, so the client still gets every byte while
				// a copy goes to disk.
				objHttpContext.Response.Filter  = new Capture(objHttpContext.Response.Filter, strCapturePath);
			}
		}

		/// <summary>
		/// Checks whether a path resolves to a location within the given directory.
		/// </summary>
		private static bool IsInsideDirectory(string strPath, string strDirectory)
		{
			// A trailing separator is added so that a sibling such as "Capture2" does not count as
			// being inside "Capture".
			string strFullDirectory = Path.GetFullPath(string.IsNullOrEmpty(strDirectory) ? "." : strDirectory)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string strFullPath = Path.GetFullPath(strPath);
			return strFullPath.StartsWith(strFullDirectory, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Writes to stream.
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="count"></param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			// The file copy is written first; if writing to disk throws, the response stream does
			// not get this chunk.
			base.Write(buffer, offset, count);
			this._objMainStream.Write(buffer, offset, count);
		}

		/// <summary>
		/// Writes to stream.
		/// </summary>
		/// <param name="value"></param>
		public override void WriteByte(byte value)
		{
			base.WriteByte(value);
			this._objMainStream.WriteByte(value);
		}

		/// <summary>
		/// Flushes streams
		/// </summary>
		public override void Flush()
		{
			base.Flush();
			_objMainStream.Flush();
		}
	

		/// <summary>
		/// Closes streams
		/// </summary>
		public override void Close()
		{
			// The file is closed before the wrapped stream, and closing this filter also closes
			// the stream it wraps.
			base.Close();
			_objMainStream.Close();
		}
	}
}
