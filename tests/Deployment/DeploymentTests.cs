using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Gizmox.WebGUI.Deployment.FileManipulation;
using Xunit;

namespace Gizmox.Tests.Deployment
{
    /// <summary>
    /// Each test gets its own root folder under a fresh GUID, and Dispose deletes it with
    /// everything in it, so tests never see each other's files.
    /// </summary>
    public class DeploymentTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so this path is new for each one.
        /// </summary>
        private readonly string mstrRoot = Path.Combine(Path.GetTempPath(), "dep-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The root exists only if the test created something under it, and Directory.Delete
            // throws on a folder that is not there.
            if (Directory.Exists(mstrRoot))
            {
                Directory.Delete(mstrRoot, true);
            }
        }

        /// <summary>A tree: two files at the top, a sub-folder holding a leaf folder with a file.</summary>
        private string MakeTree(string strPath)
        {
            // One call creates both "sub" and "leaf", so the file writes below have their folders.
            Directory.CreateDirectory(Path.Combine(strPath, "sub", "leaf"));
            File.WriteAllText(Path.Combine(strPath, "one.txt"), "one");
            File.WriteAllText(Path.Combine(strPath, "two.txt"), "two");
            File.WriteAllText(Path.Combine(strPath, "sub", "leaf", "three.txt"), "three");
            return strPath;
        }

        /// <summary>
        /// Lists each file by its path below the root plus its content, sorted. For example,
        /// ".../Site/one.txt" becomes "/one.txt=one". Two trees compare equal wherever they sit and
        /// whatever order the files are listed in.
        /// </summary>
        private static string[] Listing(string strPath)
        {
            return Directory.GetFiles(strPath, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(strPath.Length) + "=" + File.ReadAllText(f)).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void CompressFolderThenExtractFilesGivesTheSameTree()
        {
            string strSource = MakeTree(Path.Combine(mstrRoot, "Site"));
            // The folder holding the archive has ".zip" in its name: only the archive's own extension goes.
            string strZip = Path.Combine(mstrRoot, "out.zip.d", "Site.zip");
            // The folder that will hold the archive must exist before compressing into it.
            Directory.CreateDirectory(Path.GetDirectoryName(strZip));

            using (CompressionElement objCompression = new CompressionElement())
            {
                objCompression.CompressFolder(strSource, strZip);
                // With no target given, the files go beside the archive, into a folder named after
                // it without ".zip": out.zip.d/Site.
                objCompression.ExtractFiles(strZip);
            }

            Assert.Equal(Listing(strSource), Listing(Path.Combine(mstrRoot, "out.zip.d", "Site")));
        }

        [Fact]
        public void FileElementReplacesTextAndRegexBlocks()
        {
            string strFile = Path.Combine(mstrRoot, "web.config");
            Directory.CreateDirectory(mstrRoot);
            File.WriteAllText(strFile, "<add name=\"Site\" version=\"1.0.0.0\" />");

            FileElement objFile = new FileElement(strFile);
            objFile.ReplaceText("Site", "Mail");
            objFile.RegExReplaceText("version=\"[^\"]*\"", "\"[^\"]*\"", "2.0");

            Assert.Equal("<add name=\"Mail\" version=\"2.0\" />", File.ReadAllText(strFile));
            Assert.Equal("version=\"2.0\"", objFile.RegExMatch("version=\"[^\"]*\"").Value);
        }

        [Fact]
        public void ExtractFilesFailsWhereAFileCannotBeWritten()
        {
            string strSource = MakeTree(Path.Combine(mstrRoot, "Site"));
            string strZip = Path.Combine(mstrRoot, "Site.zip");
            // A folder where the archive puts a file: extracting that entry fails.
            Directory.CreateDirectory(Path.Combine(mstrRoot, "out", "one.txt"));

            using (CompressionElement objCompression = new CompressionElement())
            {
                objCompression.CompressFolder(strSource, strZip);
                Assert.ThrowsAny<Exception>(() => objCompression.ExtractFiles(strZip, Path.Combine(mstrRoot, "out")));
            }
        }

        [Fact]
        public void FileElementKeepsUtf8TextAndTheFileOnAFailedReplace()
        {
            string strFile = Path.Combine(mstrRoot, "web.config");
            Directory.CreateDirectory(mstrRoot);
            File.WriteAllText(strFile, "<add name=\"Caf\u00e9\" version=\"1.0\" />");

            FileElement objFile = new FileElement(strFile);
            objFile.RegExReplaceText("version=\"[^\"]*\"", "\"[^\"]*\"", "2.0");
            Assert.Equal("<add name=\"Caf\u00e9\" version=\"2.0\" />", File.ReadAllText(strFile));

            // A character the byte-wise replace cannot write leaves the file as it was.
            File.WriteAllText(strFile, "<add name=\"Site\" />");
            Assert.ThrowsAny<Exception>(() => new FileElement(strFile).ReplaceText("Site", "\u20ac"));
            Assert.Equal("<add name=\"Site\" />", File.ReadAllText(strFile));
        }

        [Fact]
        public void DirectoryElementCopiesTrees()
        {
            string strSource = MakeTree(Path.Combine(mstrRoot, "src"));

            DirectoryElement.CopyDirectory(strSource, Path.Combine(mstrRoot, "copy"));
            Assert.Equal(Listing(strSource), Listing(Path.Combine(mstrRoot, "copy")));

            // The recursive file copy reaches the files of leaf folders too.
            Directory.CreateDirectory(Path.Combine(mstrRoot, "files"));
            DirectoryElement.CopyFiles(strSource, Path.Combine(mstrRoot, "files"), true);
            Assert.Equal(Listing(strSource), Listing(Path.Combine(mstrRoot, "files")));
        }

        [Fact]
        public void DeleteDirectoryEndsAfterANotEmptyRetry()
        {
            string strPath = Path.Combine(mstrRoot, "busy");
            Directory.CreateDirectory(strPath);
            // Two thousand files make the delete slow enough for the writer below to add files
            // while it runs.
            for (int intIndex = 0; intIndex < 2000; intIndex++)
            {
                File.WriteAllText(Path.Combine(strPath, "f" + intIndex), "x");
            }

            // Files keep coming while the folder is deleted, so a delete fails with "not empty" and is retried.
            bool blnStop = false;
            // Writes can fail once the folder is being removed, so the writer ignores errors and
            // keeps going until told to stop.
            Thread objWriter = new Thread(() => { for (int i = 0; !blnStop; i++) { try { File.WriteAllText(Path.Combine(strPath, "g" + i), "x"); } catch (Exception) { } } });
            objWriter.Start();
            Task objDelete = Task.Run(() => DirectoryElement.DeleteDirectory(strPath));
            Thread.Sleep(300);
            blnStop = true;
            objWriter.Join();

            // The wait is bounded, so a delete that never gives up fails the test instead of
            // hanging it.
            Assert.True(objDelete.Wait(5000), "DeleteDirectory kept retrying");
            Assert.False(Directory.Exists(strPath));
        }
    }
}
