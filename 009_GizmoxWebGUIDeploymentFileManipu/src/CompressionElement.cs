/*
 * Wraps a FileCompressor and a FileDecompressor to zip folders, unzip archives and zip a chosen
 * list of files. Both helpers are created together in the constructor and closed together in
 * Dispose. Default paths come from the input: a folder zips to a sibling file with ".zip"
 * appended, and an archive extracts to a sibling folder named after it. A file list is zipped by
 * copying each file into a Temp subfolder, compressing that folder, then deleting it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace Gizmox.WebGUI.Deployment.FileManipulation
{
    public class CompressionElement : IDisposable
    {
        private FileCompressor mobjCompressor = null;
        private FileDecompressor mobjDecompressor = null;
        public CompressionElement()
        {
            mobjCompressor = new FileCompressor();
            mobjDecompressor = new FileDecompressor();
        }
        //Destructor
        ~CompressionElement()
        {
            Dispose();
        }
        public void CompressFolder(string strPath)
        {
            // The extension is appended to the folder path itself, so "C:\Site" is compressed to
            // "C:\Site.zip". A trailing backslash would give "C:\Site\.zip" inside the folder.
            this.CompressFolder(strPath, string.Format("{0}{1}", strPath, ".zip"));
        }
        public void CompressFolder(string strPath, string strZipFilePath)
        {
            mobjCompressor.FastCompressDirectory(strZipFilePath, strPath, true, "", "");
        }
        public void ExtractFiles(string strPathToZipFile)
        {
            if (File.Exists(strPathToZipFile))
            {
                // The target folder is the archive path without its extension, e.g. "C:\Site.zip"
                // extracts into "C:\Site".
                this.ExtractFiles(strPathToZipFile, Path.Combine(Path.GetDirectoryName(strPathToZipFile), Path.GetFileNameWithoutExtension(strPathToZipFile)));
            }
            else
            {
                throw new Exception(string.Format("The file: \n\"{0}\" does not exist and cannot be decompressed.", strPathToZipFile));
            }
        }
        public void ExtractFiles(string strPathToZipFile, string strExtractionPath)
        {
            mobjDecompressor.FastDecompressPackage(strPathToZipFile, strExtractionPath, "");
        }
        public virtual void CompressFileColection(List<FileElement> objFileElementsList, string strFilePath, string strName)
        {
            // The staging folder sits inside strFilePath, and the archive is written next to it as
            // strFilePath\strName. Each file keeps its own name and copies overwrite, so two files
            // with the same name leave only the last one in Temp.
            string tempDir = strFilePath + @"\Temp";
            DirectoryElement.CreateDirectory(tempDir);

            foreach (FileElement objEle in objFileElementsList)
                objEle.CopyTo(tempDir);

            this.mobjCompressor.FastCompressDirectory(
                strFilePath + @"\" + strName,
                tempDir,
                true,
                string.Empty,
                string.Empty);

            // Temp is removed only after compression returns; if copying or compressing throws,
            // the folder is left behind.
            DirectoryElement.DeleteDirectory(tempDir);
        }
        public void Dispose()
        {
            mobjCompressor.Close();
            mobjDecompressor.Close();
        }
	}
}
