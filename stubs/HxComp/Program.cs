// Stand-in for the Windows help compiler (HxComp.exe), which can't run here. It takes the same
// "-p <project.HxC> -o <file.hxs>" arguments, reads the file list the project includes, and packs
// those files into the output as a zip archive. It does not build the Windows help format.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace HxComp
{
	internal static class Program
	{
		private static int Main(string[] arrArgs)
		{
			string strProject = null;
			string strOutput = null;
			for (int intIndex = 0; intIndex + 1 < arrArgs.Length; intIndex++)
			{
				if (arrArgs[intIndex] == "-p") strProject = arrArgs[intIndex + 1];
				if (arrArgs[intIndex] == "-o") strOutput = arrArgs[intIndex + 1];
			}
			if (strProject == null || !File.Exists(strProject))
			{
				Console.Error.WriteLine("HxComp: project file not found: {0}", strProject);
				return 1;
			}
			string strFolder = Path.GetDirectoryName(Path.GetFullPath(strProject));
			strOutput = strOutput ?? Path.ChangeExtension(strProject, ".hxs");

			XmlDocument objProject = new XmlDocument();
			objProject.Load(strProject);
			int intCount = 0;
			File.Delete(strOutput);
			using (ZipArchive objArchive = ZipFile.Open(strOutput, ZipArchiveMode.Create))
			{
				foreach (XmlElement objInclude in objProject.SelectNodes("//IncludeFile"))
				{
					XmlDocument objFileList = new XmlDocument();
					objFileList.Load(Path.Combine(strFolder, objInclude.GetAttribute("File")));
					foreach (XmlElement objFile in objFileList.SelectNodes("//File"))
					{
						string strUrl = objFile.GetAttribute("Url");
						objArchive.CreateEntryFromFile(Path.Combine(strFolder, strUrl.Replace('/', Path.DirectorySeparatorChar)), strUrl);
						intCount++;
					}
				}
			}
			Console.WriteLine("HxComp: {0} files compiled into {1}", intCount, strOutput);
			return 0;
		}
	}
}
