using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// The root of the help tree: holds the documented assemblies, serves their skin resources as
	/// storage (a type's files are the manifest resources named "&lt;type full name&gt;.&lt;file&gt;"),
	/// and compiles the tree into help pages, a help project and, through the help compiler, a help file.
	/// </summary>
	public class CodeProject : CodeProjectNode, IReflectorStorage
	{
		#region Members

		private readonly string mstrTitle = string.Empty;

		/// <summary>
		/// Manifest resource name to its assembly.
		/// </summary>
		private readonly Dictionary<string, Assembly> mobjResources = new Dictionary<string, Assembly>();

		/// <summary>
		/// Manifest resource name to the file name it has in its type's folder.
		/// </summary>
		private readonly Dictionary<string, string> mobjFileNames = new Dictionary<string, string>();

		#endregion

		#region C'Tor

		/// <summary>
		/// Creates a project.
		/// </summary>
		/// <param name="objConsole">Where to report.</param>
		/// <param name="strName">The project name.</param>
		/// <param name="strTitle">The project title heading every page.</param>
		public CodeProject(IReflectorConsole objConsole, string strName, string strTitle)
			: base(null, strName, objConsole, null)
		{
			mstrTitle = strTitle;
		}

		#endregion

		#region Tree

		/// <summary>
		/// Adds an assembly to document.
		/// </summary>
		public void AddAssemblyNode(Assembly objAssembly)
		{
			foreach (string strResource in objAssembly.GetManifestResourceNames())
			{
				mobjResources[strResource] = objAssembly;
			}
			AddNode(new CodeProjectAssemblyNode(this, objAssembly, this.Console, this.Storage));
		}

		public override string Title
		{
			get { return mstrTitle; }
		}

		protected override IReflectorStorage Storage
		{
			get { return this; }
		}

		protected override string DumpName
		{
			get { return "project"; }
		}

		internal override string ImageName
		{
			get { return "Project.gif"; }
		}

		protected override string HTMLBodyNodesTitle
		{
			get { return "Assemblies"; }
		}

		/// <summary>
		/// All type nodes of all assemblies.
		/// </summary>
		private IEnumerable<CodeProjectTypeNode> TypeNodes
		{
			get
			{
				foreach (CodeProjectNode objAssemblyNode in this.Nodes)
				{
					foreach (CodeProjectNode objNamespaceNode in objAssemblyNode.Nodes)
					{
						foreach (CodeProjectNode objTypeNode in objNamespaceNode.Nodes)
						{
							if (objTypeNode is CodeProjectTypeNode)
							{
								yield return (CodeProjectTypeNode)objTypeNode;
							}
						}
					}
				}
			}
		}

		protected override CodeProjectTypeNode GetTypeNode(Type objType)
		{
			foreach (CodeProjectTypeNode objTypeNode in this.TypeNodes)
			{
				if (objTypeNode.NodeType == objType)
				{
					return objTypeNode;
				}
			}
			return null;
		}

		internal override string GetTypeNodeLink(Type objType)
		{
			CodeProjectTypeNode objTypeNode = GetTypeNode(objType);
			return objTypeNode == null ? string.Empty : objTypeNode.ProjectFile;
		}

		internal override CodeProjectTypeNode[] GetInheritedTypeNodes(Type objType)
		{
			List<CodeProjectTypeNode> objTypeNodes = new List<CodeProjectTypeNode>();
			foreach (CodeProjectTypeNode objTypeNode in this.TypeNodes)
			{
				if (objTypeNode.NodeType.BaseType == objType)
				{
					objTypeNodes.Add(objTypeNode);
				}
			}
			return objTypeNodes.ToArray();
		}

		#endregion

		#region Compile

		/// <summary>
		/// Writes the help pages and the help project beside the help file, then runs the help
		/// compiler when asked to.
		/// </summary>
		/// <param name="strPath">The help file to create.</param>
		/// <param name="blnGenerateHXS">Whether to run the help compiler.</param>
		/// <param name="blnViewHXS">Whether to open the help file.</param>
		public void Compile(string strPath, bool blnGenerateHXS, bool blnViewHXS)
		{
			string strOutput = Path.GetDirectoryName(Path.GetFullPath(strPath));
			string strName = Path.GetFileNameWithoutExtension(strPath);
			List<string> objFiles = new List<string>();

			//Write the pages and resources of the tree
			XmlTextWriter objToc = new XmlTextWriter(Path.Combine(strOutput, strName + ".HxT"), System.Text.Encoding.UTF8);
			objToc.Formatting = Formatting.Indented;
			objToc.WriteStartDocument();
			objToc.WriteStartElement("HelpTOC");
			objToc.WriteAttributeString("DTDVersion", "1.0");
			WriteNode(this, strOutput, objFiles, objToc);
			objToc.WriteEndElement();
			objToc.Close();

			//Write the style sheet, scripts and images the pages use
			Assembly objTasksAssembly = typeof(CodeProject).Assembly;
			foreach (string strResource in objTasksAssembly.GetManifestResourceNames())
			{
				if (strResource.StartsWith("Files/"))
				{
					using (Stream objStream = objTasksAssembly.GetManifestResourceStream(strResource))
					{
						WriteFile(strOutput, strResource, objFiles, delegate(Stream objOutput) { objStream.CopyTo(objOutput); });
					}
				}
			}

			//Write the help project
			File.WriteAllLines(Path.Combine(strOutput, strName + ".HxF"), GetFileList(objFiles));
			File.WriteAllText(Path.Combine(strOutput, strName + ".HxC"), string.Format(
				"<?xml version=\"1.0\"?>\n<HelpCollection DTDVersion=\"1.0\" Id=\"{0}\" Title=\"{1}\" LangId=\"1033\">\n" +
				"  <CompilerOptions CompileResult=\"Hxs\"><IncludeFile File=\"{0}.HxF\"/></CompilerOptions>\n" +
				"  <TOCDef File=\"{0}.HxT\"/>\n</HelpCollection>\n", strName, System.Web.HttpUtility.HtmlAttributeEncode(this.Title)));
			this.Console.WriteInfo(string.Format("Wrote {0} help files to '{1}'.", objFiles.Count, strOutput), strOutput, 0);

			if (blnGenerateHXS)
			{
				RunHelpCompiler(strOutput, strName, strPath);
			}
			if (blnViewHXS)
			{
				Process.Start(Path.GetFullPath(strPath));
			}
		}

		/// <summary>
		/// Writes a node's page (and a resource node's file) and its table of contents entry,
		/// then its sub nodes. Link nodes and nodes with nothing to show are left out.
		/// </summary>
		private void WriteNode(CodeProjectNode objNode, string strOutput, List<string> objFiles, XmlTextWriter objToc)
		{
			if (objNode.IsLinkNode || !objNode.IsValid)
			{
				return;
			}
			WriteFile(strOutput, objNode.ProjectFile, objFiles, delegate(Stream objStream)
			{
				StreamWriter objWriter = new StreamWriter(objStream);
				objNode.WriteHTML(objWriter);
				objWriter.Flush();
			});

			CodeProjectTypeResourceNode objResourceNode = objNode as CodeProjectTypeResourceNode;
			if (objResourceNode != null)
			{
				WriteFile(strOutput, objResourceNode.ActualFile, objFiles, objResourceNode.Write);
			}

			objToc.WriteStartElement("HelpTOCNode");
			objToc.WriteAttributeString("Url", objNode.ProjectFile.Replace('\\', '/'));
			objToc.WriteAttributeString("Title", objNode.DisplayName.Trim());
			objToc.WriteAttributeString("Icon", objNode.ProjectIcon.ToString());
			foreach (CodeProjectNode objSubNode in objNode.Nodes)
			{
				WriteNode(objSubNode, strOutput, objFiles, objToc);
			}
			objToc.WriteEndElement();
		}

		/// <summary>
		/// Creates a file of the output (its path relative, with either separator) and lists it once.
		/// </summary>
		private void WriteFile(string strOutput, string strFile, List<string> objFiles, Action<Stream> objWrite)
		{
			strFile = strFile.Replace('\\', '/');
			string strFullPath = Path.Combine(strOutput, strFile.Replace('/', Path.DirectorySeparatorChar));
			Directory.CreateDirectory(Path.GetDirectoryName(strFullPath));
			using (FileStream objStream = File.Create(strFullPath))
			{
				objWrite(objStream);
			}
			// A member page is reached both from its type and from its resource: list it once
			if (!objFiles.Contains(strFile))
			{
				objFiles.Add(strFile);
			}
		}

		/// <summary>
		/// The help file list: an XML list of the written files.
		/// </summary>
		private static string[] GetFileList(List<string> objFiles)
		{
			List<string> objLines = new List<string>();
			objLines.Add("<?xml version=\"1.0\"?>");
			objLines.Add("<HelpFileList DTDVersion=\"1.0\">");
			foreach (string strFile in objFiles)
			{
				objLines.Add(string.Format("  <File Url=\"{0}\"/>", System.Web.HttpUtility.HtmlAttributeEncode(strFile)));
			}
			objLines.Add("</HelpFileList>");
			return objLines.ToArray();
		}

		/// <summary>
		/// Runs the help compiler (HxComp.exe beside this assembly) over the help project.
		/// </summary>
		private void RunHelpCompiler(string strOutput, string strName, string strPath)
		{
			ProcessStartInfo objStartInfo = new ProcessStartInfo(
				Path.Combine(Path.GetDirectoryName(typeof(CodeProject).Assembly.Location), "HxComp.exe"),
				string.Format("-p \"{0}.HxC\" -o \"{1}\"", strName, Path.GetFullPath(strPath)));
			objStartInfo.WorkingDirectory = strOutput;
			objStartInfo.UseShellExecute = false;
			objStartInfo.RedirectStandardOutput = true;
			objStartInfo.RedirectStandardError = true;
			using (Process objProcess = Process.Start(objStartInfo))
			{
				string strOutputText = objProcess.StandardOutput.ReadToEnd() + objProcess.StandardError.ReadToEnd();
				objProcess.WaitForExit();
				if (objProcess.ExitCode != 0)
				{
					this.Console.WriteError(string.Format("The help compiler failed: {0}", strOutputText.Trim()), strPath, 0);
				}
				else
				{
					this.Console.WriteInfo(strOutputText.Trim(), strPath, 0);
				}
			}
		}

		#endregion

		#region IReflectorStorage

		object[] IReflectorStorage.GetFolders(object objFolder)
		{
			return new object[0];
		}

		/// <summary>
		/// The files of a type are the manifest resources named "&lt;type full name&gt;.&lt;file&gt;".
		/// </summary>
		object[] IReflectorStorage.GetFiles(object objFolder)
		{
			List<object> objFiles = new List<object>();
			Type objType = objFolder as Type;
			if (objType != null)
			{
				string strPrefix = objType.FullName + ".";
				foreach (string strResource in mobjResources.Keys)
				{
					if (strResource.StartsWith(strPrefix) && strResource.Length > strPrefix.Length)
					{
						mobjFileNames[strResource] = strResource.Substring(strPrefix.Length);
						objFiles.Add(strResource);
					}
				}
			}
			return objFiles.ToArray();
		}

		Stream IReflectorStorage.GetFile(object objFile)
		{
			return mobjResources[(string)objFile].GetManifestResourceStream((string)objFile);
		}

		string IReflectorStorage.GetFileName(object objItem)
		{
			Type objType = objItem as Type;
			if (objType != null)
			{
				return objType.Name;
			}
			string strFileName = null;
			return mobjFileNames.TryGetValue((string)objItem, out strFileName) ? strFileName : (string)objItem;
		}

		bool IReflectorStorage.Exists(object objFile)
		{
			return objFile is string && mobjResources.ContainsKey((string)objFile);
		}

		string IReflectorStorage.GetExtension(object objFile)
		{
			return Path.GetExtension(((IReflectorStorage)this).GetFileName(objFile));
		}

		string IReflectorStorage.GetFullPath(object objItem)
		{
			Type objType = objItem as Type;
			return objType != null ? objType.FullName : (string)objItem;
		}

		string IReflectorStorage.GetDescirption(object objItem)
		{
			return string.Empty;
		}

		#endregion
	}
}
