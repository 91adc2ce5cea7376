/*
 * Builds zip archives from disk folders through SharpZipLib, in two ways. With a path given to the
 * constructor, a ZipOutputStream is opened on that file and CompressDirectory walks the folder,
 * writing an entry for each subfolder before that subfolder's files, then closes the stream.
 * FastCompressDirectory hands the whole job to FastZip and needs no open stream. With the
 * parameterless constructor the stream stays null, so CompressEntry and CompressDirectory do
 * nothing.
 */
using System.IO;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace Gizmox.WebGUI.Deployment.FileManipulation
{
	/// <summary>
	/// Summary description for FileCompressor.
	/// </summary>
	internal class FileCompressor
	{
		/// <summary>
		/// Buffer size in bytes; FileDecompressor uses it for its read buffer.
		/// </summary>
		public const int CHUNK_BYTES_AMOUNT = 2048;
		//
		// We want to handle Hebrew.
		//
		public const int ZIP_DEFAULT_CODE_PAGE = 862;

		protected ZipOutputStream mobjZipOutputStream = null;

		public FileCompressor()
		{
			// DefaultCodePage is a static library setting, so this changes how entry names are
			// encoded for every zip stream in the process, not only for this instance.
			ZipConstants.DefaultCodePage = ZIP_DEFAULT_CODE_PAGE;
		}

		public FileCompressor(string strCompressedFilePath) : this()
		{
			mobjZipOutputStream = new ZipOutputStream(File.Create(strCompressedFilePath));
		}

		/// <summary>
		/// Entry names are the inner path plus the file name; the inner path comes from
		/// CompressSingleDirectory and already ends in a backslash, so a file a.png in folder img
		/// becomes img\a.png.
		/// </summary>
		protected virtual void DoCompressDirectory(string strCompressionInnerPath, string strDirectoryPath, bool blnRecursive, string strFileFilter, string strDirectoryFilter)
		{
			DirectoryInfo objDirectoryInfo = new DirectoryInfo(strDirectoryPath);

			FileInfo[] arrDirectoryFiles = null;

			DirectoryInfo[] arrDirectories = null;

			string strCompressedFileName = string.Empty;

			string strCompressedDirectoryName = string.Empty;

			if(objDirectoryInfo != null)
			{
				// The file filter is applied in every folder, and this folder's files are added
				// before any subfolder is visited.
				arrDirectoryFiles = objDirectoryInfo.GetFiles(strFileFilter);

				if(arrDirectoryFiles != null)
				{
					foreach (FileInfo objFile in arrDirectoryFiles) 
					{
						if (strCompressionInnerPath != string.Empty) 
						{
							strCompressedFileName = string.Format("{0}{1}", strCompressionInnerPath, objFile.Name);
						}
						else
						{
							strCompressedFileName = objFile.Name;
						}

						CompressEntry(strCompressedFileName, objFile.FullName);
					}

					if(blnRecursive)
					{
						// Only subfolders matching the directory filter are entered; for a folder
						// icons inside img the inner path grows from img\ to img\icons\.
						arrDirectories = objDirectoryInfo.GetDirectories(strDirectoryFilter);

						if(arrDirectories != null)
						{
							foreach (DirectoryInfo objCurrentDirectory in arrDirectories) 
							{
								//
								// first, compress the folder itself
								//
								strCompressedDirectoryName = CompressSingleDirectory(strCompressionInnerPath, objCurrentDirectory.Name);

								//
								// Compress the relevant folder
								//
								DoCompressDirectory(strCompressedDirectoryName, objCurrentDirectory.FullName, blnRecursive, strFileFilter, strDirectoryFilter);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds an entry for the folder itself and returns its name with a trailing backslash for
		/// use as the next inner path; with no open stream it returns an empty string.
		/// </summary>
		protected string CompressSingleDirectory(string strCompressionInnerPath, string strDirectoryName)
		{
			string strDirectoryNameForCompress = string.Empty;

			if (mobjZipOutputStream != null) 
			{
				if (strCompressionInnerPath != string.Empty) 
				{
					strDirectoryNameForCompress = string.Format("{0}{1}\\", strCompressionInnerPath, strDirectoryName);
				}
				else
				{
					strDirectoryNameForCompress = string.Format("{0}\\", strDirectoryName);
				}

				//
				// Add the new entry
				//
				this.mobjZipOutputStream.PutNextEntry(new ZipEntry(strDirectoryNameForCompress));
			}

			return strDirectoryNameForCompress;
		}

		public virtual void CompressEntry(string strEntryName, string strFilePath)
		{
			FileStream objReadFile;

			byte[] arrDataToCompress;

			ZipEntry objCompressedFile;

			if(mobjZipOutputStream != null)
			{
				objReadFile = File.OpenRead(strFilePath);

				if (objReadFile != null)
				{
					// The whole file is read into one array sized to its length, and the entry's
					// Size is set from that length before PutNextEntry.
					arrDataToCompress = new byte[objReadFile.Length];

					objReadFile.Read(arrDataToCompress, 0, arrDataToCompress.Length);

					objCompressedFile = new ZipEntry(strEntryName);

					objCompressedFile.Size = objReadFile.Length;
        
					mobjZipOutputStream.PutNextEntry(objCompressedFile);
        
					mobjZipOutputStream.Write (arrDataToCompress,0, arrDataToCompress.Length);
        
					objReadFile.Close();
				}
			}
		}

		public virtual void FastCompressDirectory(string strCompressedFilePath, string strDirectoryPath,
			bool blnRecursive, string strFileFilter, string strDirectoryFilter)
		{
			FastZip zipper = new FastZip();

			zipper.CreateEmptyDirectories = true;

			zipper.CreateZip(strCompressedFilePath, strDirectoryPath, blnRecursive, strFileFilter, strDirectoryFilter);
		}

		public virtual void CompressDirectory(string strDirectoryPath, bool blnRecursive, string strFileFilter, string strDirectoryFilter)
		{
			if(mobjZipOutputStream != null)
			{
				DoCompressDirectory(string.Empty, strDirectoryPath, blnRecursive, strFileFilter, strDirectoryFilter);

				// The stream is closed after one walk, so an instance compresses a single
				// directory.
				Close();
			}
		}

		public virtual void Close()
		{
			if(mobjZipOutputStream != null)
			{
				mobjZipOutputStream.Close();
			}
		}
	}
}
