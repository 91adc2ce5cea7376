/*
 * Reads zip archives through SharpZipLib, either one named entry from a ZipInputStream opened by
 * the path constructor, or by extracting a whole package to disk with FastZip. The constructors
 * set the same static code page the compressor uses, so entry names are read with the encoding
 * they were written in. Extraction failures are passed to DirectoryFailureEvent and
 * FileFailureEvent, whose handlers decide through ContinueRunning whether extraction goes on.
 */
using System.IO;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Gizmox.WebGUI.Deployment.FileManipulation
{
	/// <summary>
	/// Summary description for FileDecompressor.
	/// </summary>
	internal class FileDecompressor
	{
		protected ZipInputStream mobjZipInputStream = null;

		public FileDecompressor()
		{
			//
			// Setting the default code page.
			//
			ZipConstants.DefaultCodePage = FileCompressor.ZIP_DEFAULT_CODE_PAGE;
		}

		public FileDecompressor(string strCompressedFilePath) : this()
		{
			//
			// Opening the zip input stream.
			//
			mobjZipInputStream = new ZipInputStream(File.OpenRead(strCompressedFilePath));

		}

		public virtual Stream DecompressEntry (string strEntryName)
		{
			MemoryStream objResultStream = null;

			if(mobjZipInputStream != null)
			{
				ZipEntry objContentEntry = null;

				int intDecompressedByteCount = 0;

				byte[] arrDecompressionBuffer = new byte[FileCompressor.CHUNK_BYTES_AMOUNT];

				// Walks entries forward to the end of the archive even after a match, so if two
				// entries share the name the later one's data is returned; null means no match or
				// no open stream.
				while ((objContentEntry = mobjZipInputStream.GetNextEntry()) != null)
				{
					if(objContentEntry.Name == strEntryName)
					{
						objResultStream = new MemoryStream();

						// Copies in CHUNK_BYTES_AMOUNT pieces; the returned stream's position is
						// left at its end, so a reader seeks to 0 first.
						while((intDecompressedByteCount = mobjZipInputStream.Read(arrDecompressionBuffer, 0, arrDecompressionBuffer.Length)) > 0)
						{
							objResultStream.Write(arrDecompressionBuffer, 0, intDecompressedByteCount);
						}
					}
				}
			}

			return objResultStream;
		}

		public event DirectoryFailureDelegate DirectoryFailureEvent;

		public event FileFailureDelegate FileFailureEvent;

		public virtual void FastDecompressPackage(string strContentPackagePath, string strSelectedPath, string strDecompressionFilter)
		{
			
			// Create another progress event handler for the per file extraction
			FastZipEvents zipEvents = null;
			// The events object is built only if a handler is attached when this call starts.
			if (DirectoryFailureEvent != null || FileFailureEvent != null)
			{
				zipEvents = new FastZipEvents();
				zipEvents.DirectoryFailure = delegate(object sender, ICSharpCode.SharpZipLib.Core.ScanFailureEventArgs e)
				{
					ScanFailureEventArgs objArgs = new ScanFailureEventArgs(e.Name, e.Exception);
					if (DirectoryFailureEvent != null) DirectoryFailureEvent(this, objArgs);
					// Copies the subscriber's choice back so FastZip stops or continues.
					e.ContinueRunning = objArgs.ContinueRunning;
				};
				zipEvents.FileFailure = delegate(object sender, ICSharpCode.SharpZipLib.Core.ScanFailureEventArgs e)
				{
					ScanFailureEventArgs objArgs = new ScanFailureEventArgs(e.Name, e.Exception);
					if (FileFailureEvent != null) FileFailureEvent(this, objArgs);
					e.ContinueRunning = objArgs.ContinueRunning;
				};
			}
			//
			// Create the fast zip object
			FastZip fz	= new FastZip(zipEvents);

			fz.CreateEmptyDirectories = true;

			fz.ExtractZip (strContentPackagePath, strSelectedPath, strDecompressionFilter);
		}

		public virtual void Close()
		{
			if(mobjZipInputStream != null)
			{
				mobjZipInputStream.Close();
			}
		}
	}
}
