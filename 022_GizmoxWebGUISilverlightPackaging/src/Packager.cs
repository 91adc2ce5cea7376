/*
 * Lets the user split a project's assemblies into Silverlight packages, then writes the result out
 * to the deployment config, Web.config and .xap archives. InitProject loads or builds the
 * Application configuration and attaches it to an ApplicationContext that every other member
 * reaches through Context. On load, CreatePackages fills a tree of solution, application, packages
 * and assemblies, plus a list of assemblies that are in no package. The build steps share a table
 * of names already placed. Button, double-click and menu handlers move assemblies between the list
 * and the selected package, changing the tree and the configuration together. Save serializes the
 * configuration, rewrites the Themes and SilverlightPackages sections of Web.config when they
 * changed, and builds one .xap per package.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Gizmox.WebGUI.Deployment.FileManipulation;
using Gizmox.WebGUI.Silverlight.Packaging.Configuration;
using Gizmox.WebGUI.Silverlight.Packaging.ToolConfiguration;
using Assembly=Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly;
using Type=Gizmox.WebGUI.Silverlight.Packaging.Configuration.AssemblyType;


#endregion

namespace Gizmox.WebGUI.Silverlight.Packaging
{
	/// <summary>
	/// Handlers address a package as Context.Configuration.Packages[node.Index] and an assembly as
	/// Assemblies[node.Index]. So package nodes under the application node must stay in the same
	/// order as Packages, and assembly nodes in the same order as each package's Assemblies list.
	/// Every add and remove below changes both sides at the same position to keep this.
	/// </summary>
	public class Packager : UserControl
	{
		#region Members

		/// <summary>
		/// Root tree node for the solution; its Tag holds the solution path string. mobjApplication
		/// is its only child, tagged with the configuration, and every package node is added under
		/// mobjApplication.
		/// </summary>
		private TreeNode mobjSolution;
		private TreeNode mobjApplication;

		#endregion

		#region Constructor

		public Packager()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Only forwards to InitProject.
		/// </summary>
		public void InitPakcager(string strProjectPath)
		{
			InitProject(strProjectPath);
		}

		/// <summary>
		/// Accepts only an existing file whose extension is exactly ".csproj" or ".vbproj"; any
		/// other path, including a missing file, throws InvalidDataException.
		/// </summary>
		public void InitProject(string strProjectPath)
		{
			if (File.Exists(strProjectPath))
			{
				if (Path.GetExtension(strProjectPath) == ".csproj" || Path.GetExtension(strProjectPath) == ".vbproj")
				{
					// The context is created before ReadConfiguration because InitConfiguration
					// reads the default packages through Context.ToolConfiguration.
					ToolConfig objToolConfig = ConfigurationManager.GetSection("WebGUIPackager") as ToolConfig;
					ApplicationContext objContext = new ApplicationContext(objToolConfig, null);

					Configuration.Application objAppConfig = ReadConfiguration(strProjectPath);
					objContext.Configuration = objAppConfig;

					ToolConfig.ReplaceParameters(objAppConfig);
					objToolConfig.LoadAssemblyData(objAppConfig);
				}
				else
				{
					throw new InvalidDataException("Unable to initialize project packaging config, arguments are invalid.");
				}
			}
			else
			{
				throw new InvalidDataException("Unable to initialize project packaging config, arguments are invalid.");
			}
		}

		#endregion

		#region Events Methods

		private void mobjExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void mobjButtonCancel_Click(object sender, EventArgs e)
		{
			mobjExitToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Skipped in the designer, because CreatePackages reads files, shows dialogs and may save.
		/// </summary>
		public void mobjPackager_Load(object sender, EventArgs e)
		{
			if (!DesignMode)
			{
				CreatePackages();
			}
		}

		private void mobjButtonOK_Click(object sender, EventArgs e)
		{
			// Writes the current configuration with XmlSerializer into Context.ConfigurationFile,
			// the same file Save writes.
			XmlSerializer objSerializer = new XmlSerializer(typeof (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application));
			objSerializer.Serialize(File.OpenWrite(Context.ConfigurationFile), Context.Configuration);
		}
		
		/// <summary>
		/// An assembly node enables every move button. A package node enables all but
		/// single-remove, since there is no assembly to remove. The application and solution nodes
		/// disable them all. The list's own handler runs last because whether single-add is enabled
		/// depends on the list's Enabled state set here.
		/// </summary>
		private void mobjProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag is Assembly)
			{
				mobjButtonRemoveAll.Enabled = true;
				mobjButtonRemoveSingle.Enabled = true;
				mobjButtonAddAll.Enabled = true;
				mobjUnpackedAssemblies.Enabled = true;
			}
			else if (e.Node.Tag is Package)
			{
				mobjButtonRemoveAll.Enabled = true;
				mobjButtonRemoveSingle.Enabled = false;
				mobjButtonAddAll.Enabled = true;
				mobjUnpackedAssemblies.Enabled = true;
			}
			else
			{
				mobjButtonRemoveAll.Enabled = false;
				mobjButtonRemoveSingle.Enabled = false;
				mobjButtonAddAll.Enabled = false;
				mobjUnpackedAssemblies.Enabled = false;
			}

			mobjUnpackedAssemblies_SelectedIndexChanged(sender, e);
		}

		private void mobjUnpackedAssemblies_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mobjUnpackedAssemblies.SelectedIndices.Count > 0 && mobjUnpackedAssemblies.Enabled)
			{
				mobjButtonAddSingle.Enabled = true;
			}
			else
			{
				mobjButtonAddSingle.Enabled = false;
			}
		}

		/// <summary>
		/// Moves the selected list item into the package found by GetSelectedPackageNode.
		/// RemovedByUser is cleared so a later rebuild places it automatically. A Dll assembly is
		/// also dropped from UnPackedDlls, the persisted list of loose dlls that
		/// InitUnpackedAssemblies shows again on the next load.
		/// </summary>
		private void mobjButtonAddSingle_Click(object sender, EventArgs e)
		{
			Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly = mobjUnpackedAssemblies.SelectedItems[0].Tag as Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly;
			if (objAssembly != null)
			{
				objAssembly.RemovedByUser = false;
				AddAssemblyToPackage(objAssembly);

				//Remove it from the UnProjected list.
				mobjUnpackedAssemblies.SelectedItems[0].Remove();
				if(objAssembly.Type == AssemblyType.Dll)
				{
					Context.Configuration.UnPackedDlls.Remove(objAssembly);
				}
			}
		}

		/// <summary>
		/// Reverse of single-add: the assembly is flagged RemovedByUser, returned to the list, and
		/// removed from its package by the node's index. For example, the second assembly under the
		/// third package is Packages[2].Assemblies[1]. Dll assemblies go back into UnPackedDlls so
		/// they survive a save.
		/// </summary>
		private void mobjButtonRemoveSingle_Click(object sender, EventArgs e)
		{
			TreeNode objPackageNode = mobjProjectTree.SelectedNode;
			Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly = mobjProjectTree.SelectedNode.Tag as Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly;
			if (objAssembly != null)
			{
				objAssembly.RemovedByUser = true;
				mobjUnpackedAssemblies.Items.Add(CreateUnpackedListViewItem(objAssembly));
				Context.Configuration.Packages[objPackageNode.Parent.Index].Assemblies.Remove(Context.Configuration.Packages[objPackageNode.Parent.Index].Assemblies[objPackageNode.Index]);
				
				objPackageNode.Remove();
				if(objAssembly.Type == AssemblyType.Dll)
				{
					Context.Configuration.UnPackedDlls.Add(objAssembly);
				}
			}
		}

		private void mobjProjectTree_DoubleClick(object sender, EventArgs e)
		{
			mobjButtonRemoveSingle_Click(sender, e);
		}

		private void mobjUnpackedAssemblies_DoubleClick(object sender, EventArgs e)
		{
			mobjButtonAddSingle_Click(sender, e);
		}

		/// <summary>
		/// Each item is selected in turn so the single-add handler, which reads SelectedItems[0],
		/// acts on it.
		/// </summary>
		private void mobjButtonAddAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem objItem in mobjUnpackedAssemblies.Items)
			{
				objItem.Selected = true;
				mobjButtonAddSingle_Click(sender, e);
			}
		}

		/// <summary>
		/// Walks the package's children from last to first, selecting each before single-remove.
		/// Removing a node shifts only the nodes after it, so the earlier indexes used on the next
		/// passes stay valid.
		/// </summary>
		private void mobjButtonRemoveAll_Click(object sender, EventArgs e)
		{
			TreeNode objPackageNode = GetSelectedPackageNode();
			for (int i = objPackageNode.Nodes.Count - 1; i >= 0; i--)
			{
				TreeNode objNode = objPackageNode.Nodes[i];
				mobjProjectTree.SelectedNode = objNode;
				mobjButtonRemoveSingle_Click(sender, e);
			}
		}

		private void mobjAddPackageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewPackage();
		}

		/// <summary>
		/// The package whose node name equals the application name counts as the main package and
		/// cannot be deleted. Any other package is emptied first, so its assemblies return to the
		/// list, and then removed from Packages and the tree at the same index.
		/// </summary>
		private void mobjDeletePackageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TreeNode objPackageNode = GetSelectedPackageNode();
			if (objPackageNode.Name == Context.Configuration.ApplicationName)
			{
				MessageBox.Show("You can not delete the main package.");
				return;
			}
			else
			{
				mobjButtonRemoveAll_Click(this, new EventArgs());
				Context.Configuration.Packages.Remove(Context.Configuration.Packages[objPackageNode.Index]);

				TreeNode objParent = objPackageNode.Parent;
				
				objPackageNode.Remove();
				mobjProjectTree.SelectedNode = objParent;
			}
		}

		/// <summary>
		/// The folder is the full file name with "\" plus the file name cut out. For example,
		/// C:\libs\Foo.dll gives the path C:\libs and the name Foo. The new Dll assembly goes
		/// straight into the selected package.
		/// </summary>
		private void mobjAddDllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			mobjOpenFileDialog.InitialDirectory = Context.Configuration.ApplicationDir;
			mobjOpenFileDialog.Filter = "Assembly Files|*.dll";
			mobjOpenFileDialog.FileName = string.Empty;
			mobjOpenFileDialog.ShowDialog();
			if (mobjOpenFileDialog.FileName != string.Empty)
			{
				string strFileName = mobjOpenFileDialog.SafeFileName;
				string strPath = mobjOpenFileDialog.FileName.Replace("\\" + strFileName,string.Empty);
				Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly = new Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly(strFileName.Replace(".dll", string.Empty), strPath, AssemblyType.Dll);
				AddAssemblyToPackage(objAssembly);
			}
		}
		
		/// <summary>
		/// GetSelectedPackageNode returns the solution node when the application node is selected,
		/// and null when the solution node is. Both cases leave only "Add Package" enabled.
		/// </summary>
		private void mobjApplicationContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			TreeNode objPackageNode = GetSelectedPackageNode();
			if (objPackageNode == null || objPackageNode.Name == Context.Configuration.SolutionName)
			{
				mobjAddDllToolStripMenuItem.Enabled = false;
				mobDeletePackageToolStripMenuItem.Enabled = false;
			}
			else
			{
				mobjAddDllToolStripMenuItem.Enabled = true;
				mobDeletePackageToolStripMenuItem.Enabled = true;
			}
		}

		#endregion

		#region Create Treeview

		/// <summary>
		/// Runs only with a context and configuration. If no solution path is set, the user is
		/// asked for a .sln file; cancelling leaves the tree empty. The three Init steps must run
		/// in this order: the tree records the names already placed, and the list steps skip those
		/// names. In silent mode Save runs even when no solution was chosen.
		/// </summary>
		public void CreatePackages()
		{
			if (Context != null && Context.Configuration != null)
			{
				bool blnFound = false;

				if (Context.Configuration.SolutionPath == string.Empty)
				{
					DialogResult objResult = MessageBox.Show("A valid containing solution must be specified, please select a solution file", "Visual WebGui Packager", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
					if (objResult == DialogResult.OK)
					{
						mobjOpenFileDialog.InitialDirectory = Context.Configuration.ApplicationDir;
						mobjOpenFileDialog.Filter = ".NET Solution Files|*.sln";
						mobjOpenFileDialog.FileName = string.Empty;
						mobjOpenFileDialog.ShowDialog();
						if (mobjOpenFileDialog.FileName != string.Empty)
						{
							Context.Configuration.SolutionPath = mobjOpenFileDialog.FileName;
							Context.Configuration.SolutionName = Path.GetFileNameWithoutExtension(mobjOpenFileDialog.FileName);
							blnFound = true;
						}
					}
				}
				else
				{
					blnFound = true;
				}

				if (blnFound)
				{
					Hashtable objUsedAssemblies = new Hashtable();

					InitProjectTree(objUsedAssemblies);
					InitUnpackedDefaultAssemblies(objUsedAssemblies);
					InitUnpackedAssemblies(objUsedAssemblies);

					SetAllUnpackedAssembllyToDefaultPackage();
				}
				if (Program.IsSilent)
				{
					Save();
				}
			}
		}

		/// <summary>
		/// The Package is edited in the PackageDetails dialog. Only on OK is it appended, both as
		/// the last node under the application and as the last entry of Packages, so their indexes
		/// stay aligned.
		/// </summary>
		public void AddNewPackage()
		{
			Package objPackage = new Package();	
		
			PackageDetails objPackageDetails = new PackageDetails(objPackage);
			objPackageDetails.ShowDialog();
			if (objPackageDetails.DialogResult == DialogResult.OK)
			{
        TreeNode objPackageNode = mobjApplication.Nodes.Add(objPackageDetails.Package.Name, objPackageDetails.Package.Name, GetIconIndex(objPackageDetails.Package), GetIconIndex(objPackageDetails.Package));
				objPackageNode.Tag = objPackageDetails.Package;
				Context.Configuration.Packages.Add(objPackageDetails.Package);
			}
		}

		/// <summary>
		/// The saved configuration is read from Properties\Deployment.config beside the project
		/// file. For example, C:\src\App\App.csproj gives C:\src\App\Properties\Deployment.config.
		/// When that file is absent, a configuration is built from the tool's default packages.
		/// </summary>
		private Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application ReadConfiguration(string strProjectPath)
		{
			string strConfigFilePath = string.Format(@"{0}\Properties\Deployment.config", Path.GetDirectoryName(strProjectPath));
			if (File.Exists(strConfigFilePath))
			{
				XmlSerializer objSerializer = new XmlSerializer(typeof (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application));
				StreamReader objReader = File.OpenText(strConfigFilePath);
				Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application objConfig = objSerializer.Deserialize(objReader) as Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application;
				objReader.Close();

				return objConfig;
			}
			else
			{
				return InitConfiguration(Path.GetFileNameWithoutExtension(strProjectPath), strProjectPath);
			}
		}

		/// <summary>
		/// Each default package from the tool configuration is wrapped in a new Package built from
		/// it, in the same order.
		/// </summary>
		private Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application InitConfiguration(string strProjectName, string strProjectPath)
		{
			Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application objConfig = new Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application(strProjectName, strProjectPath);
			foreach (Package objPackage in Context.ToolConfiguration.DefaultPackages)
			{
				objConfig.Packages.Add(new Package(objPackage));
			}
			return objConfig;
		}

		/// <summary>
		/// One node per package, in Packages order. Theme and library project assemblies whose name
		/// does not appear anywhere in the solution file text are dropped from both the tree and
		/// the package; other assembly types are always kept. The drops are collected and removed
		/// after the loop, because removing from Assemblies while enumerating it would break the
		/// foreach.
		/// </summary>
		private void InitProjectTree(Hashtable objUsedAssemblies)
		{
			mobjSolution = mobjProjectTree.Nodes.Add(Context.Configuration.SolutionName, Context.Configuration.SolutionName, GetIconIndex(null), GetIconIndex(null));

			mobjApplication = mobjSolution.Nodes.Add(Context.Configuration.ApplicationName, Context.Configuration.ApplicationName, GetIconIndex(Context.Configuration), GetIconIndex(Context.Configuration));
			mobjApplication.Tag = Context.Configuration;

			foreach (Package objPackage in Context.Configuration.Packages)
			{
				TreeNode objPackageNode = mobjApplication.Nodes.Add(objPackage.Name, objPackage.Name, GetIconIndex(objPackage), GetIconIndex(objPackage));
				objPackageNode.Tag = objPackage;
				StreamReader srSr = File.OpenText(Context.Configuration.SolutionPath);
				string strLine = srSr.ReadToEnd();
				List<Assembly> assembliesToRemove = new List<Assembly>();
				foreach (Assembly objAssembly in objPackage.Assemblies)
				{
					bool blnUsed = true;
					if (objAssembly.Type == AssemblyType.ThemeProject || objAssembly.Type == AssemblyType.LibraryProject)
					{
						if (!strLine.Contains(objAssembly.Name))
						{
							assembliesToRemove.Add(objAssembly);
							blnUsed = false;
						}
					}
					if (blnUsed)
					{
						// The same assembly name may stand in two packages; it is marked used once.
						objUsedAssemblies[objAssembly.Name] = objAssembly;
						TreeNode objAssemblyNode = objPackageNode.Nodes.Add(objAssembly.Name, objAssembly.Name, GetIconIndex(objAssembly), GetIconIndex(objAssembly));
						objAssemblyNode.Tag = objAssembly;
					}
				}
				foreach (Assembly objAssemblyToRemove in assembliesToRemove)
				{
					objPackage.Assemblies.Remove(objAssemblyToRemove);
				}
			}
			mobjSolution.Tag = Context.Configuration.SolutionPath;
			mobjSolution.ExpandAll();
		}

		/// <summary>
		/// Default assemblies whose names were not placed in any package are listed as unpacked and
		/// flagged RemovedByUser, so SetAllUnpackedAssembllyToDefaultPackage leaves them in the
		/// list.
		/// </summary>
		private void InitUnpackedDefaultAssemblies(Hashtable objUsedAssemblies)
		{
			foreach( Package objPackage in Context.ToolConfiguration.DefaultPackages)
			{
				foreach(Assembly objAssembly in objPackage.Assemblies)
				{
					if(!objUsedAssemblies.Contains(objAssembly.Name))
					{
						objAssembly.RemovedByUser = true;
						mobjUnpackedAssemblies.Items.Add(CreateUnpackedListViewItem(objAssembly));
					}
				}
			}
		}

		/// <summary>
		/// Scans the solution text for each "Project(" entry. Entries for the application itself,
		/// for names already placed, for paths that are not files, and for projects that are not
		/// matched by CheckIfTheProjectIsVWGLibrary are skipped. Each remaining project is listed
		/// only if its built dll exists in the output folder of the current
		/// Program.ConfigurationName and Program.PlatformName. The loose dlls saved in UnPackedDlls
		/// are listed after the scan.
		/// </summary>
		private void InitUnpackedAssemblies(Hashtable objUsedAssemblies)
		{
			//this section read the projects from solution file
			StreamReader srSr = File.OpenText(Context.Configuration.SolutionPath);
			string strLine = srSr.ReadToEnd();
			int intFrom = 0;
			do
			{
				intFrom = strLine.IndexOf("Project(", intFrom);
				if (intFrom >= 0)
				{
					int intaFrom = intFrom + 53;//53 is the lenght of the project header '?Project("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}")'
					int intbFrom = strLine.IndexOf("\"", intaFrom);
					// The 4 skips the closing quote, comma, space and opening quote between the
					// name and the path. For a line ending in = "Lib", "Lib\Lib.csproj", the name
					// is Lib and the path is Lib\Lib.csproj.
					int intCFrom = intbFrom + 4; // left before GUID part '"cSProject", "'
					int intdFrom = strLine.IndexOf("\"", intCFrom);
					string strName = strLine.Substring(intaFrom, intbFrom - intaFrom);
					if (strName != Context.Configuration.ApplicationName)
					{
						//Check if the project was already added by the default list
						if (!objUsedAssemblies.Contains(strName))
						{
							String strPath = strLine.Substring(intCFrom, intdFrom - intCFrom);
							// The relative project path is joined to the solution's folder. For
							// example, C:\sln\App.sln with Lib\Lib.csproj gives
							// C:\sln\Lib\Lib.csproj.
							strPath = string.Format(@"{0}\{1}", Path.GetDirectoryName(Context.Configuration.SolutionPath), strPath);
							
							// Solution folders stand in the solution like projects, but have no project file.
							if (File.Exists(strPath))
							{
								//Here we will check if the project is a VWGApplication or library
								XmlDocument objProjectXml = null;
								FileStream objFileStream = null;
								objFileStream = File.OpenRead(strPath);
								objProjectXml = new XmlDocument();
								objProjectXml.XmlResolver = null;
								objProjectXml.Load(objFileStream);
								objFileStream.Close();
								if (CheckIfTheProjectIsVWGLibrary(objProjectXml))
								{
									int m = strLine.IndexOf("{", intdFrom);
									int n = strLine.IndexOf("}", intdFrom);
									string strGUID = strLine.Substring(m, n - m + 1);

									// The type is told by the project's own folder, before strPath becomes the
									// output folder.
									AssemblyType objIsThemeProject = GetAssemblyType(strPath);

	                //that section find the destination path of the current configuration
									XmlNodeList objPropertyGroupElements = objProjectXml.GetElementsByTagName("PropertyGroup");
									foreach (XmlNode objPropertyGroup in objPropertyGroupElements)
									{
										// Only the first PropertyGroup whose Condition contains
										// the text "Configuration|Platform" past its first
										// character is used; the breaks stop at its first
										// OutputPath.
										if (objPropertyGroup.Attributes.Count > 0 && objPropertyGroup.Attributes["Condition"].InnerText.IndexOf(Program.ConfigurationName + "|" + Program.PlatformName) > 0)
										{
											foreach (XmlNode objPropertyNode in objPropertyGroup.ChildNodes)
											{
												if (objPropertyNode.Name == "OutputPath")
												{
													if (objPropertyNode.InnerText.Contains(":"))
													{
														strPath = objPropertyNode.InnerText;
													}
													else if (objPropertyNode.InnerText.Contains(".."))
													{
														// Joined to the project's folder like a plain relative path, then
														// the parent-folder segments are resolved.
														strPath = Path.GetFullPath(strPath.Remove(strPath.LastIndexOf("\\")) + "\\" + objPropertyNode.InnerText);
													}
													else
													{
														// A plain relative output path replaces the project
														// file name. For example, C:\sln\Lib\Lib.csproj with
														// bin\Debug\ gives C:\sln\Lib\bin\Debug\.
														strPath = strPath.Remove(strPath.LastIndexOf("\\"), strPath.Length - strPath.LastIndexOf("\\")) + "\\" + objPropertyNode.InnerText;
													}
													break;
												}
											}
											break;
										}
									}
								
									Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly = new Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly(strName, strPath, objIsThemeProject);//add new assembly node to the unpacked assemblies list

									if (File.Exists(objAssembly.Path + "\\" + objAssembly.Name +".dll"))
									{
										mobjUnpackedAssemblies.Items.Add(CreateUnpackedListViewItem(objAssembly));
									}
								}
							}
						}
					}
					// The search resumes after the project path, so the same entry is not found
					// again. The loop ends when IndexOf returns -1.
					intFrom = intdFrom;
				}
			} while (intFrom >= 0);


			////add the dlls to the unpacked listview
			foreach (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly in Context.Configuration.UnPackedDlls)
			{
				mobjUnpackedAssemblies.Items.Add(CreateUnpackedListViewItem(objAssembly));
			}
			srSr.Close();
		}

		/// <summary>
		/// True only when the first ProjectTypeGuids element's text equals this exact string. A
		/// project without that element gives false.
		/// </summary>
		private bool CheckIfTheProjectIsVWGLibrary(XmlDocument objProjectXml)
		{
            XmlElement objProperty = null;
            objProperty = (XmlElement)objProjectXml.GetElementsByTagName("ProjectTypeGuids")[0];
			if (objProperty != null && objProperty.InnerText == "{A1591282-1198-4647-A2B1-27E5FF5F6F3B};{fae04ec0-301f-11d3-bf4b-00c04f79efbc}")
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A project whose folder has a Theme subfolder is a ThemeProject; every other project is a
		/// LibraryProject.
		/// </summary>
		private AssemblyType GetAssemblyType(string strProjectPath)
		{
			string dirPath = Path.GetDirectoryName(strProjectPath);
			if (Directory.Exists(string.Format(@"{0}\Theme", dirPath)))
			{
				return AssemblyType.ThemeProject;
			}
			else
			{
				return AssemblyType.LibraryProject;
			}
		}
		
		/// <summary>
		/// The two columns are the name and the type text. Image 3 is the assembly icon in
		/// mobjImageList.
		/// </summary>
		private ListViewItem CreateUnpackedListViewItem(Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly)
		{
		  ListViewItem objListViewItem = new ListViewItem(new string[2] { objAssembly.Name, objAssembly.Type.ToString() }, 3);
			objListViewItem.Tag = objAssembly;
			return objListViewItem;
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Indexes follow the image list's keys: 0 for solution (null or any other object), 1 for
		/// the application, 2 for a package, 4 for a Primary package, and 3 for an assembly.
		/// </summary>
		private int GetIconIndex(object objItem)
		{
			if (objItem == null)
			{
				return 0;
			}
			else if (objItem is Configuration.Application)
			{
				return 1;
			}
			else if (objItem is Configuration.Assembly)
			{
				return 3;
			}
			else if (objItem is Configuration.Package)
			{
				Configuration.Package objPackage = objItem as Configuration.Package;
				if (objPackage.Type == PackageType.Primary)
				{
					return 4;
				}
				else
				{
					return 2;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns the selected node if it holds a Package, otherwise its parent. That is the
		/// package for an assembly node, the solution node for the application node, and null for
		/// the solution node or no selection.
		/// </summary>
		private TreeNode GetSelectedPackageNode()
		{
			TreeNode objPackageNode = null;
			if (mobjProjectTree.SelectedNode != null)
			{
				if (mobjProjectTree.SelectedNode.Tag is Configuration.Package)
				{
					objPackageNode = mobjProjectTree.SelectedNode;
				}
				else
				{
					objPackageNode = mobjProjectTree.SelectedNode.Parent;
				}
			}
			return objPackageNode;
		}

		#endregion

		#region Save

		/// <summary>
		/// The old config file is deleted first so the stream starts empty and no bytes of a longer
		/// old file remain. The .xap files are built only when UpdateWebConfig succeeds, and the
		/// return value reports exactly that.
		/// </summary>
		public bool Save()
		{
			XmlSerializer objSerializer = new XmlSerializer(typeof (Configuration.Application));
			File.Delete(Context.ConfigurationFile);
			FileStream objFileStream = File.OpenWrite(Context.ConfigurationFile);
			objSerializer.Serialize(objFileStream, Context.Configuration);
			objFileStream.Close();

			if (UpdateWebConfig())
			{
				GenerateXapFiles();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Themes are filled before packages because a newly created SilverlightPackages element is
		/// inserted after the Themes element. Web.config is written back only when
		/// CheckForWebConfigChanges reports a difference. False means the primary package has no
		/// theme and the run is silent.
		/// </summary>
		private bool UpdateWebConfig()
		{
			XmlElement objOldThemes = null;
			XmlDocument objWebConfig = null;
			XmlElement objWebGUIelement = null;
			XmlElement objNewThemes = null;
			XmlElement objSilverlightPackages = null;
			XmlElement objOldSilverlightPackages = null;

			FileStream objFileStream = null;
			objFileStream = File.OpenRead(Context.Configuration.ApplicationDir + "\\Web.config");
			objWebConfig = new XmlDocument();
			objWebConfig.XmlResolver = null;
			objWebConfig.Load(objFileStream);
			objFileStream.Close();

			objWebGUIelement = objWebGUIelement = (XmlElement)objWebConfig.GetElementsByTagName("WebGUI")[0];
			if (FillWebConfigThemesElement(objWebConfig, ref objNewThemes, ref objOldThemes, ref objWebGUIelement))
			{
				FillWebConfigPackageElements(objWebConfig, objWebGUIelement, ref objNewThemes, ref objSilverlightPackages, ref objOldSilverlightPackages);

				if (CheckForWebConfigChanges(objNewThemes, objOldThemes, objSilverlightPackages, objOldSilverlightPackages, objWebConfig))
				{
					XmlTextWriter objXmlTextWriter = new XmlTextWriter(Context.Configuration.ApplicationDir + "\\Web.config", null);
					objXmlTextWriter.Formatting = Formatting.Indented;
					objWebConfig.WriteTo(objXmlTextWriter);
					objXmlTextWriter.Flush();
					objXmlTextWriter.Close();
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The old element is cloned before RemoveAll, which clears both children and attributes,
		/// so the comparison can still see the old content. "primary" is always the first package's
		/// name. Each assembly is written as Name, Version=…, Culture=…, PublicKeyToken=… from the
		/// Assembly fields.
		/// </summary>
		private void FillWebConfigPackageElements(XmlDocument objWebConfig, XmlElement objWebGUIelement, ref XmlElement objThemes, ref XmlElement objSilverlightPackages, ref XmlElement objOldSilverlightPackages)
		{
			XmlAttribute objAttribute = null;
			objSilverlightPackages = (XmlElement)objWebConfig.GetElementsByTagName("SilverlightPackages")[0];
			if (objSilverlightPackages == null)
			{
				objSilverlightPackages = objWebConfig.CreateElement("SilverlightPackages");
				objWebGUIelement.InsertAfter(objSilverlightPackages, objThemes);
			}
			objOldSilverlightPackages = (XmlElement)objSilverlightPackages.Clone();
			objSilverlightPackages.RemoveAll();


			objAttribute = objWebConfig.CreateAttribute("primary");
			objAttribute.Value = Context.Configuration.Packages[0].Name;
			objSilverlightPackages.Attributes.Append(objAttribute);
			foreach (Package objPackage in Context.Configuration.Packages)
			{
				XmlElement objPack = objWebConfig.CreateElement("SilverlightPackage");
				objAttribute = objWebConfig.CreateAttribute("name");
				objAttribute.Value = objPackage.Name;
				objPack.Attributes.Append(objAttribute);
				foreach (Assembly objAssembly in objPackage.Assemblies)
				{
					XmlElement objAsem = objWebConfig.CreateElement("Assembly");
					objAttribute = objWebConfig.CreateAttribute("name");
					objAttribute.Value = objAssembly.Name + ", Version="+objAssembly.Version+", Culture="+ objAssembly.Culture+ ", PublicKeyToken="+objAssembly.PublicKeyToken;
					objAsem.Attributes.Append(objAttribute);
					objPack.AppendChild(objAsem);
				}
				objSilverlightPackages.AppendChild(objPack);
			}
		}

		/// <summary>
		/// Only the first package's assemblies become themes: ThemeProject assemblies, and Dll
		/// assemblies whose name contains "Theme". A theme's Name is the text after the last dot,
		/// so My.Themes.Blue gives Blue. With no theme, silent mode opens a new application
		/// instance and returns false; otherwise an exception is thrown. Selected is always written
		/// as "Default" here; the change checks may restore the old value.
		/// </summary>
		private bool FillWebConfigThemesElement(XmlDocument objWebConfig, ref XmlElement objNewThemes, ref XmlElement objOldThemes, ref XmlElement objWebGUIelement)
		{
			XmlAttribute objAttribute = null;
			objNewThemes = (XmlElement)objWebConfig.GetElementsByTagName("Themes")[0];
			if (objNewThemes == null)
			{
				objNewThemes = objWebConfig.CreateElement("Themes");
				objWebGUIelement.InsertAfter(objNewThemes, objWebConfig.GetElementsByTagName("Controls")[0]);
			}
			objOldThemes = (XmlElement)objNewThemes.Clone();
			objNewThemes.RemoveAll();
			foreach (Assembly objAssembly in Context.Configuration.Packages[0].Assemblies)
			{
				if (objAssembly.Type == Type.ThemeProject || (objAssembly.Type == Type.Dll && objAssembly.Name.Contains("Theme")))
				{
					XmlElement objTheme = objWebConfig.CreateElement("Theme");
					objAttribute = objWebConfig.CreateAttribute("Name");
					objAttribute.Value = objAssembly.Name.Substring(objAssembly.Name.LastIndexOf('.') + 1);

					objTheme.Attributes.Append(objAttribute);
					objAttribute = objWebConfig.CreateAttribute("Assembly");
					objAttribute.Value = "Gizmox.WebGUI.Themes.Vista";
					objTheme.Attributes.Append(objAttribute);
					objAttribute = objWebConfig.CreateAttribute("SilverlightAssembly");
					objAttribute.Value = objAssembly.Name + ", Version=" + objAssembly.Version + ", Culture=" + objAssembly.Culture + ", PublicKeyToken=" + objAssembly.PublicKeyToken;
					objTheme.Attributes.Append(objAttribute);

					objNewThemes.AppendChild(objTheme);
				}
			}
			if(objNewThemes.ChildNodes.Count <= 0)
			{
				if(Program.IsSilent)
				{
					Program.OpenNewApplicationInstance();
					return false;
				}
				else
				{
					throw new Exception("The primary package contains no themes."
			+ "\r\n" + " You should add at least one theme to the primary package.");
				}
			}

			objAttribute = objWebConfig.CreateAttribute("Selected");
			objAttribute.Value = "Default";
			objNewThemes.Attributes.Append(objAttribute);
			return true;
		}

		/// <summary>
		/// ClientBin is emptied first, so packages that no longer exist leave no .xap behind. Each
		/// package then becomes &lt;package name&gt;.xap there.
		/// </summary>
		private void GenerateXapFiles()
		{
			DirectoryElement.DeleteAllDirectoryContents(Context.Configuration.ApplicationDir + "\\ClientBin");
			foreach (Package objPackage in Context.Configuration.Packages)
			{
				GenerateXapFile(objPackage);
			}
		}

		/// <summary>
		/// The manifest is written to one fixed path and deleted after compression. So packages are
		/// built one at a time, each with its own manifest.
		/// </summary>
		private void GenerateXapFile(Package objPackage)
		{
			List<FileElement> fileElementColection = GenerateFileElementList(objPackage);
			string manifestPath = CreateAppManifest(objPackage);
			fileElementColection.Add(new FileElement(manifestPath));
			CompressionElement ce = new CompressionElement();
			ce.CompressFileColection(fileElementColection, string.Format(@"{0}\ClientBin", Context.Configuration.ApplicationDir), objPackage.Name + ".xap");
			File.Delete(manifestPath);
		}

		/// <summary>
		/// A Path that already contains "&lt;Name&gt;.dll" is used as the file itself. Otherwise a
		/// parameter path is resolved and stored back on the assembly, then the file is
		/// Path\Name.dll. Save serialized the configuration before this runs, so the resolved path
		/// is not in that saved file.
		/// </summary>
		private List<FileElement> GenerateFileElementList(Package objPackage)
		{
			List<FileElement> undeflist = new List<FileElement>();
			foreach (Assembly objAssembly in objPackage.Assemblies)
			{
				FileElement fe = null;
				if (objAssembly.Path.Contains(objAssembly.Name + ".dll"))
				{
					fe = new FileElement(objAssembly.Path);
				}
				else
				{
					if (ToolConfig.IsParameter(objAssembly.Path))
					{
						objAssembly.Path = ToolConfig.ReplaceParameter(objAssembly.Path);
					}
					fe = new FileElement(string.Format(@"{0}\{1}.dll", objAssembly.Path, objAssembly.Name));
				}
				undeflist.Add(fe);
			}
			return undeflist;
		}

		/// <summary>
		/// Builds AppManifest.xaml with a Deployment root and one AssemblyPart per assembly. Each
		/// part uses the assembly name as x:Name and Name.dll as its Source, matching the dll files
		/// GenerateFileElementList collects. The full path of the written file is returned.
		/// </summary>
		private string CreateAppManifest(Package objPackage)
		{
			XmlDocument objXmlDocument = new XmlDocument();
			

			XmlElement objDeploymentElement = objXmlDocument.CreateElement("Deployment");
			XmlAttribute objAttribute = objXmlDocument.CreateAttribute("xmlns");
			objAttribute.Value = "http://schemas.microsoft.com/client/2007/deployment";
			objDeploymentElement.Attributes.Append(objAttribute);
			objAttribute = objXmlDocument.CreateAttribute("xmlns:x");
			objAttribute.Value = "http://schemas.microsoft.com/winfx/2006/xaml";
			objDeploymentElement.Attributes.Append(objAttribute);

			objAttribute = objXmlDocument.CreateAttribute("EntryPointAssembly");
			objAttribute.Value = "Gizmox.WebGUI.Silverlight";
			objDeploymentElement.Attributes.Append(objAttribute);
			objAttribute = objXmlDocument.CreateAttribute("EntryPointType");
			objAttribute.Value = "Gizmox.WebGUI.Silverlight.App";
			objDeploymentElement.Attributes.Append(objAttribute);
			objAttribute = objXmlDocument.CreateAttribute("RuntimeVersion");
			objAttribute.Value = "2.0.30523.6";
			objDeploymentElement.Attributes.Append(objAttribute);

			XmlElement objPartsElement = objXmlDocument.CreateElement("Deployment.Parts");

			foreach (Assembly objAssembly in objPackage.Assemblies)
			{
				XmlElement objAsemPart = objXmlDocument.CreateElement("AssemblyPart");
				objAttribute = objXmlDocument.CreateAttribute("x:Name", "http://schemas.microsoft.com/winfx/2006/xaml");
				objAttribute.Value = objAssembly.Name;
				objAsemPart.Attributes.Append(objAttribute);
				objAttribute = objXmlDocument.CreateAttribute("Source");
				objAttribute.Value = objAssembly.Name+".dll";
				objAsemPart.Attributes.Append(objAttribute);
				objPartsElement.AppendChild(objAsemPart);
			}
			objDeploymentElement.AppendChild(objPartsElement);
			objXmlDocument.AppendChild(objDeploymentElement);

			XmlTextWriter objXmlTextWriter = new XmlTextWriter(Context.Configuration.ApplicationDir + "\\AppManifest.xaml", null);
			objXmlTextWriter.Formatting = Formatting.Indented;
			objXmlDocument.WriteTo(objXmlTextWriter);
			objXmlTextWriter.Flush();
			objXmlTextWriter.Close();

			return (Context.Configuration.ApplicationDir + "\\AppManifest.xaml");
		}
		

		#endregion

		#region Add\Remove Packages

		/// <summary>
		/// Selects the first package under the application, so AddAssemblyToPackage targets it. The
		/// tree must therefore hold at least one package. Every listed assembly not flagged
		/// RemovedByUser moves there, which places newly found solution projects while keeping user
		/// removals and unused defaults in the list.
		/// </summary>
		private void SetAllUnpackedAssembllyToDefaultPackage()
		{
			mobjProjectTree.SelectedNode = mobjProjectTree.Nodes[0].Nodes[0].Nodes[0];
			// A copy of the items is walked, as items are removed on the way.
			foreach (ListViewItem objItem in new ArrayList(mobjUnpackedAssemblies.Items))
			{
				Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly = (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly)objItem.Tag;
				if (!objAssembly.RemovedByUser)
				{
					AddAssemblyToPackage(objAssembly);
					mobjUnpackedAssemblies.Items.Remove(objItem);
				}
			}
		}

		/// <summary>
		/// The target is whatever GetSelectedPackageNode returns, so a package or assembly node
		/// must be selected. The node and the list entry are appended at the same position.
		/// </summary>
		private void AddAssemblyToPackage(Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly)
		{
			TreeNode objTempNode = null;
			TreeNode objParentNode = null;

			objParentNode = GetSelectedPackageNode();
			objTempNode = objParentNode.Nodes.Add(objAssembly.Name, objAssembly.Name, 3, 3);
			Context.Configuration.Packages[objParentNode.Index].Assemblies.Add(objAssembly);
			objTempNode.Tag = objAssembly;
		}

		#endregion

		#region ApplicationContext

		/// <summary>
		/// Read on every access, never kept in a field, so a reset or replaced context is seen at
		/// once.
		/// </summary>
		private ApplicationContext Context
		{
			get { return ApplicationContext.Current; }
		}

		#endregion

		#region Clean

		/// <summary>
		/// Resets the context and empties both views, so CreatePackages can rebuild them from
		/// scratch.
		/// </summary>
		public void CleanControl()
		{
			if (Context != null)
			{
				Context.Reset();
			}

			mobjProjectTree.Nodes.Clear();
			mobjUnpackedAssemblies.Items.Clear();
		}

		#endregion

		#region Check If web.config changed

		/// <summary>
		/// The theme check runs first; because of ||, the package check runs only when the themes
		/// match.
		/// </summary>
		private bool CheckForWebConfigChanges(XmlElement objNewThemes, XmlElement objOldThemes, XmlElement objSilverlightPackages, XmlElement objOldSilverlightPackages, XmlDocument objWebConfig)
		{
			if (CheckForChangesInThemeElement(objNewThemes, objOldThemes, objSilverlightPackages, objOldSilverlightPackages, objWebConfig) ||
			    CheckForChangesInPackageElement(objSilverlightPackages, objOldSilverlightPackages, objWebConfig))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Changed when the package counts differ, when a new package name has no old package of
		/// the same name, or when an assembly name in a matched package is missing from the old
		/// one. Before reporting a change, the old primary is put back if some new package still
		/// has that name.
		/// </summary>
		private bool CheckForChangesInPackageElement(XmlElement objSilverlightPackages, XmlElement objOldSilverlightPackages, XmlDocument objWebConfig)
		{
			string strOldPrimary;
			bool blnDiffPrimary = false;
			bool blnPrimaryFound = false;

			strOldPrimary = objOldSilverlightPackages.GetAttribute("primary");

			if (objSilverlightPackages.ChildNodes.Count != objOldSilverlightPackages.ChildNodes.Count)
			{
				KeepOldSelectedElement(objSilverlightPackages, strOldPrimary, "primary", objWebConfig);
				return true;
			}

			if (strOldPrimary != objSilverlightPackages.GetAttribute("primary"))
			{
				blnDiffPrimary = true;
			}

			foreach (XmlElement objSilverlightPackage in objSilverlightPackages.ChildNodes)
			{
				bool blnPackageFound = false;

				// Set only when the primary changed and the old primary still names one of the new
				// packages.
				if (blnDiffPrimary && strOldPrimary == objSilverlightPackage.GetAttribute("name"))
				{
					blnPrimaryFound = true;
				}

				foreach (XmlElement objOldSilverlightPackage in objOldSilverlightPackages.ChildNodes)
				{
					if (objSilverlightPackage.GetAttribute("name") == objOldSilverlightPackage.GetAttribute("name"))
					{
						foreach (XmlElement objAssembly in objSilverlightPackage.ChildNodes)
						{
							bool blnAssemblyFound = false;
							foreach (XmlElement objOldAssembly in objOldSilverlightPackage.ChildNodes)
							{
								if (objAssembly.GetAttribute("name") == objOldAssembly.GetAttribute("name"))
								{
									blnAssemblyFound = true;
									break;
								}
							}
							if (!blnAssemblyFound)
							{
								KeepOldSelectedElement(objSilverlightPackages, strOldPrimary, "primary", objWebConfig);
								return true;
							}
						}
						blnPackageFound = true;
					}
				}

				if (!blnPackageFound)
				{
					KeepOldSelectedElement(objSilverlightPackages, strOldPrimary, "primary", objWebConfig);
					return true;
				}
			}

			if (!blnPrimaryFound)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The new Selected is always "Default", so the old one is read from the clone. The themes
		/// count as changed when the counts differ, when a new theme name has no old match, or when
		/// a matched theme's Assembly or SilverlightAssembly differs. If the old selected name is
		/// still an old theme, Selected reverts to it during the scan.
		/// </summary>
		private bool CheckForChangesInThemeElement(XmlElement objNewThemes, XmlElement objOldThemes, XmlElement objSilverlightPackages, XmlElement objOldSilverlightPackages, XmlDocument objWebConfig)
		{
			string strOldSelected = objOldThemes.GetAttribute("Selected");
			bool blnSelectedfoundAgain = false;
			if (objNewThemes.ChildNodes.Count != objOldThemes.ChildNodes.Count)
			{
				KeepOldSelectedElement(objNewThemes, strOldSelected, "Selected", objWebConfig);
				KeepOldSelectedElement(objSilverlightPackages, strOldSelected, "primary", objWebConfig);
				return true;
			}


			bool blnDiffSelected = false;
			if (objNewThemes.GetAttribute("Selected") != strOldSelected)
			{
				blnDiffSelected = true;
			}
			else
			{
				blnSelectedfoundAgain = true;
			}

			foreach (XmlElement objNewTheme in objNewThemes.ChildNodes)
			{
				bool blnNodeFound = false;
				foreach (XmlElement objOldTheme in objOldThemes.ChildNodes)
				{
					if (blnDiffSelected)
					{
						if (objOldTheme.GetAttribute("Name") == strOldSelected)
						{
							objNewThemes.Attributes["Selected"].Value = strOldSelected;
							blnSelectedfoundAgain = true;
						}
					}

					if (objNewTheme.GetAttribute("Name") == objOldTheme.GetAttribute("Name"))
					{
						blnNodeFound = true;

						if (objNewTheme.GetAttribute("Assembly") != objOldTheme.GetAttribute("Assembly") ||
						    objNewTheme.GetAttribute("SilverlightAssembly") != objOldTheme.GetAttribute("SilverlightAssembly"))
						{
							if (blnDiffSelected)
							{
								KeepOldSelectedElement(objNewThemes, strOldSelected, "Selected", objWebConfig);
							}
							KeepOldSelectedElement(objSilverlightPackages, strOldSelected, "primary", objWebConfig);
							return true;
						}
					}
				}
				if (!blnNodeFound)
				{
					if (blnDiffSelected)
					{
						KeepOldSelectedElement(objNewThemes, strOldSelected, "Selected", objWebConfig);
					}
					KeepOldSelectedElement(objSilverlightPackages, strOldSelected, "primary", objWebConfig);
					return true;
				}
			}

			if (!blnSelectedfoundAgain)
			{
				KeepOldSelectedElement(objSilverlightPackages, strOldSelected, "primary", objWebConfig);
				return true;
			}

			return false;
		}

		/// <summary>
		/// The attribute is set back to the old value only when some child's name ("Name" on a
		/// theme, "name" on a package) equals it. Otherwise the newly written value stays.
		/// </summary>
		private void KeepOldSelectedElement(XmlElement objNewThemes, string strOldSelected, string strAttributeName, XmlDocument objWebConfig)
		{
			foreach (XmlElement objTheme in objNewThemes.ChildNodes)
			{
				if (objTheme.GetAttribute(objTheme.Name == "Theme" ? "Name" : "name") == strOldSelected)
				{
					// XmlAttributeCollection.Append replaces any attribute of the same name, so
					// the element keeps a single copy of the attribute.
					XmlAttribute objAttribute = objWebConfig.CreateAttribute(strAttributeName);
					objAttribute.Value = strOldSelected;
					objNewThemes.Attributes.Append(objAttribute);
					objNewThemes.Attributes[strAttributeName].Value = strOldSelected;
				}
			}
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView mobjProjectTree;
		private System.Windows.Forms.ListView mobjUnpackedAssemblies;
		private System.Windows.Forms.OpenFileDialog mobjOpenFileDialog;
		private System.Windows.Forms.Panel mobjMainPanel;
		private System.Windows.Forms.Panel mobjItemChooserButtons;
		private System.Windows.Forms.ColumnHeader mobjName;
		private System.Windows.Forms.ColumnHeader mobjColumnType;
		private System.Windows.Forms.Splitter mobjSplitter;
		private System.Windows.Forms.Button mobjButtonRemoveAll;
		private System.Windows.Forms.Button mobjButtonAddAll;
		private System.Windows.Forms.Button mobjButtonRemoveSingle;
		private System.Windows.Forms.Button mobjButtonAddSingle;
		private System.Windows.Forms.ContextMenuStrip mobjApplicationContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem mobjAddPackageToolStripMenuItem;
		private System.Windows.Forms.ImageList mobjImageList;
		private System.Windows.Forms.ToolStripMenuItem mobDeletePackageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mobjAddDllToolStripMenuItem;

		/// <summary>
		/// components holds the context menu and the image list, which are created with this
		/// container in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the tree on the left, a splitter, a column of move buttons, and the unpacked
		/// list filling the rest. The buttons "&lt;" and "&lt;&lt;" add to a package, and "&gt;"
		/// and "&gt;&gt;" remove from one. The image list keys are set at the indexes GetIconIndex
		/// returns. The buttons and the list start disabled until a tree node is selected.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Packager));
			this.mobjProjectTree = new System.Windows.Forms.TreeView();
			this.mobjApplicationContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mobjAddPackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobDeletePackageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobjAddDllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobjImageList = new System.Windows.Forms.ImageList(this.components);
			this.mobjUnpackedAssemblies = new System.Windows.Forms.ListView();
			this.mobjName = new System.Windows.Forms.ColumnHeader();
			this.mobjColumnType = new System.Windows.Forms.ColumnHeader();
			this.mobjOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mobjMainPanel = new System.Windows.Forms.Panel();
			this.mobjItemChooserButtons = new System.Windows.Forms.Panel();
			this.mobjButtonRemoveAll = new System.Windows.Forms.Button();
			this.mobjButtonAddAll = new System.Windows.Forms.Button();
			this.mobjButtonRemoveSingle = new System.Windows.Forms.Button();
			this.mobjButtonAddSingle = new System.Windows.Forms.Button();
			this.mobjSplitter = new System.Windows.Forms.Splitter();
			this.mobjApplicationContextMenuStrip.SuspendLayout();
			this.mobjMainPanel.SuspendLayout();
			this.mobjItemChooserButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// mobjProjectTree
			// 
			this.mobjProjectTree.ContextMenuStrip = this.mobjApplicationContextMenuStrip;
			this.mobjProjectTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.mobjProjectTree.HideSelection = false;
			this.mobjProjectTree.ImageIndex = 0;
			this.mobjProjectTree.ImageList = this.mobjImageList;
			this.mobjProjectTree.Location = new System.Drawing.Point(0, 0);
			this.mobjProjectTree.Name = "mobjProjectTree";
			this.mobjProjectTree.SelectedImageIndex = 0;
			this.mobjProjectTree.Size = new System.Drawing.Size(360, 376);
			this.mobjProjectTree.TabIndex = 0;
			this.mobjProjectTree.DoubleClick += new System.EventHandler(this.mobjProjectTree_DoubleClick);
			this.mobjProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mobjProjectTree_AfterSelect);
			// 
			// mobjApplicationContextMenuStrip
			// 
			this.mobjApplicationContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mobjAddPackageToolStripMenuItem,
				this.mobDeletePackageToolStripMenuItem,
				this.mobjAddDllToolStripMenuItem});
			this.mobjApplicationContextMenuStrip.Name = "contextMenuStrip1";
			this.mobjApplicationContextMenuStrip.Size = new System.Drawing.Size(149, 70);
			this.mobjApplicationContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.mobjApplicationContextMenuStrip_Opening);
			// 
			// mobjAddPackageToolStripMenuItem
			// 
			this.mobjAddPackageToolStripMenuItem.Name = "mobjAddPackageToolStripMenuItem";
			this.mobjAddPackageToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.mobjAddPackageToolStripMenuItem.Text = "Add Package..";
			this.mobjAddPackageToolStripMenuItem.Click += new System.EventHandler(this.mobjAddPackageToolStripMenuItem_Click);
			// 
			// mobDeletePackageToolStripMenuItem
			// 
			this.mobDeletePackageToolStripMenuItem.Name = "mobDeletePackageToolStripMenuItem";
			this.mobDeletePackageToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.mobDeletePackageToolStripMenuItem.Text = "Delete Package";
			this.mobDeletePackageToolStripMenuItem.Click += new System.EventHandler(this.mobjDeletePackageToolStripMenuItem_Click);
			// 
			// mobjAddDllToolStripMenuItem
			// 
			this.mobjAddDllToolStripMenuItem.Name = "mobjAddDllToolStripMenuItem";
			this.mobjAddDllToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.mobjAddDllToolStripMenuItem.Text = "Add Dll";
			this.mobjAddDllToolStripMenuItem.Click += new System.EventHandler(this.mobjAddDllToolStripMenuItem_Click);
			// 
			// mobjImageList
			// 
			this.mobjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjImageList.ImageStream")));
			this.mobjImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mobjImageList.Images.SetKeyName(0, "solution.PNG");
			this.mobjImageList.Images.SetKeyName(1, "project.PNG");
			this.mobjImageList.Images.SetKeyName(2, "package.PNG");
			this.mobjImageList.Images.SetKeyName(3, "assembly.PNG");
			this.mobjImageList.Images.SetKeyName(4, "primary_package.png");
			// 
			// mobjUnpackedAssemblies
			// 
			this.mobjUnpackedAssemblies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.mobjName,
				this.mobjColumnType});
			this.mobjUnpackedAssemblies.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjUnpackedAssemblies.Enabled = false;
			this.mobjUnpackedAssemblies.FullRowSelect = true;
			this.mobjUnpackedAssemblies.HideSelection = false;
			this.mobjUnpackedAssemblies.Location = new System.Drawing.Point(411, 0);
			this.mobjUnpackedAssemblies.MultiSelect = false;
			this.mobjUnpackedAssemblies.Name = "mobjUnpackedAssemblies";
			this.mobjUnpackedAssemblies.Size = new System.Drawing.Size(241, 376);
			this.mobjUnpackedAssemblies.TabIndex = 0;
			this.mobjUnpackedAssemblies.UseCompatibleStateImageBehavior = false;
			this.mobjUnpackedAssemblies.View = System.Windows.Forms.View.Details;
			this.mobjUnpackedAssemblies.SelectedIndexChanged += new System.EventHandler(this.mobjUnpackedAssemblies_SelectedIndexChanged);
			this.mobjUnpackedAssemblies.DoubleClick += new System.EventHandler(this.mobjUnpackedAssemblies_DoubleClick);
			// 
			// mobjName
			// 
			this.mobjName.Text = "Assembly Name";
			this.mobjName.Width = 181;
			// 
			// mobjColumnType
			// 
			this.mobjColumnType.Text = "Assembly Type";
			this.mobjColumnType.Width = 100;
			// 
			// mobjOpenFileDialog
			// 
			this.mobjOpenFileDialog.FileName = "openFileDialog1";
			// 
			// mobjMainPanel
			// 
			this.mobjMainPanel.Controls.Add(this.mobjUnpackedAssemblies);
			this.mobjMainPanel.Controls.Add(this.mobjItemChooserButtons);
			this.mobjMainPanel.Controls.Add(this.mobjSplitter);
			this.mobjMainPanel.Controls.Add(this.mobjProjectTree);
			this.mobjMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjMainPanel.Location = new System.Drawing.Point(0, 0);
			this.mobjMainPanel.Name = "mobjMainPanel";
			this.mobjMainPanel.Size = new System.Drawing.Size(652, 376);
			this.mobjMainPanel.TabIndex = 3;
			// 
			// mobjItemChooserButtons
			// 
			this.mobjItemChooserButtons.Controls.Add(this.mobjButtonRemoveAll);
			this.mobjItemChooserButtons.Controls.Add(this.mobjButtonAddAll);
			this.mobjItemChooserButtons.Controls.Add(this.mobjButtonRemoveSingle);
			this.mobjItemChooserButtons.Controls.Add(this.mobjButtonAddSingle);
			this.mobjItemChooserButtons.Dock = System.Windows.Forms.DockStyle.Left;
			this.mobjItemChooserButtons.Location = new System.Drawing.Point(363, 0);
			this.mobjItemChooserButtons.Name = "mobjItemChooserButtons";
			this.mobjItemChooserButtons.Size = new System.Drawing.Size(48, 376);
			this.mobjItemChooserButtons.TabIndex = 2;
			// 
			// mobjButtonRemoveAll
			// 
			this.mobjButtonRemoveAll.Enabled = false;
			this.mobjButtonRemoveAll.Location = new System.Drawing.Point(5, 156);
			this.mobjButtonRemoveAll.Name = "mobjButtonRemoveAll";
			this.mobjButtonRemoveAll.Size = new System.Drawing.Size(36, 26);
			this.mobjButtonRemoveAll.TabIndex = 0;
			this.mobjButtonRemoveAll.Text = ">>";
			this.mobjButtonRemoveAll.UseVisualStyleBackColor = true;
			this.mobjButtonRemoveAll.Click += new System.EventHandler(this.mobjButtonRemoveAll_Click);
			// 
			// mobjButtonAddAll
			// 
			this.mobjButtonAddAll.Enabled = false;
			this.mobjButtonAddAll.Location = new System.Drawing.Point(5, 124);
			this.mobjButtonAddAll.Name = "mobjButtonAddAll";
			this.mobjButtonAddAll.Size = new System.Drawing.Size(36, 26);
			this.mobjButtonAddAll.TabIndex = 0;
			this.mobjButtonAddAll.Text = "<<";
			this.mobjButtonAddAll.UseVisualStyleBackColor = true;
			this.mobjButtonAddAll.Click += new System.EventHandler(this.mobjButtonAddAll_Click);
			// 
			// mobjButtonRemoveSingle
			// 
			this.mobjButtonRemoveSingle.Enabled = false;
			this.mobjButtonRemoveSingle.Location = new System.Drawing.Point(5, 92);
			this.mobjButtonRemoveSingle.Name = "mobjButtonRemoveSingle";
			this.mobjButtonRemoveSingle.Size = new System.Drawing.Size(36, 26);
			this.mobjButtonRemoveSingle.TabIndex = 0;
			this.mobjButtonRemoveSingle.Text = ">";
			this.mobjButtonRemoveSingle.UseVisualStyleBackColor = true;
			this.mobjButtonRemoveSingle.Click += new System.EventHandler(this.mobjButtonRemoveSingle_Click);
			// 
			// mobjButtonAddSingle
			// 
			this.mobjButtonAddSingle.Enabled = false;
			this.mobjButtonAddSingle.Location = new System.Drawing.Point(5, 60);
			this.mobjButtonAddSingle.Name = "mobjButtonAddSingle";
			this.mobjButtonAddSingle.Size = new System.Drawing.Size(36, 26);
			this.mobjButtonAddSingle.TabIndex = 0;
			this.mobjButtonAddSingle.Text = "<";
			this.mobjButtonAddSingle.UseVisualStyleBackColor = true;
			this.mobjButtonAddSingle.Click += new System.EventHandler(this.mobjButtonAddSingle_Click);
			// 
			// mobjSplitter
			// 
			this.mobjSplitter.Location = new System.Drawing.Point(360, 0);
			this.mobjSplitter.Name = "mobjSplitter";
			this.mobjSplitter.Size = new System.Drawing.Size(3, 376);
			this.mobjSplitter.TabIndex = 3;
			this.mobjSplitter.TabStop = false;
			// 
			// Packager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mobjMainPanel);
			this.Name = "Packager";
			this.Size = new System.Drawing.Size(652, 376);
			this.Load += new System.EventHandler(this.mobjPackager_Load);
			this.mobjApplicationContextMenuStrip.ResumeLayout(false);
			this.mobjMainPanel.ResumeLayout(false);
			this.mobjItemChooserButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
