/*
 * Collects static helpers that find a project's files, read and change its settings, list its
 * types, resolve assembly paths and drive Visual Studio's UI. Services come through
 * ServiceProvider, which falls back to the package instance. When no host provider is set and no
 * package is loaded, GetService returns null and the helpers built on it return null, an empty
 * result or do nothing. Project properties are read from the project file's XML: LoadProjectXml
 * parses it, GetProjectPropertyElement finds or creates the element, and SetProjectProperty saves
 * the whole file back. Assembly lookups build paths from the output folder, which comes from the
 * OutputPath property or falls back to bin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Gizmox.WebGUI.Licensing;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// Helpers that read and write the project's files and settings. Inside Visual Studio they go
    /// through its services; a project that only gives its file name (as outside Visual Studio)
    /// is read from its folder: the project file, web.config and the assemblies under bin.
    /// </summary>
    public static class VWGHelperMethods
    {
        #region Members

        /// <summary>
        /// GetProjectConfigPath matches this name case-insensitively against the files in the
        /// project folder, while the MSBuild overload of IsApplicationProject combines it with the
        /// folder directly.
        /// </summary>
        private const string mcntConfigFileName = "web.config";

        /// <summary>The Silverlight platform assemblies, which are never packaged.</summary>
        private static readonly string[] marrSilverlightSystemAssemblies = new string[] { "mscorlib", "System", "System.Core", "System.Net", "System.Windows", "System.Windows.Browser", "System.Xml", "System.Runtime.Serialization", "System.ServiceModel" };

        #endregion

        #region Services

        /// <summary>
        /// Set through ServiceProvider; while it is null, the package instance is used instead.
        /// </summary>
        private static System.IServiceProvider mobjServiceProvider = null;

        /// <summary>The provider of Visual Studio's services: the package, unless the host sets another.</summary>
        public static System.IServiceProvider ServiceProvider
        {
            // A provider set explicitly takes priority, and setting null again restores the
            // fallback to the package instance.
            get { return mobjServiceProvider ?? VWGPackage.Instance; }
            set { mobjServiceProvider = value; }
        }

        /// <summary>The Visual Studio service provider (null outside Visual Studio).</summary>
        public static System.IServiceProvider GetServiceProvider()
        {
            // Unlike ServiceProvider, this ignores any provider set by the host and returns only
            // the package instance.
            return VWGPackage.Instance;
        }

        /// <summary>Gets a Visual Studio service (null outside Visual Studio).</summary>
        public static object GetService(Type objServiceType)
        {
            // Returns null instead of throwing when there is no provider, so every caller must
            // check the result before using it.
            return ServiceProvider != null ? ServiceProvider.GetService(objServiceType) : null;
        }

        /// <summary>
        /// The automation root object, or null when there is no provider or it doesn't offer the
        /// service. The selection, output pane and find helpers all test for null before using it.
        /// </summary>
        private static EnvDTE.DTE DTE
        {
            get { return GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE; }
        }

        /// <summary>The licence status of the design time licence.</summary>
        public static LicenseStatus LicenseStatus
        {
            get
            {
                // A missing licence and a LicenseException thrown while fetching it both yield
                // Absent, so callers never see the exception.
                try
                {
                    GenericLicense objLicense = CommonLicenses.VWGDesingTimeLicense;
                    return objLicense != null ? objLicense.Status : LicenseStatus.Absent;
                }
                catch (System.ComponentModel.LicenseException)
                {
                    return LicenseStatus.Absent;
                }
            }
        }

        /// <summary>The licence activation helper (the wizard of 016).</summary>
        public static Gizmox.WebGUI.Licensing.UI.ActivationHelper GetActivationHelper()
        {
            // A new helper is created on each call; nothing is cached between calls.
            return new Gizmox.WebGUI.Licensing.UI.ActivationHelper();
        }

        #endregion

        #region Projects

        /// <summary>The project of a hierarchy.</summary>
        public static IVsProject GetProject(IVsHierarchy objHierarchy)
        {
            // A plain cast, so the result is null when the hierarchy is null or doesn't implement
            // IVsProject.
            return objHierarchy as IVsProject;
        }

        /// <summary>The project with a project guid in the current solution.</summary>
        public static IVsProject GetProject(Guid objGuid)
        {
            IVsHierarchy objHierarchy = null;
            IVsSolution objSolution = VWGPackage.Solution;
            if (objSolution != null)
            {
                // The HRESULT is ignored, so an unknown guid leaves the hierarchy null and the
                // method returns null. A missing solution gives the same result.
                objSolution.GetProjectOfGuid(ref objGuid, out objHierarchy);
            }
            return objHierarchy as IVsProject;
        }

        /// <summary>The full path of the project file.</summary>
        public static string GetProjectFile(IVsProject objVsProject)
        {
            string strFile = null;
            if (objVsProject != null)
            {
                // Asks for the document moniker of the root item, which the other helpers use as
                // the project file path. The HRESULT isn't checked, so a failure leaves the result
                // null.
                objVsProject.GetMkDocument(VSConstants.VSITEMID_ROOT, out strFile);
            }
            return strFile;
        }

        /// <summary>The folder of the project.</summary>
        public static string GetProjectDirectory(IVsProject objVsProject)
        {
            string strFile = GetProjectFile(objVsProject);
            // Returns null, not an empty string, when the project file is unknown;
            // GetProjectConfigPath tests for that null.
            return string.IsNullOrEmpty(strFile) ? null : Path.GetDirectoryName(strFile);
        }

        /// <summary>The path of the project's web.config.</summary>
        public static string GetProjectConfigPath(IVsProject objVsProject)
        {
            string strDirectory = GetProjectDirectory(objVsProject);
            if (strDirectory == null)
            {
                return null;
            }
            // The folder is scanned rather than probed so that a file named, for example,
            // Web.Config is returned with its actual casing.
            foreach (string strFile in Directory.GetFiles(strDirectory))
            {
                if (string.Equals(Path.GetFileName(strFile), mcntConfigFileName, StringComparison.OrdinalIgnoreCase))
                {
                    return strFile;
                }
            }
            // With no matching file, the path where the file would be is still returned, so
            // callers must test whether it exists, as HasConfigFile does.
            return Path.Combine(strDirectory, mcntConfigFileName);
        }

        /// <summary>Whether the project has a web.config.</summary>
        public static bool HasConfigFile(IVsProject objVsProject)
        {
            string strPath = GetProjectConfigPath(objVsProject);
            return strPath != null && File.Exists(strPath);
        }

        /// <summary>Whether the project's web.config is open in an editor.</summary>
        public static bool IsConfigFileOpened(IVsProject objVsProject)
        {
            string strPath = GetProjectConfigPath(objVsProject);
            IVsUIHierarchy objHierarchy;
            uint intItemId;
            IVsWindowFrame objFrame;
            // Guid.Empty matches the document in any editor. The short-circuit order keeps the
            // shell utility from being called without a package, and the out parameters are
            // discarded.
            return strPath != null && VWGPackage.Instance != null && VsShellUtilities.IsDocumentOpen(VWGPackage.Instance, strPath, Guid.Empty, out objHierarchy, out intItemId, out objFrame);
        }

        /// <summary>Reads a property of the project file (the first definition).</summary>
        public static string GetProjectProperty(IVsProject objVsProject, string strName)
        {
            // A missing project file and a missing element both give an empty string, never null,
            // so callers test the result with IsNullOrEmpty.
            XmlElement objProperty = GetProjectPropertyElement(LoadProjectXml(objVsProject), strName, false);
            return objProperty != null ? objProperty.InnerText : string.Empty;
        }

        /// <summary>Writes a property of the project file.</summary>
        public static void SetProjectProperty(IVsProject objVsProject, string strName, string strValue)
        {
            // Nothing is written when the project file can't be found or doesn't exist.
            XmlDocument objProjectXml = LoadProjectXml(objVsProject);
            if (objProjectXml != null)
            {
                // The create flag is set, so the element is never null here. The first existing
                // element with that name is overwritten; otherwise a new one is appended.
                GetProjectPropertyElement(objProjectXml, strName, true).InnerText = strValue;
                // Saves to the same path the document was loaded from.
                objProjectXml.Save(GetProjectFile(objVsProject));
            }
        }

        private static XmlDocument LoadProjectXml(IVsProject objVsProject)
        {
            string strFile = GetProjectFile(objVsProject);
            if (string.IsNullOrEmpty(strFile) || !File.Exists(strFile))
            {
                return null;
            }
            XmlDocument objProjectXml = new XmlDocument();
            // Keeps the file's whitespace, so that saving through SetProjectProperty leaves the
            // layout of the rest of the file as it was.
            objProjectXml.PreserveWhitespace = true;
            objProjectXml.Load(strFile);
            return objProjectXml;
        }

        private static XmlElement GetProjectPropertyElement(XmlDocument objProjectXml, string strName, bool blnCreate)
        {
            if (objProjectXml == null)
            {
                return null;
            }
            // Searches the whole document by qualified name, so any element with this name
            // matches, including one inside a conditional PropertyGroup. The first match in
            // document order wins.
            XmlNodeList objNodes = objProjectXml.GetElementsByTagName(strName);
            if (objNodes.Count > 0)
            {
                return (XmlElement)objNodes[0];
            }
            if (!blnCreate)
            {
                return null;
            }
            // Indexing an empty node list returns null rather than throwing, and the next test
            // relies on that.
            XmlNode objGroup = objProjectXml.GetElementsByTagName("PropertyGroup")[0];
            if (objGroup == null)
            {
                // New elements take the root's namespace URI, so they sit in the same namespace as
                // the rest of the project file rather than in an empty one.
                objGroup = objProjectXml.DocumentElement.AppendChild(objProjectXml.CreateElement("PropertyGroup", objProjectXml.DocumentElement.NamespaceURI));
            }
            // The new element is appended as the last child of the first PropertyGroup. For
            // example, setting StartPageUrl on a file without it adds a StartPageUrl element
            // there.
            return (XmlElement)objGroup.AppendChild(objProjectXml.CreateElement(strName, objProjectXml.DocumentElement.NamespaceURI));
        }

        /// <summary>The assembly name of the project.</summary>
        public static string GetProjectAssemblyName(IVsProject objVsProject)
        {
            string strName = GetProjectProperty(objVsProject, "AssemblyName");
            // Falls back to the file name: a project at C:\p\Web1.csproj with no AssemblyName
            // property gives Web1.
            return string.IsNullOrEmpty(strName) ? Path.GetFileNameWithoutExtension(GetProjectFile(objVsProject)) : strName;
        }

        /// <summary>The assembly name of a DTE project.</summary>
        public static string GetProjectAssemblyName(EnvDTE.Project objProject)
        {
            // Item throws when the project has no AssemblyName property, while a null value
            // converts to an empty string.
            return Convert.ToString(objProject.Properties.Item("AssemblyName").Value);
        }

        /// <summary>The project guid.</summary>
        public static Guid GetProjectGuid(IVsProject objVsProject)
        {
            Guid objGuid = Guid.Empty;
            IVsHierarchy objHierarchy = objVsProject as IVsHierarchy;
            if (objHierarchy != null)
            {
                // The HRESULT is ignored; when this fails the guid stays empty and the project
                // file is read instead.
                objHierarchy.GetGuidProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectIDGuid, out objGuid);
            }
            if (objGuid == Guid.Empty)
            {
                // TryParse accepts the braced form used in project files. On failure it sets the
                // guid to Empty, so the result is Guid.Empty when neither source gives a guid.
                Guid.TryParse(GetProjectProperty(objVsProject, "ProjectGuid"), out objGuid);
            }
            return objGuid;
        }

        /// <summary>The project type guids.</summary>
        public static string GetProjectTypeGuids(IVsProject objVsProject)
        {
            // The raw text of the property, read from the file's XML, and empty when the property
            // is absent.
            return GetProjectProperty(objVsProject, "ProjectTypeGuids");
        }

        /// <summary>The project type guids.</summary>
        public static string GetProjectTypeGuids(Microsoft.Build.Evaluation.Project objProject)
        {
            // The evaluated MSBuild value, so imports and conditions apply, unlike the raw XML
            // read of the IVsProject overload. It is empty when the property is undefined.
            return objProject.GetPropertyValue("ProjectTypeGuids");
        }

        /// <summary>The output type (Library, Exe, WinExe).</summary>
        public static string GetProjectOutputType(IVsProject objVsProject)
        {
            return GetProjectProperty(objVsProject, "OutputType");
        }

        /// <summary>The output type (Library, Exe, WinExe).</summary>
        public static string GetProjectOutputType(Microsoft.Build.Evaluation.Project objProject)
        {
            return objProject.GetPropertyValue("OutputType");
        }

        /// <summary>Whether the project is a web application project (a project with a web.config).</summary>
        public static bool IsApplicationProject(IVsProject objVsProject)
        {
            // Decided only by whether a web.config exists, not by the project type guids.
            return HasConfigFile(objVsProject);
        }

        /// <summary>Whether the project is a web application project.</summary>
        public static bool IsApplicationProject(Microsoft.Build.Evaluation.Project objProject)
        {
            // Only the exact file name in the project folder is checked; the folder's files aren't
            // scanned.
            return File.Exists(Path.Combine(objProject.DirectoryPath, mcntConfigFileName));
        }

        /// <summary>Whether the project is a class library without web.config.</summary>
        public static bool IsLibraryProject(Microsoft.Build.Evaluation.Project objProject)
        {
            // A project with a web.config is never treated as a library, even when its OutputType
            // is Library.
            return !IsApplicationProject(objProject) && string.Equals(GetProjectOutputType(objProject), "Library", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The MSBuild project of a project.</summary>
        public static Microsoft.Build.Evaluation.Project GetBuildEngine(IVsProject objVsProject)
        {
            string strFile = GetProjectFile(objVsProject);
            if (string.IsNullOrEmpty(strFile))
            {
                return null;
            }
            // Reuses the first project already loaded for this path in the global collection.
            // Otherwise a new Project is created, which is added to that same collection, so later
            // calls find and reuse it.
            foreach (Microsoft.Build.Evaluation.Project objProject in Microsoft.Build.Evaluation.ProjectCollection.GlobalProjectCollection.GetLoadedProjects(strFile))
            {
                return objProject;
            }
            return new Microsoft.Build.Evaluation.Project(strFile);
        }

        /// <summary>The DTE project of a hierarchy.</summary>
        public static EnvDTE.Project GetEnvDTEProject(IVsHierarchy objHierarchy)
        {
            object objProject = null;
            if (objHierarchy != null)
            {
                // The extensibility object of the root item is the automation project. The HRESULT
                // is ignored, and any object that isn't a project yields null.
                objHierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out objProject);
            }
            return objProject as EnvDTE.Project;
        }

        /// <summary>The output folder of the project (bin, as web projects build there).</summary>
        public static string GetProjectOutputDirectory(IVsProject objVsProject)
        {
            string strOutputPath = GetProjectProperty(objVsProject, "OutputPath");
            // OutputPath bin\Debug\ in project folder C:\p gives C:\p\bin\Debug: separators are
            // converted to the platform's and the trailing one is removed. An empty OutputPath
            // gives C:\p\bin.
            return Path.Combine(GetProjectDirectory(objVsProject), string.IsNullOrEmpty(strOutputPath) ? "bin" : strOutputPath.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar));
        }

        /// <summary>The built assemblies of the project.</summary>
        public static string[] GetProjectOutputs(IVsProject objVsProject)
        {
            // The path is built from conventions, for example C:\p\bin\Web1.dll, and whether the
            // file exists is not checked.
            return new string[] { Path.Combine(GetProjectOutputDirectory(objVsProject), GetProjectAssemblyName(objVsProject) + ".dll") };
        }

        /// <summary>The start page of the web project.</summary>
        public static string GetProjectStartPageUrl(IVsProject objVsProject)
        {
            return GetProjectProperty(objVsProject, "StartPageUrl");
        }

        /// <summary>Sets the start page of the web project.</summary>
        public static void SetProjectStartPageUrl(IVsProject objVsProject, string strUrl)
        {
            SetProjectProperty(objVsProject, "StartPageUrl", strUrl);
        }

        /// <summary>The solution file name.</summary>
        public static string GetSolutionFileName(IVsSolution objSolution)
        {
            string strDirectory, strFile, strOptions;
            // The return code isn't checked; only the solution file output is returned, and the
            // directory and options outputs are discarded.
            objSolution.GetSolutionInfo(out strDirectory, out strFile, out strOptions);
            return strFile;
        }

        /// <summary>Whether the project belongs to the solution.</summary>
        public static bool IsProjectInSolution(IVsHierarchy objHierarchy)
        {
            object objValue;
            // Only whether the call succeeds matters; the parent hierarchy value itself is
            // discarded.
            return objHierarchy != null && ErrorHandler.Succeeded(objHierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ParentHierarchy, out objValue));
        }

        /// <summary>Whether the project is the miscellaneous files project.</summary>
        public static bool IsMiscFilesProject(IVsHierarchy objHierarchy)
        {
            Guid objGuid;
            // True only when the guid is read successfully and equals the class id of the
            // miscellaneous files project.
            return objHierarchy != null && ErrorHandler.Succeeded(objHierarchy.GetGuidProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ProjectIDGuid, out objGuid)) && objGuid == VSConstants.CLSID_MiscellaneousFilesProject;
        }

        #endregion

        #region Selection

        /// <summary>The projects selected in the solution explorer.</summary>
        public static IVsProject[] GetCurrentSelectedProjects()
        {
            List<IVsProject> objProjects = new List<IVsProject>();
            EnvDTE.DTE objDTE = DTE;
            if (objDTE != null)
            {
                // Each automation project is mapped back to its hierarchy by its unique name.
                // Projects that can't be found, or whose hierarchy isn't an IVsProject, are
                // skipped.
                foreach (object objProject in (Array)objDTE.ActiveSolutionProjects)
                {
                    IVsHierarchy objHierarchy;
                    IVsSolution objSolution = VWGPackage.Solution;
                    if (objSolution != null && ErrorHandler.Succeeded(objSolution.GetProjectOfUniqueName(((EnvDTE.Project)objProject).UniqueName, out objHierarchy)) && objHierarchy is IVsProject)
                    {
                        objProjects.Add((IVsProject)objHierarchy);
                    }
                }
            }
            // An empty array, never null, when DTE is unavailable or nothing matches.
            return objProjects.ToArray();
        }

        /// <summary>The item id of the current selection.</summary>
        public static uint GetCurrentSelectionItemId()
        {
            IntPtr objHierarchy, objContainer;
            // The root id is returned when the selection monitor service is unavailable.
            uint intItemId = VSConstants.VSITEMID_ROOT;
            IVsMultiItemSelect objMulti;
            IVsMonitorSelection objMonitor = GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (objMonitor != null)
            {
                objMonitor.GetCurrentSelection(out objHierarchy, out intItemId, out objMulti, out objContainer);
                // GetCurrentSelection returns COM pointers with an added reference. They are
                // released here because only the item id is used, which keeps the reference counts
                // balanced.
                if (objHierarchy != IntPtr.Zero) Marshal.Release(objHierarchy);
                if (objContainer != IntPtr.Zero) Marshal.Release(objContainer);
            }
            return intItemId;
        }

        /// <summary>The selected project item.</summary>
        public static object GetCurrentProjectItem()
        {
            EnvDTE.DTE objDTE = DTE;
            if (objDTE != null && objDTE.SelectedItems.Count > 0)
            {
                // Automation collections are one-based, so index 1 is the first selected item.
                EnvDTE.SelectedItem objItem = objDTE.SelectedItems.Item(1);
                // Returns the project item when one is selected, otherwise the selected project,
                // or null when neither is set.
                return objItem.ProjectItem != null ? (object)objItem.ProjectItem : objItem.Project;
            }
            return null;
        }

        /// <summary>The form class of the selected item.</summary>
        public static EnvDTE.CodeClass GetCurrentSelectedForm()
        {
            EnvDTE.ProjectItem objItem = GetCurrentProjectItem() as EnvDTE.ProjectItem;
            if (objItem != null && objItem.FileCodeModel != null)
            {
                // Walks the file's top-level code elements in order and returns the first form
                // class that FindForm finds.
                foreach (EnvDTE.CodeElement objElement in objItem.FileCodeModel.CodeElements)
                {
                    EnvDTE.CodeClass objClass = FindForm(objElement);
                    if (objClass != null)
                    {
                        return objClass;
                    }
                }
            }
            return null;
        }

        private static EnvDTE.CodeClass FindForm(EnvDTE.CodeElement objElement)
        {
            EnvDTE.CodeClass objClass = objElement as EnvDTE.CodeClass;
            if (objClass != null)
            {
                // A class that doesn't derive from the form base gives null here, so the caller
                // moves on to the next element and the class's nested classes are never visited.
                return objClass.get_IsDerivedFrom("Gizmox.WebGUI.Forms.Form") ? objClass : null;
            }
            EnvDTE.CodeNamespace objNamespace = objElement as EnvDTE.CodeNamespace;
            if (objNamespace != null)
            {
                // Recurses into nested namespaces and stops at the first form found.
                foreach (EnvDTE.CodeElement objMember in objNamespace.Members)
                {
                    if ((objClass = FindForm(objMember)) != null)
                    {
                        return objClass;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Components and references

        /// <summary>
        /// The types of the project and its references: from Visual Studio's type discovery, or
        /// from the assemblies in the project's output folder.
        /// </summary>
        public static Type[] GetProjectComponents(IVsProject objVsProject)
        {
            List<Type> objTypes = new List<Type>();
            // Inside Visual Studio only the discovery service is used, and the output folder is
            // never read.
            DynamicTypeService objTypeService = GetService(typeof(DynamicTypeService)) as DynamicTypeService;
            if (objTypeService != null)
            {
                ITypeDiscoveryService objDiscovery = objTypeService.GetTypeDiscoveryService(objVsProject as IVsHierarchy);
                // Base type object with excludeGlobalTypes false asks for every type the service
                // can resolve, including types from global assemblies.
                foreach (Type objType in objDiscovery.GetTypes(typeof(object), false))
                {
                    objTypes.Add(objType);
                }
                return objTypes.ToArray();
            }
            string strOutput = GetProjectOutputDirectory(objVsProject);
            if (Directory.Exists(strOutput))
            {
                // Outside Visual Studio, each dll in the output folder is loaded into the current
                // process. Files that fail to load are skipped, and a missing folder gives an
                // empty array.
                foreach (string strFile in Directory.GetFiles(strOutput, "*.dll"))
                {
                    Assembly objAssembly = LoadDynamicAssembly(strFile);
                    if (objAssembly != null)
                    {
                        objTypes.AddRange(GetLoadableTypes(objAssembly));
                    }
                }
            }
            return objTypes.ToArray();
        }

        /// <summary>The public non abstract ASP.NET controls that a wrapper can be generated for.</summary>
        public static Type[] GetProjectWrappableComponents(IVsProject objVsProject)
        {
            List<Type> objTypes = new List<Type>();
            foreach (Type objType in GetProjectComponents(objVsProject))
            {
                // A type is kept when it is public and concrete and IsTypeOf accepts it for the
                // System.Web.UI namespace and the Control name.
                if (objType.IsPublic && !objType.IsAbstract && VWGDataHelperMethods.IsTypeOf(objType, "System.Web.UI", "Control"))
                {
                    objTypes.Add(objType);
                }
            }
            return objTypes.ToArray();
        }

        private static Type[] GetLoadableTypes(Assembly objAssembly)
        {
            try
            {
                return objAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException objException)
            {
                // When some types can't be loaded, the exception's Types array holds null in their
                // slots. Filtering out those nulls keeps the types that did load instead of losing
                // the whole assembly.
                return Array.FindAll(objException.Types, objType => objType != null);
            }
        }

        /// <summary>Loads an assembly from a file (null when it can't be loaded).</summary>
        public static Assembly LoadDynamicAssembly(string strPath)
        {
            try
            {
                // Any failure, such as a missing file or a file that isn't an assembly, becomes
                // null, and the callers skip it.
                return Assembly.LoadFrom(strPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The short name of an assembly name ("A, Version=..." gives "A").</summary>
        public static string GetAssemblyShortName(string strAssemblyName)
        {
            if (string.IsNullOrEmpty(strAssemblyName))
            {
                return strAssemblyName;
            }
            // Takes the trimmed text before the first comma: "System.Xml, Culture=neutral" gives
            // "System.Xml", and a name with no comma is returned trimmed.
            return strAssemblyName.Split(',')[0].Trim();
        }

        /// <summary>
        /// The path of a Silverlight assembly: looked up in the project's Silverlight folder, then
        /// in its output folder.
        /// </summary>
        public static string ResolveSilverlightReference(IVsProject objVsProject, string strAssemblyName)
        {
            // The folders are tried in order, so a copy in the project's Silverlight folder wins
            // over one in the output folder.
            return FindAssemblyFile(strAssemblyName, Path.Combine(GetProjectDirectory(objVsProject), "Silverlight"), GetProjectOutputDirectory(objVsProject));
        }

        /// <summary>The path of a (server side) assembly: the project's output folder, then the loader's.</summary>
        public static string ResolveStandardReference(IVsProject objVsProject, string strAssemblyName)
        {
            string strPath = FindAssemblyFile(strAssemblyName, GetProjectOutputDirectory(objVsProject));
            if (strPath == null && !string.IsNullOrEmpty(strAssemblyName))
            {
                try
                {
                    // Reached only when the output folder has no match. The full name is then
                    // resolved by the runtime's probing in reflection-only mode and its Location
                    // is used, and any failure leaves the result null.
                    strPath = Assembly.ReflectionOnlyLoad(strAssemblyName).Location;
                }
                catch (Exception)
                {
                }
            }
            return strPath;
        }

        private static string FindAssemblyFile(string strAssemblyName, params string[] arrDirectories)
        {
            // The file name comes from the short name alone, so version, culture and key are
            // ignored: "A, Culture=neutral" looks for A.dll. A null name looks for ".dll".
            string strFile = GetAssemblyShortName(strAssemblyName) + ".dll";
            foreach (string strDirectory in arrDirectories)
            {
                string strPath = Path.Combine(strDirectory, strFile);
                if (File.Exists(strPath))
                {
                    return strPath;
                }
            }
            return null;
        }

        /// <summary>Whether an assembly is part of the Silverlight platform.</summary>
        public static bool IsSilverlightSystemAssembly(string strAssemblyName)
        {
            // An exact, case-sensitive match of the short name against the list, so "system.xml"
            // does not match.
            return Array.IndexOf(marrSilverlightSystemAssemblies, GetAssemblyShortName(strAssemblyName)) >= 0;
        }

        /// <summary>The client assemblies every Silverlight package set needs.</summary>
        public static List<string> GetRequiredSilverlightAssemblies()
        {
            // A new list on each call, so callers can add to it without affecting other callers.
            return new List<string>(new string[] { "Gizmox.WebGUI.Silverlight" });
        }

        /// <summary>The default theme: its name and assembly.</summary>
        public static void GetDefaultTheme(IVsProject objVsProject, out string strThemeName, out string strThemeAssembly)
        {
            strThemeName = "Default";
            strThemeAssembly = "Gizmox.WebGUI.Themes.Default";
        }

        /// <summary>The version of the framework assemblies the project references.</summary>
        public static string GetVWGAssemblyVersion(IVsProject objVsProject)
        {
            // Taken from the licensing assembly loaded in the current process.
            return typeof(LicensingHelper).Assembly.GetName().Version.ToString();
        }

        /// <summary>Records a custom reference path of an assembly in the project file.</summary>
        public static void RegisterCustomReference(IVsProject objVsProject, string strAssemblyName, string strPath, params string[] arrProject)
        {
            // Dots in the name become underscores: assembly A.B.C is stored in a property named
            // VWGReference_A_B_C.
            SetProjectProperty(objVsProject, "VWGReference_" + strAssemblyName.Replace('.', '_'), strPath);
        }

        #endregion

        #region UI

        /// <summary>Sets the status bar text.</summary>
        public static void SetVsStatusBarText(string strText, params object[] arrParams)
        {
            IVsStatusbar objStatusBar = GetService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (objStatusBar != null)
            {
                // Formats only when arguments are given, so text containing braces with no
                // arguments is shown as it is instead of failing in Format.
                objStatusBar.SetText(arrParams != null && arrParams.Length > 0 ? string.Format(strText, arrParams) : strText);
            }
        }

        /// <summary>Writes to the Visual WebGui output pane when verbose logging is on.</summary>
        public static void VerboseLog(string strText, params string[] arrParams)
        {
            // Writes only when a package is loaded and its verbose flag is on; otherwise nothing
            // is written.
            if (VWGPackage.Instance != null && VWGPackage.VerboseLogging)
            {
                EnvDTE.OutputWindowPane objPane = GetOutputPane("Visual WebGui");
                if (objPane != null)
                {
                    // Always formats, so strText must be a valid format string even when no
                    // arguments are passed.
                    objPane.OutputString(string.Format(strText, arrParams) + Environment.NewLine);
                }
            }
        }

        /// <summary>Gets (creating it) an output window pane by its title.</summary>
        public static EnvDTE.OutputWindowPane GetOutputPane(string strTitle)
        {
            EnvDTE.DTE objDTE = DTE;
            if (objDTE == null)
            {
                return null;
            }
            // Reaches the pane collection through the automation object of the Output tool window.
            EnvDTE.OutputWindowPanes objPanes = ((EnvDTE.OutputWindow)objDTE.Windows.Item(EnvDTE.Constants.vsWindowKindOutput).Object).OutputWindowPanes;
            foreach (EnvDTE.OutputWindowPane objPane in objPanes)
            {
                if (objPane.Name == strTitle)
                {
                    return objPane;
                }
            }
            // Names are compared exactly. With no match a new pane with this title is added, so
            // later calls find and reuse it.
            return objPanes.Add(strTitle);
        }

        /// <summary>Shows an error message.</summary>
        public static void ShowErrorMessageBox(string strMessage, params object[] arrParams)
        {
            // Always formats, so any literal braces in strMessage must be doubled.
            MessageBox.Show(string.Format(strMessage, arrParams), "Visual WebGui", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shows a message with Visual Studio's buttons and icon.</summary>
        public static int ShowMessageBox(OLEMSGBUTTON enmButton, OLEMSGICON enmIcon, OLEMSGDEFBUTTON enmDefaultButton, string strMessage)
        {
            // Only the critical and warning icons have their own mapping; any other icon value
            // shows the information icon.
            MessageBoxIcon enmBoxIcon = enmIcon == OLEMSGICON.OLEMSGICON_CRITICAL ? MessageBoxIcon.Error : enmIcon == OLEMSGICON.OLEMSGICON_WARNING ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
            // Only YESNO gives Yes and No buttons and every other value shows OK. The DialogResult
            // is returned as an int, so Yes is 6 and OK is 1.
            return (int)MessageBox.Show(strMessage, "Visual WebGui", enmButton == OLEMSGBUTTON.OLEMSGBUTTON_YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, enmBoxIcon);
        }

        /// <summary>The font of Visual Studio's dialogs.</summary>
        public static Font GetDialogFont()
        {
            return SystemFonts.DialogFont;
        }

        /// <summary>Shows each control's tag value as its tooltip, from the settings' descriptions.</summary>
        public static void ApplyNotificationHelper(Control objControl)
        {
            // One ToolTip instance is shared by the control and all of its descendants.
            ToolTip objToolTip = new ToolTip();
            ApplyNotificationHelper(objControl, objToolTip);
        }

        private static void ApplyNotificationHelper(Control objControl, ToolTip objToolTip)
        {
            string strTag = objControl.Tag as string;
            if (!string.IsNullOrEmpty(strTag))
            {
                // The Tag string is used as a resource key, and a control whose key has no
                // resource text gets no tooltip.
                string strDescription = Resources.ResourceManager.GetString(strTag);
                if (!string.IsNullOrEmpty(strDescription))
                {
                    objToolTip.SetToolTip(objControl, strDescription);
                }
            }
            // Recurses into every child, so a single call covers a whole form.
            foreach (Control objChild in objControl.Controls)
            {
                ApplyNotificationHelper(objChild, objToolTip);
            }
        }

        /// <summary>Replaces text in the solution's files with Visual Studio's find and replace.</summary>
        public static void FindAndReplace(string strFind, string strReplace, string strFilesOfType, bool blnPattern = false)
        {
            EnvDTE.DTE objDTE = DTE;
            if (objDTE != null)
            {
                // Replaces every match in the solution's files, filtered by strFilesOfType. The
                // pattern flag switches to the regular expression option, and no results window is
                // shown.
                objDTE.Find.FindReplace(EnvDTE.vsFindAction.vsFindActionReplaceAll, strFind, blnPattern ? (int)EnvDTE.vsFindOptions.vsFindOptionsRegularExpression : (int)EnvDTE.vsFindOptions.vsFindOptionsNone, strReplace, EnvDTE.vsFindTarget.vsFindTargetSolution, "", strFilesOfType, EnvDTE.vsFindResultsLocation.vsFindResultsNone);
            }
        }

        #endregion

        #region Arguments

        /// <summary>
        /// Throws the same ArgumentException for null and for empty, naming the parameter.
        /// </summary>
        public static void VerifyStringArgument(string strValue, string strName)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                throw new ArgumentException("Value must be a non empty string.", strName);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException naming the parameter when the value is null.
        /// </summary>
        public static void VerifyNonNullArgument(object objValue, string strName)
        {
            if (objValue == null)
            {
                throw new ArgumentNullException(strName);
            }
        }

        #endregion
    }
}
