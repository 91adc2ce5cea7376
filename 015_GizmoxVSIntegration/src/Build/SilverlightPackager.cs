/*
 * Packages Silverlight assemblies into XAP files when the configuration enables Silverlight. First
 * it makes sure every required assembly is in some configured package, adding missing ones to the
 * primary package. Required means a common set plus any assembly named by a
 * SilverlightControlAttribute on a registered control. It then resolves configured assemblies to
 * files, walks their references into a dependency map and resolves theme assemblies. Each
 * package's assemblies and their transitive dependencies, minus system assemblies, are then copied
 * into a staging folder with a generated AppManifest.xaml, zipped to a .xap, and the folder is
 * deleted. Later steps read fields filled by earlier ones, so the order in Execute matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTEProject = EnvDTE.Project;

namespace Gizmox.VSIntegration.Build
{
	/// <summary>
	/// Defines a task that packages Silverlight assemblies to XAP files.
	/// </summary>
	[ComVisible(true)]
	public class SilverlightPackager : BuildTask
	{
		/// <summary>
		/// Field that holds all available controls.
		/// </summary>
		private object[] mobjAvailableControls;

		/// <summary>
		/// Holds all resolved assemblies that should be added to the xap's.
		/// </summary>
		private Dictionary<string, string> mobjResolvedAssemblies;

		/// <summary>
		/// Holds all resolved themes that should be added to the xap's.
		/// </summary>
		private List<string> mobjResolvedThemes;

		/// <summary>
		/// Holds all resolved assemblies dependencies.
		/// </summary>
		private Dictionary<string, string[]> mobjAssembliesDependencies;

		/// <summary>
		/// Holds the configured silverlight packages.
		/// </summary>
		private object[] mobjPackages = null;

		/// <summary>
		/// Holds the primary silverlight package.
		/// </summary>
		private object mobjPrimaryPackage = null;

		/// <summary>
		/// Execute the task.
		/// </summary>
		public override void Execute()
		{
			// When Silverlight is disabled nothing runs, so no XAP files are created or removed.
			if (Config.SilverlightEnabled)
			{
				// Both values are read once here and shared by all the steps below;
				// AddMissingAssemblies adds to the object held in mobjPrimaryPackage.
				mobjPackages = Config.SilverlightPackages;
				mobjPrimaryPackage = Config.SilverlightPrimaryPackage;
				// ResolveAssembliesAndDependencies fills the path and dependency maps, and
				// AddThemeAssemblies fills the theme list, that CreateSilverlightPackages reads.
				// All three are new collections on each run.
				this.AddMissingAssemblies();
				this.ResolveAssembliesAndDependencies();
				this.AddThemeAssemblies();
				this.CreateSilverlightPackages();
			}
		}

		/// <summary>
		/// Resolves one theme assembly name to a file path through the same lookup used for package
		/// assemblies, then appends the path to mobjResolvedThemes. An empty name is ignored, and a
		/// name that does not resolve is logged as a warning and left out.
		/// </summary>
		private void AddThemeAssembly(string strAssemblyName)
		{
			if (!string.IsNullOrEmpty(strAssemblyName))
			{
				string strThemePath = VWGHelperMethods.ResolveSilverlightReference(Project, strAssemblyName);
				if (!string.IsNullOrEmpty(strThemePath))
				{
					mobjResolvedThemes.Add(strThemePath);
				}
				else
				{
					LogWarning(string.Format("Cound not resolve silverlight theme named '{0}'.", strAssemblyName));
				}
			}
		}

		/// <summary>
		/// Adds themes to the package.
		/// </summary>
		private void AddThemeAssemblies()
		{
			mobjResolvedThemes = new List<string>();
			foreach (ConfigThemeData objThemeData in Config.Themes)
			{
				AddThemeAssembly(objThemeData.Assembly);
			}

			// If there were no theme assemblies found add the default theme.
			if (mobjResolvedThemes.Count == 0)
			{
				// The fallback also applies when themes are configured but none of them resolved,
				// because the check is on the resolved count rather than on Config.Themes.
				string strDefaultThemeName = string.Empty;
				string strDefaultThemeAssembly = string.Empty;
				VWGHelperMethods.GetDefaultTheme(Project, out strDefaultThemeName, out strDefaultThemeAssembly);
				AddThemeAssembly(strDefaultThemeAssembly);
			}
		}

		/// <summary>
		/// Builds one XAP per configured package. Names are reduced to short names so they match
		/// the keys of mobjResolvedAssemblies and mobjAssembliesDependencies. Each package's list
		/// holds its assemblies plus everything they depend on transitively.
		/// </summary>
		private void CreateSilverlightPackages()
		{
			Dictionary<string, string[]> dictAssemblies = new Dictionary<string, string[]>();

			// Resolve all xap assemblies and their dependencies.
			foreach (ConfigSilverlightPackageData objPackage in mobjPackages)
			{
				List<string> objXAPAssemblies = new List<string>();
				foreach (ConfigSilverlightPackageAssemblyData objAssemblyData in objPackage.Assemblies)
				{
					string strAssemblyName = VWGHelperMethods.GetAssemblyShortName(objAssemblyData.Name);
					objXAPAssemblies.Add(strAssemblyName);
					AddXAPAssemblyDepencies(strAssemblyName, objXAPAssemblies);
				}

				// Keyed by package name, so two packages with the same name leave only the later
				// list.
				dictAssemblies[objPackage.Name] = objXAPAssemblies.ToArray();
			}

			//Create client bin directory
			string strClientBinFolder = Path.Combine(Path.GetDirectoryName(VWGHelperMethods.GetProjectFile(Project)), "ClientBin");
			// CreateDirectory returns the existing folder when ClientBin is already there, so
			// repeated builds reuse it.
			DirectoryInfo objClientBinPath = Directory.CreateDirectory(strClientBinFolder);
			if (objClientBinPath != null)
			{
				foreach (string strPackageName in dictAssemblies.Keys)
				{
					// The staging folder is named after the package inside ClientBin; for example,
					// package Main stages in ClientBin/Main and later produces ClientBin/Main.xap.
					DirectoryInfo objXAPFolder = Directory.CreateDirectory(Path.Combine(strClientBinFolder, strPackageName));
					if (objXAPFolder != null)
					{
						string[] objAssemblies = dictAssemblies[strPackageName];
						foreach (string strAssembly in objAssemblies)
						{
							// System assemblies appear in the list because dependency entries
							// record every referenced name, but they are never copied into a XAP.
							if (!IsSystemXAPAssembly(strAssembly))
							{

								if (mobjResolvedAssemblies.ContainsKey(strAssembly))
								{
									string strAssemblyPath = mobjResolvedAssemblies[strAssembly];
									// Overwrite is on, so a file left from an earlier run, or a
									// name listed twice, does not make the copy throw.
									File.Copy(strAssemblyPath, Path.Combine(objXAPFolder.FullName, Path.GetFileName(strAssemblyPath)), true);
								}

							}
						}

						// Theme assemblies go only into the primary package.
						if (IsPrimaryPackage(strPackageName))
						{
							foreach (string strThemePath in mobjResolvedThemes)
							{
								File.Copy(strThemePath, Path.Combine(objXAPFolder.FullName, Path.GetFileName(strThemePath)), true);
							}
						}

						//Write XAP Manifest
						string strManifestFile = Path.Combine(objXAPFolder.FullName, "AppManifest.xaml");
						if (File.Exists(strManifestFile))
						{
							File.Delete(strManifestFile);
						}

						// These are the files handed to the zip step, relative to the staging
						// folder: the manifest first, then each DLL added while the manifest is
						// written.
						List<string> objXAPAssemblies = new List<string>();
						objXAPAssemblies.Add("AppManifest.xaml");

						StreamWriter objStreamWriter = new StreamWriter(strManifestFile);
						objStreamWriter.Write("<Deployment ");
						objStreamWriter.Write("EntryPointAssembly=\"Gizmox.WebGUI.Silverlight\" ");
						objStreamWriter.Write("EntryPointType=\"Gizmox.WebGUI.Silverlight.App\" ");
						// The runtime version comes from the configuration, while the entry point
						// assembly and type are fixed.
						objStreamWriter.Write(string.Format("RuntimeVersion=\"{0}\" ", this.Config.SilverlightRuntimeVersion));
						objStreamWriter.Write("xmlns=\"http://schemas.microsoft.com/client/2007/deployment\" ");
						objStreamWriter.Write("xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"> " + objStreamWriter.NewLine);
						objStreamWriter.WriteLine("\t<Deployment.Parts>");
						// Every DLL in the staging folder becomes an AssemblyPart, themes
						// included; for example, A.dll gives x:Name A and Source A.dll.
						foreach (FileInfo objFile in objXAPFolder.GetFiles("*.dll"))
						{
							objXAPAssemblies.Add(objFile.Name);
							objStreamWriter.Write("\t\t<AssemblyPart ");
							objStreamWriter.Write("x:Name=\"{0}\" ", Path.GetFileNameWithoutExtension(objFile.Name));
							objStreamWriter.WriteLine("Source=\"{0}\"/>", Path.GetFileName(objFile.Name));
						}
						objStreamWriter.WriteLine("\t</Deployment.Parts>");
						objStreamWriter.WriteLine("</Deployment>");
						objStreamWriter.Flush();
						objStreamWriter.Close();

						// The XAP is written beside its staging folder, directly in ClientBin.
						string strTargetXAPFile = Path.Combine(strClientBinFolder, strPackageName + ".xap");
						//Delete a previously generated xap.
						if (File.Exists(strTargetXAPFile))
						{
							File.Delete(strTargetXAPFile);
						}

						VWGHelperMethods.VerboseLog("Creating '{0}.xap' package.", strPackageName);

						// Create the XAP package

						Microsoft.VisualStudio.Zip.ZipFileCompressor objZipCompressor = new Microsoft.VisualStudio.Zip.ZipFileCompressor(strTargetXAPFile, objXAPFolder.FullName, objXAPAssemblies.ToArray());

						// Delete the folder
						objXAPFolder.Delete(true);

					}
				}

			}

		}

		/// <summary>
		/// Compares package names with the primary package's name. Returns false when there is no
		/// primary package or it is not a ConfigSilverlightPackageData.
		/// </summary>
		private bool IsPrimaryPackage(string strXAPName)
		{
			ConfigSilverlightPackageData objPrimaryPackage = mobjPrimaryPackage as ConfigSilverlightPackageData;
			if (objPrimaryPackage != null)
			{
				return objPrimaryPackage.Name == strXAPName;
			}
			return false;
		}

		/// <summary>
		/// Matches exact, case-sensitive short names. A match is never copied into a XAP, and its
		/// references are not walked.
		/// </summary>
		private bool IsSystemXAPAssembly(string strXAPAssembly)
		{
			switch (strXAPAssembly)
			{
				case "mscorlib":
				case "System.Windows":
				case "System":
				case "System.Net":
				case "System.Xml":
				case "System.Core":
				case "System.Windows.Browser":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Recursively adds an assembly and everything it transitively depends on to the list,
		/// without duplicates. Dependencies that are already present are not walked again, so
		/// cyclic references end the recursion.
		/// </summary>
		private void AddXAPAssemblyDepencies(string strXAPAssembly, List<string> objXAPAssemblies)
		{
			if (!objXAPAssemblies.Contains(strXAPAssembly))
			{
				objXAPAssemblies.Add(strXAPAssembly);
			}

			// Names with no dependency entry, such as system assemblies or ones that did not
			// resolve, end the walk as leaves. For example, if A references B and B references A,
			// A is added, B is walked and added, and the walk stops at A.
			if (mobjAssembliesDependencies.ContainsKey(strXAPAssembly))
			{
				string[] objDependentAssemblies = mobjAssembliesDependencies[strXAPAssembly];
				foreach (string objDependentAssembly in objDependentAssemblies)
				{
					if (!objXAPAssemblies.Contains(objDependentAssembly))
					{
						AddXAPAssemblyDepencies(objDependentAssembly, objXAPAssemblies);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds both maps on each run. Each configured name that resolves to an existing file
		/// is registered under its short name and has its references walked; otherwise a warning is
		/// logged.
		/// </summary>
		private void ResolveAssembliesAndDependencies()
		{
			mobjResolvedAssemblies = new Dictionary<string, string>();
			mobjAssembliesDependencies = new Dictionary<string, string[]>();

			foreach (ConfigSilverlightPackageData objPackage in mobjPackages)
			{
				foreach (ConfigSilverlightPackageAssemblyData objAssemblyData in objPackage.Assemblies)
				{
					string strAssemblyPath = VWGHelperMethods.ResolveSilverlightReference(Project, objAssemblyData.Name);
					if (File.Exists(strAssemblyPath))
					{
						// Registration overwrites, so when a short name appears in several
						// packages the last resolved path is kept.
						this.RegisterResolvedAssembly(objAssemblyData.Name, strAssemblyPath);
						this.ResolveAssemblyDependencies(objAssemblyData.Name, strAssemblyPath);
					}
					else
					{
						LogWarning(string.Format("Cound not resolve silverlight assembly named '{0}'.", VWGHelperMethods.GetAssemblyShortName(objAssemblyData.Name)));
					}
				}
			}
		}

		private void RegisterResolvedAssembly(string strAssemblyName, string strAssemblyPath)
		{
			// Save resolved assembly path.
			mobjResolvedAssemblies[VWGHelperMethods.GetAssemblyShortName(strAssemblyName)] = strAssemblyPath;
		}

		/// <summary>
		/// Walks the references of one assembly file. System assemblies stop here before any
		/// lookup. An empty path logs a warning, while a path to a missing file is passed over
		/// without one.
		/// </summary>
		private void ResolveAssemblyDependencies(string strAssemblyName, string strAssemblyPath)
		{
			strAssemblyName = VWGHelperMethods.GetAssemblyShortName(strAssemblyName);

			//Do not resolve system XAP assemblies
			if (IsSystemXAPAssembly(strAssemblyName))
			{
				return;
			}

			if (!string.IsNullOrEmpty(strAssemblyPath))
			{
				// Load assembly
				if (!string.IsNullOrEmpty(strAssemblyPath) && File.Exists(strAssemblyPath))
				{
					// Unlike RegisterResolvedAssembly, this keeps the first path stored for a
					// name, so a path registered from the configuration is not replaced by one
					// found through a reference.
					if (!mobjResolvedAssemblies.ContainsKey(strAssemblyName))
					{
						// Save resolved assembly path.
						mobjResolvedAssemblies[strAssemblyName] = strAssemblyPath;
					}

					//Resolve assembly dependencies 
					this.ResolveAssemblyDependencies(strAssemblyName, VWGHelperMethods.LoadDynamicAssembly(strAssemblyPath));
				}
			}
			else
			{
				LogWarning(string.Format("Cound not resolve silverlight assembly named '{0}'.", strAssemblyName));
			}
		}

		/// <summary>
		/// Records each assembly's references once. The ContainsKey guard stops the recursion on
		/// repeated or cyclic references, because an entry is stored before the children are
		/// walked.
		/// </summary>
		private void ResolveAssemblyDependencies(string strAssemblyName, System.Reflection.Assembly objAssembly)
		{
			if (objAssembly != null)
			{
				if (!mobjAssembliesDependencies.ContainsKey(strAssemblyName))
				{
					List<string> objReferencedAssemblies = new List<string>();
					mobjAssembliesDependencies[strAssemblyName] = new string[0];

					// Iterate all references and resolve.
					foreach (System.Reflection.AssemblyName objReferencedAssemblyName in objAssembly.GetReferencedAssemblies())
					{
						// Every referenced simple name is recorded, system ones included, and
						// those are filtered out only when copying. Each reference is resolved to
						// a path and walked in turn.
						objReferencedAssemblies.Add(objReferencedAssemblyName.Name);
						ResolveAssemblyDependencies(objReferencedAssemblyName.Name, VWGHelperMethods.ResolveSilverlightReference(Project, objReferencedAssemblyName.Name));
					}

					// Save assembly dependencies
					mobjAssembliesDependencies[strAssemblyName] = objReferencedAssemblies.ToArray();
				}
			}
		}

		/// <summary>
		/// Adds missing assemblies to config.
		/// </summary>
		private void AddMissingAssemblies()
		{
			// This must be set before GetRequiredSilverlightAssemblies runs, because
			// GetRegisteredControls reads it.
			mobjAvailableControls = this.Config.AvailableControls;
			List<ConfigSilverlightPackageAssemblyData> objPackageAssemblies = new List<ConfigSilverlightPackageAssemblyData>();
			List<ConfigSilverlightPackageAssemblyData> objMissingAssemblies = new List<ConfigSilverlightPackageAssemblyData>();
			List<ConfigSilverlightPackageAssemblyData> objRequiredAssemblies = this.GetRequiredSilverlightAssemblies();

			// Find all required silverlight assemblies that are already packaged.
			foreach (ConfigSilverlightPackageData objPackage in mobjPackages)
			{
				foreach (ConfigSilverlightPackageAssemblyData objAssembly in objPackage.Assemblies)
				{
					ConfigSilverlightPackageAssemblyData objAssemblyData = objAssembly;
					// Matching goes through Contains, so it relies on how
					// ConfigSilverlightPackageAssemblyData defines equality; the required entries
					// are new instances built from names.
					if (objRequiredAssemblies.Contains(objAssemblyData))
					{
						objPackageAssemblies.Add(objAssemblyData);
					}
				}
			}

			// Find all missing silverlight assemblies.
			foreach (ConfigSilverlightPackageAssemblyData objAssembly in objRequiredAssemblies)
			{
				ConfigSilverlightPackageAssemblyData objAssemblyData = objAssembly;
				if (!objPackageAssemblies.Contains(objAssemblyData))
				{
					objMissingAssemblies.Add(objAssemblyData);
				}
			}

			// The config is marked dirty whenever something was missing, whether or not a primary
			// package was there to receive the additions.
			if (objMissingAssemblies.Count > 0)
			{
				// Add all missing XAPAssemblies to primary config package.
				ConfigSilverlightPackageData objPrimaryPackage = (ConfigSilverlightPackageData)mobjPrimaryPackage;
				if (objPrimaryPackage != null)
				{
					foreach (ConfigSilverlightPackageAssemblyData objAssembly in objMissingAssemblies)
					{
						ConfigSilverlightPackageAssemblyData objAssemblyData = objAssembly;
						LogVerbose("Adding required '{0}' silverlight assembly to primary package.", objAssemblyData.Name);
						objPrimaryPackage.AddAssembly(objAssemblyData.Name);
					}
				}

				// Add dirty mark.
				Context.SetConfigDirty();
			}
		}

		/// <summary>
		/// Starts from the common list and appends the assembly each registered control needs. The
		/// Contains check keeps an assembly from being listed twice when several controls name it.
		/// </summary>
		private List<ConfigSilverlightPackageAssemblyData> GetRequiredSilverlightAssemblies()
		{
			List<ConfigSilverlightPackageAssemblyData> objRequiredSilverlightAssemblies = this.GetCommonRequiredSilverlightAssemblies();
			List<ConfigControlData> objRegisteredControls = this.GetRegisteredControls();
			foreach (ConfigControlData objRegisteredControl in objRegisteredControls)
			{
				ConfigSilverlightPackageAssemblyData objSilverlightAssembly = this.GetRequiredSilverlightAssembly(objRegisteredControl);
				if (objSilverlightAssembly != null)
				{
					if (!objRequiredSilverlightAssemblies.Contains(objSilverlightAssembly))
					{
						objRequiredSilverlightAssemblies.Add(objSilverlightAssembly);
					}
				}
			}
			return objRequiredSilverlightAssemblies;
		}

		private List<ConfigSilverlightPackageAssemblyData> GetCommonRequiredSilverlightAssemblies()
		{
			List<ConfigSilverlightPackageAssemblyData> objRequiredSilverlightAssemblies = new List<ConfigSilverlightPackageAssemblyData>();

			// Get the list of required silverlight assemblies.
			List<string> objRequiredAssemblies = VWGHelperMethods.GetRequiredSilverlightAssemblies();
			if (objRequiredAssemblies != null)
			{
				// Iterate and create silverlight assembly data.
				foreach (string strRequiredAssemblyName in objRequiredAssemblies)
				{
					objRequiredSilverlightAssemblies.Add(new ConfigSilverlightPackageAssemblyData(this.Config, strRequiredAssemblyName));
				}
			}

			return objRequiredSilverlightAssemblies;
		}

		/// <summary>
		/// Gets the silverlight assembly that is required by a control.
		/// </summary>
		private ConfigSilverlightPackageAssemblyData GetRequiredSilverlightAssembly(ConfigControlData objRegisteredControl)
		{
			Type objRegisteredControlType = objRegisteredControl.InnerType;
			if (objRegisteredControlType != null)
			{
				// Attributes are matched by namespace and name strings, not by a type reference.
				// The first matching attribute with a usable Type value decides the result.
				object[] objAttributes = objRegisteredControlType.GetCustomAttributes(false);
				foreach (object objAttribute in objAttributes)
				{
					Type objAttributeType = objAttribute.GetType();
					if (objAttributeType.Namespace == "Gizmox.WebGUI.Common.Extensibility")
					{
						if (objAttributeType.Name == "SilverlightControlAttribute")
						{
							System.Reflection.PropertyInfo objAssemblyField = objAttributeType.GetProperty("Type");
							if (objAssemblyField != null)
							{
								string strAssemblyDefinition = objAssemblyField.GetValue(objAttribute, null) as string;
								if (!string.IsNullOrEmpty(strAssemblyDefinition))
								{
									string[] objAssemblyDefinitionParts = strAssemblyDefinition.Split(Convert.ToChar(","));
									if (objAssemblyDefinitionParts.Length > 1)
									{
										return new ConfigSilverlightPackageAssemblyData(Config, string.Join(",", objAssemblyDefinitionParts, 1, objAssemblyDefinitionParts.Length - 1).Trim());
									}
								}
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all registered controls.
		/// </summary>
		private List<ConfigControlData> GetRegisteredControls()
		{
			// Namespace entries pull in every available control they contain, and other entries
			// match available controls by Equals. A control matched by several entries is added
			// more than once; the repeated assemblies are dropped in
			// GetRequiredSilverlightAssemblies.
			List<ConfigControlData> objRegisteredControls = new List<ConfigControlData>();
			foreach (ConfigControlData objControl in this.Config.Controls)
			{
				if (objControl.IsNamespace)
				{
					foreach (ConfigControlData objAvailableControl in mobjAvailableControls)
					{
						if (objControl.Contains(objAvailableControl))
						{
							objRegisteredControls.Add(objAvailableControl);
						}
					}
				}
				else
				{
					foreach (ConfigControlData objAvailableControl in mobjAvailableControls)
					{
						if (objControl.Equals(objAvailableControl))
						{
							objRegisteredControls.Add(objAvailableControl);
						}
					}
				}
			}
			return objRegisteredControls; 
		}

		/// <summary>
		/// Gets the configuration data.
		/// </summary>
		private ConfigData Config
		{
			// Read through the context on each access rather than cached.
			get { return this.Context.Config; }
		}
	}
}
