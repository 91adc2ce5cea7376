// Stand-in for Visual Studio's private Microsoft.VisualStudio.Zip assembly: ZipFileCompressor
// writes a zip file of the named files of a folder when it is constructed. The zipping is handed
// on to SharpZipLib.
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Microsoft.VisualStudio.Zip
{
    /// <summary>
    /// Zips files of a folder into a zip file.
    /// </summary>
    public class ZipFileCompressor
    {
        /// <summary>
        /// Zips the files (paths relative to the folder) into the zip file, replacing it.
        /// </summary>
        public ZipFileCompressor(string strZipFile, string strFolder, string[] arrFiles)
            : this(strZipFile, strFolder, arrFiles, true, true)
        {
        }

        /// <summary>
        /// Zips the files (paths relative to the folder) into the zip file.
        /// </summary>
        /// <param name="blnOverwrite">Replace an existing zip file (else the files are added to it).</param>
        /// <param name="blnKeepPaths">Store the entries under their relative paths (else under their file names).</param>
        public ZipFileCompressor(string strZipFile, string strFolder, string[] arrFiles, bool blnOverwrite, bool blnKeepPaths)
        {
            if (blnOverwrite && File.Exists(strZipFile))
            {
                File.Delete(strZipFile);
            }
            using (ZipFile objZipFile = File.Exists(strZipFile) ? new ZipFile(strZipFile) : ZipFile.Create(strZipFile))
            {
                objZipFile.BeginUpdate();
                foreach (string strFile in arrFiles)
                {
                    string strEntryName = blnKeepPaths ? strFile.Replace('\\', '/') : Path.GetFileName(strFile);
                    objZipFile.Add(Path.Combine(strFolder, strFile), strEntryName);
                }
                objZipFile.CommitUpdate();
            }
        }
    }
}
