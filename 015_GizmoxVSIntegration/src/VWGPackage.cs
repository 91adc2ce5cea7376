/*
 * Hooks a Visual Studio package into the IDE and MSBuild project files: it registers four project
 * factories and five menu commands, exposes option values, and reacts to solution builds.
 * Initialize stores the instance in a static field, and every static helper depends on it: option
 * lookup, the error list, and the Solution and Shell services all fall back to null or false when
 * no package is loaded. The enable command edits each selected project's MSBuild file in a fixed
 * order: config data, assembly references, project type GUIDs and a targets import. It then checks
 * the file out of source control if needed and saves it once. After EnsureBuildAttached subscribes
 * the instance to solution build events, the IVsUpdateSolutionEvents begin handler clears the
 * error list, and each finished build of an application project with a config file runs validation
 * and packaging tasks chosen by General option values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Licensing;
using Gizmox.WebGUI.Licensing.UI;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Build.Evaluation;
using Gizmox.VSIntegration.Projects;
using Microsoft.Build.Utilities;
using Gizmox.VSIntegration.PropertyPages;
using Gizmox.VSIntegration.OptionPages;
using Microsoft.VisualStudio.Zip;
using System.Xml;
using Gizmox.VSIntegration.Windows.Serialization;
using Gizmox.VSIntegration.Scripts;
using Gizmox.VSIntegration.Build;
using Microsoft.VisualStudio.TextManager.Interop;
using Debug = System.Diagnostics.Debug;
using EnvDTE;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// Visual WebGui package
    /// </summary>
    // The registration context allow creation of item and project item templates that must reside
    // in the same directory as the Package code base. The Registration context takes care of actually
    // creating a config file that VisSt ide utilizes to determine which templates to register and how to
    // do so. A config file has a name that is identical to the name of the assembly with a .pkgdef
    // extension. PkgDefCreation utility actually does all the work.
    // Uses VSPackage.resx for localized settings in the package attributes.
    [ComVisible(true), Guid("c232bd22-8f67-4eb4-8f47-e09d983d6f06")]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // Register the information needed to show this package in the Help/About dialog of Visual Studio
    [InstalledProductRegistration("#110", "#112", "6.4", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 11)]
    [ProvideToolWindow(typeof(SerializationWindowPane), MultiInstances = false, Transient = false, Orientation = ToolWindowOrientation.Top, Style = VsDockStyle.Tabbed)]
    [ProvideProjectFactory(typeof(VWGLibraryProjectFactory), null, null, null, null, null)]
    [ProvideObjectAttribute(typeof(VWGLibraryGeneralPropertyPage), RegisterUsing = Microsoft.VisualStudio.Shell.RegistrationMethod.CodeBase)]
    [ProvideProjectFactory(typeof(VWGApplicationProjectFactory), null, null, null, null, null)]
    [ProvideProjectFactory(typeof(VWGProfesionalApplicationProjectFactory), null, null, null, null, null)]
    [ProvideProjectFactory(typeof(VWGProfesionalLibraryProjectFactory), null, null, null, null, null)]
    [ProvideObjectAttribute(typeof(VWGGeneralPropertyPage), RegisterUsing = Microsoft.VisualStudio.Shell.RegistrationMethod.CodeBase)]
    [ProvideObjectAttribute(typeof(VWGRegistrationPropertyPage), RegisterUsing = Microsoft.VisualStudio.Shell.RegistrationMethod.CodeBase)]
    [ProvideObjectAttribute(typeof(VWGDeploymentPropertyPage), RegisterUsing = Microsoft.VisualStudio.Shell.RegistrationMethod.CodeBase)]
    [ProvideOptionPage(typeof(GeneralOptionPage), "Visual WebGui", "General", 113, 114, true)]
    [ProvideAutoLoad("{adfc4e64-0397-11d1-9f4e-00a0c911004f}")]
    public sealed class VWGPackage : Package, IVsInstalledProduct, IVsUserSettings, IVsUpdateSolutionEvents2, IVsUpdateSolutionEvents
    {
		#region Fields

		// The one loaded package, set in Initialize and cleared in Dispose. Every static member
		// that needs IDE services reads it through Instance and treats null as running without the
		// IDE.
		private static VWGPackage mobjInstance = null;
        // Created lazily by the ErrorList property on first use. Because it is static, it outlives
        // the instance field that Dispose clears.
        private static ErrorListProvider mobjErrorListProvider = null;
        // Cache of option pages keyed by page type, filled by GetOptionsPropertyInternal so that
        // each page is fetched from the package only once per process.
        private static Dictionary<Type, DialogPage> mobjOptionPages = null;
        // Static, so build events are advised at most once per process no matter how often
        // EnsureBuildAttached is called. It only becomes true when the advise call succeeds.
        private static bool mblnBuildAttached = false;
        // Cookie that AdviseUpdateSolutionEvents hands back to identify this subscription.
        private uint mintBuildManagerEventsCookie = 0;
        // These four flags default to true and are overwritten by ImportSettings from imported
        // user settings.
        private bool mblnSilverlighPackagerEnabled = true;
        private bool mblnValidateDirectories = true;
        private bool mblnValidateControls = true;
        private bool mblnValidateApplications = true;

        #endregion

        #region C'Tor

        // Creating the cache in the static constructor guarantees it exists before any instance or
        // static option lookup runs, so GetOptionsPropertyInternal never sees a null dictionary.
        static VWGPackage()
        {
            mobjOptionPages = new Dictionary<Type, DialogPage>();
        }

        public VWGPackage()
		{

		}

		#endregion

		#region Overrides

		/// <summary>
		/// Perform package initialization to add project types and menus.
		/// </summary>
		protected override void Initialize()
		{
            // The instance is published before anything else so that static helpers such as
            // ErrorList and GetOptionsProperty already work during base initialization and the
            // registrations below.
            mobjInstance = this;

			base.Initialize();

            // Registers the same four factory types that the ProvideProjectFactory attributes
            // declare. Each factory receives the package so it can reach package services.
            RegisterProjectFactory(new VWGApplicationProjectFactory(this));
            RegisterProjectFactory(new VWGLibraryProjectFactory(this));
            RegisterProjectFactory(new VWGProfesionalApplicationProjectFactory(this));
            RegisterProjectFactory(new VWGProfesionalLibraryProjectFactory(this));
            // All five commands share one command set GUID and the same three handlers.
            // OnCommandInvoke dispatches on the ID, and OnCommandQueryStatus only adjusts the
            // command with ID 8196.
            RegisterCommand(8196);
            RegisterCommand(8200);
            RegisterCommand(12289);
            RegisterCommand(8209);
            RegisterCommand(8210);
        }

        // Returns null and registers nothing when the menu command service is unavailable. The
        // callers in Initialize ignore the returned command.
        private OleMenuCommand RegisterCommand(int intCommandId)
        {
            Guid objCmdSet = GuidList.VWG_COMMANDSET_GUID;
            OleMenuCommand objCommand = null;
            // The `as` cast yields null rather than throwing if the service is not an
            // OleMenuCommandService, which sends the method down the null path.
            OleMenuCommandService objOleMenuCommandService = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != objOleMenuCommandService)
            {
                CommandID objCommandId = new CommandID(objCmdSet, intCommandId);
                objCommand = new OleMenuCommand(OnCommandInvoke, OnCommandChange, OnCommandQueryStatus, objCommandId);
                objOleMenuCommandService.AddCommand(objCommand);
            }

            return objCommand;
        }

        // Reads the license status on each access; nothing is cached, so a status change is seen
        // at once.
        internal static bool IsCommunityLicense
        {
            get
            {
                return VWGHelperMethods.LicenseStatus == LicenseStatus.Community;
            }
        }

        internal static bool IsExpressLicense
        {
            get
            {
                return VWGHelperMethods.LicenseStatus == LicenseStatus.Express;
            }
        }

        // The static flag makes repeated calls cheap. When no package has loaded the call does
        // nothing and leaves the flag false, so a later call can still attach.
        internal static void EnsureBuildAttached()
        {
            if(!mblnBuildAttached)
            {
                if (Instance != null)
                {
                    Instance.EnsureBuildAttachedIntenal();
                }
            }
        }

        private void EnsureBuildAttachedIntenal()
        {
            // Gets the build manager through the global service provider rather than the
            // instance's own GetService.
            IVsSolutionBuildManager2 objBuildManager = (IVsSolutionBuildManager2)Package.GetGlobalService(typeof(SVsSolutionBuildManager));
            if (objBuildManager != null)
            {
                // Subscribes Instance, which is this same object once Initialize has run. If
                // advising fails, the flag stays false and the next EnsureBuildAttached call tries
                // again.
                if (ErrorHandler.Succeeded(objBuildManager.AdviseUpdateSolutionEvents(Instance, out mintBuildManagerEventsCookie)))
                {
                    mblnBuildAttached = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing the static instance after base disposal makes every static helper fall back
            // to its no-package path.
            base.Dispose(disposing);
            mobjInstance = null;
        }

        #endregion

        #region Settings support

        /// <summary>
        /// Gets boolean Settings option value
        /// </summary>
        public static bool GetOptionsPropertyBool(string strCategory, string strPropertyName)
        {
            // Anything that is not a boxed bool yields false, including an unknown category, a
            // missing page or a missing property. For example, GetOptionsPropertyBool("General",
            // "VerboseLogging") returns false before the package loads because GetOptionsProperty
            // returns null.
            object objValue = GetOptionsProperty(strCategory, strPropertyName);
            if (objValue != null)
            {
                if (objValue is bool)
                {
                    return (bool)objValue;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets any Settings option value
        /// </summary>
        public static object GetOptionsProperty(string strCategory, string strPropertyName)
        {
            object objValue = null;
            if (Instance != null)
            {
                Type objOptionsPageType = null;
                // Only the "General" category maps to a page type. Any other string leaves the
                // type null, so the lookup returns null without touching the cache.
                switch (strCategory)
                {
                    case "General":
                        objOptionsPageType = typeof(GeneralOptionPage);
                        break;
                }

                if (objOptionsPageType != null)
                {
                    objValue = Instance.GetOptionsPropertyInternal(objOptionsPageType, strPropertyName);
                }
            }

            return objValue;
        }

        private object GetOptionsPropertyInternal(Type objOptionPageType, string strPropertyName)
        {
            object objValue = null;
            DialogPage objPage = null;
            if (mobjOptionPages.ContainsKey(objOptionPageType))
            {
                objPage = mobjOptionPages[objOptionPageType];
            }
            else
            {
                // The page is stored even when GetDialogPage returns null. A null result is
                // therefore cached, and later lookups for that type go straight to the null check.
                objPage = mobjOptionPages[objOptionPageType] = this.GetDialogPage(objOptionPageType);
            }

            if (objPage != null)
            {
                // Looks up a public property by its exact, case-sensitive name. An unknown name
                // gives null instead of an exception.
                System.Reflection.PropertyInfo objPropertyInfo = objOptionPageType.GetProperty(strPropertyName);
                if (objPropertyInfo != null)
                {
                    // The empty index array reads a plain, non-indexed property.
                    objValue = objPropertyInfo.GetValue(objPage, new object[] { });
                }
            }

            return objValue;
        }

        #endregion

        #region Error list

        // Lazily created on first access. The provider name and the package's own GUID, taken from
        // its Guid attribute, group these tasks in the Error List.
        private static ErrorListProvider ErrorList
        {
            get
            {
                if (mobjErrorListProvider == null)
                {
                    mobjErrorListProvider = new ErrorListProvider(Instance);
                    mobjErrorListProvider.ProviderName = "Visual WebGUI Errors";
                    mobjErrorListProvider.ProviderGuid = typeof(VWGPackage).GUID;
                }

                return mobjErrorListProvider;
            }
        }

        /// <summary>
        /// Adds a task to the error list.
        /// </summary>
        public static void LogError(ErrorTask objTask)
        {
            // Without Visual Studio (no package) there is no error list: the task goes to the trace.
            if (Instance == null)
            {
                // The task text is written with the error category name as the trace category.
                Trace.WriteLine(objTask.Text, objTask.ErrorCategory.ToString());
                return;
            }
            if (ErrorList != null)
            {
                // Tasks accumulate across calls until the
                // IVsUpdateSolutionEvents.UpdateSolution_Begin handler clears them at the start of
                // the next solution update.
                ErrorList.Tasks.Add(objTask);
            }
        }

        #endregion

        #region Commands

        // Each command ID is tested in its own if rather than an else chain, and an ID with no
        // matching branch does nothing.
        private void OnCommandInvoke(object objSender, EventArgs objArgs)
        {
            OleMenuCommand objCommand = objSender as OleMenuCommand;
            if (objCommand != null)
            {
                if (objCommand.CommandID.ID == 8196)
                {
                    // Enables every project selected in Solution Explorer, one after another.
                    IVsProject[] objVsProjects = VWGHelperMethods.GetCurrentSelectedProjects();
                    foreach (IVsProject objVsProject in objVsProjects)
                    {
                        EnableVisualWebGui(objVsProject);
                    }
                }

                if (objCommand.CommandID.ID == 8200)
                {
                    ActivationHelper objActivationHelper = VWGHelperMethods.GetActivationHelper();
                    if (objActivationHelper != null)
                    {
                        // Adds the design-time license type to the helper and opens the activation
                        // dialog in Activate mode. Nothing is shown when the helper is
                        // unavailable.
                        objActivationHelper.Types.Add(CommonLicenses.VWGDesingTimeType);
                        objActivationHelper.ActivationType = ActivationType.Activate;
                        objActivationHelper.Show();
                    }
                }

                if (objCommand.CommandID.ID == 8209)
                {
                    ShowSerializationWindow();
                }

                if (objCommand.CommandID.ID == 8210)
                {
                    RunUpgradeTool();
                }
            }
        }

        private void RunUpgradeTool()
        {
            UpgradeTo64Script objScript = new UpgradeTo64Script();
            objScript.Run();
        }

        private void ShowSerializationWindow()
        {
            // Passing true for create makes the package create tool window 0 on first use. Since
            // the attribute sets MultiInstances to false, 0 is the only instance.
            ToolWindowPane objWindow = this.FindToolWindow(typeof(SerializationWindowPane), 0, true);
            if (objWindow == null || null == objWindow.Frame)
            {
                // Throws instead of returning quietly, so a window that cannot be created surfaces
                // as an exception from the command.
                throw new COMException("Cannot create serialization explorer window.");
            }

            // ThrowOnFailure turns a failing HRESULT from showing the frame into an exception.
            ErrorHandler.ThrowOnFailure(((IVsWindowFrame)objWindow.Frame).Show());
        }

        // Does nothing when no MSBuild project can be obtained for the hierarchy. Config data is
        // handled through ConfigData on its own, and the three MSBuild edits share a single save
        // at the end.
        private void EnableVisualWebGui(IVsProject objVsProject)
        {
            Microsoft.Build.Evaluation.Project objProject = VWGHelperMethods.GetBuildEngine(objVsProject);
            if (objProject != null)
            {
                // The using block disposes ConfigData before the project file is saved. Standard
                // mode is only enabled and updated when the config is valid and not already
                // enabled.
                using (ConfigData objConfigData = new ConfigData(objVsProject))
                {
                    if (objConfigData.IsValid)
                    {
                        if (!objConfigData.StandardEnabled)
                        {
                            objConfigData.EnableStandard();
                            objConfigData.Update();
                        }
                    }
                }

                // Uses `|=` rather than `||`, so UpdateProjectTypeGuids and AddProjectImports
                // still run even after an earlier step reports a change.
                bool blnChanged = AddProjectReferences(objProject, objVsProject);
                blnChanged |= UpdateProjectTypeGuids(objProject);
                blnChanged |= AddProjectImports(objProject);

                if (blnChanged)
                {
                    // Saving only happens when something changed and a project file path is known.
                    // Otherwise the in-memory edits are left unsaved.
                    string strProjectFile = VWGHelperMethods.GetProjectFile(objVsProject);
                    if (!string.IsNullOrEmpty(strProjectFile))
                    {
                        EnvDTE.Project objDteProject = VWGHelperMethods.GetEnvDTEProject(objVsProject as IVsHierarchy);
                        // Every link of the DTE chain is null-checked. Checkout only happens when
                        // the file is under source control and not already checked out, so the
                        // save below writes to a checked-out file.
                        if (objDteProject != null && objDteProject.DTE != null && objDteProject.DTE.SourceControl != null
                            && objDteProject.DTE.SourceControl.IsItemUnderSCC(strProjectFile)
                            && !objDteProject.DTE.SourceControl.IsItemCheckedOut(strProjectFile))
                        {
                            objDteProject.DTE.SourceControl.CheckOutItem(strProjectFile);
                        }

                        objProject.Save(strProjectFile);
                    }
                }
            }
        }

        // Only application or library projects can match. An application needs the application
        // targets and a library the library targets, matched by path suffix. For example, a
        // library project that imports only Gizmox.VWGApplication.targets returns false. A project
        // classed as both is checked as an application.
        private bool HasProjectImports(Microsoft.Build.Evaluation.Project objProject)
        {
            bool blnIsApplication = VWGHelperMethods.IsApplicationProject(objProject);
            bool blnIsLibrary = VWGHelperMethods.IsLibraryProject(objProject);
            if (blnIsApplication || blnIsLibrary)
            {
                foreach (ResolvedImport objImport in objProject.Imports)
                {
                    if (blnIsApplication)
                    {
                        if (objImport.ImportedProject.FullPath.EndsWith("Gizmox.VWGApplication.targets"))
                        {
                            return true;
                        }
                    }
                    else if (blnIsLibrary)
                    {
                        if (objImport.ImportedProject.FullPath.EndsWith("Gizmox.VWGLibrary.targets"))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private bool AddProjectImports(Microsoft.Build.Evaluation.Project objProject)
        {
            // Returning false when the matching import already exists keeps a second import from
            // being added and keeps the save from running for this step alone.
            if (HasProjectImports(objProject))
            {
                return false;
            }

            // Any project not classed as an application, including one that is neither type, gets
            // the library targets.
            bool blnIsApplication = VWGHelperMethods.IsApplicationProject(objProject);
            string strVersion = StudioHelper.VersionNumber;
            string strImport = "";
            if (blnIsApplication)
            {
                // With a version string v, the import reads
                // $(MSBuildExtensionsPath)\Gizmox\v\Gizmox.VWGApplication.targets, a path MSBuild
                // expands when it evaluates the project.
                strImport = string.Format("$(MSBuildExtensionsPath)\\Gizmox\\{0}\\Gizmox.VWGApplication.targets", strVersion);
            }
            else
            {
                strImport = string.Format("$(MSBuildExtensionsPath)\\Gizmox\\{0}\\Gizmox.VWGLibrary.targets", strVersion);
            }

            // The import is only added to the project XML here. EnableVisualWebGui writes it to
            // disk.
            objProject.Xml.AddImport(strImport);
            return true;
        }

        // Each wanted reference starts as true, meaning "to add". An existing Reference whose
        // evaluated include equals the full strong name flips it to false, and the rest are added.
        // Matching is exact string equality, so a reference written as "Gizmox.WebGUI.Forms"
        // alone, or with another version, does not match and the full name is added next to it.
        private bool AddProjectReferences(Microsoft.Build.Evaluation.Project objProject, IVsProject objVsProject)
        {
            bool blnChanged = false;
            Dictionary<string, bool> objReferences = new Dictionary<string, bool>();
            // All three names share the version that GetVWGAssemblyVersion gives for this project.
            // Each has its own public key token.
            objReferences.Add(string.Format("Gizmox.WebGUI.Forms, Version={0}, Culture=neutral, PublicKeyToken=c508b41386c60f1d", VWGHelperMethods.GetVWGAssemblyVersion(objVsProject)), true);
            objReferences.Add(string.Format("Gizmox.WebGUI.Common, Version={0}, Culture=neutral, PublicKeyToken=263fa4ef694acff6", VWGHelperMethods.GetVWGAssemblyVersion(objVsProject)), true);
            objReferences.Add(string.Format("Gizmox.WebGUI.Server, Version={0}, Culture=neutral, PublicKeyToken=3de6eb684226c24d", VWGHelperMethods.GetVWGAssemblyVersion(objVsProject)), true);

            foreach (Microsoft.Build.Evaluation.ProjectItem objItem in objProject.GetItems("Reference"))
            {
                if (objReferences.ContainsKey(objItem.EvaluatedInclude))
                {
                    objReferences[objItem.EvaluatedInclude] = false;
                }
            }

            foreach (KeyValuePair<string, bool> objReference in objReferences)
            {
                if (objReference.Value)
                {
                    // Passing null metadata adds a bare Reference item whose include is the full
                    // strong name.
                    objProject.AddItem("Reference", objReference.Key, null);
                    blnChanged = true;
                }
            }

            return blnChanged;
        }

        private bool UpdateProjectTypeGuids(Microsoft.Build.Evaluation.Project objProject)
        {
            // The helper receives the current type GUIDs and output type. A null or empty result
            // is treated as "no change" and leaves the property untouched.
            string strProjectTypeGuids = ProjectHelper.UpgradeProjectTypeGuids(VWGHelperMethods.GetProjectTypeGuids(objProject), VWGHelperMethods.GetProjectOutputType(objProject));
            if (!string.IsNullOrEmpty(strProjectTypeGuids))
            {
                objProject.SetProperty("ProjectTypeGuids", strProjectTypeGuids);
                return true;
            }

            return false;
        }

        // Only the visibility of command 8196 in this package's command set is adjusted. Every
        // other command keeps its default state.
        private void OnCommandQueryStatus(object objSender, EventArgs objArgs)
        {
            OleMenuCommand objCommand = objSender as OleMenuCommand;
            if (objCommand != null)
            {
                if (objCommand.CommandID.Guid == GuidList.VWG_COMMANDSET_GUID)
                {
                    if (objCommand.CommandID.ID == 8196)
                    {
                        objCommand.Visible = ShouldDisplayEnableWebGUI();
                    }
                }
            }
        }

        // The command is visible only when at least one project is selected and every selected
        // project has type GUIDs and either needs a GUID upgrade or lacks the targets import. For
        // example, if two projects are selected and the second has no type GUIDs, the method
        // returns false.
        private bool ShouldDisplayEnableWebGUI()
        {
            IVsProject[] objVsProjects = VWGHelperMethods.GetCurrentSelectedProjects();
            if (objVsProjects.Length > 0)
            {
                bool blnDisplay = true;
                foreach (IVsProject objVsProject in objVsProjects)
                {
                    string strProjectTypeGuids = VWGHelperMethods.GetProjectTypeGuids(objVsProject);
                    if (string.IsNullOrEmpty(strProjectTypeGuids))
                    {
                        return false;
                    }

                    // The `||` short-circuits, so the build engine lookup and HasProjectImports
                    // only run when the type GUIDs need no upgrade.
                    blnDisplay &= ProjectHelper.ShouldUpgradeProjectTypeGuids(strProjectTypeGuids, VWGHelperMethods.GetProjectOutputType(objVsProject))
                        || !HasProjectImports(VWGHelperMethods.GetBuildEngine(objVsProject));
                    // Returns as soon as one project fails, without checking the remaining
                    // projects.
                    if (!blnDisplay)
                    {
                        return false;
                    }
                }

                return blnDisplay;
            }

            return false;
        }

        // Registered as the change handler for every command. It does nothing.
        private void OnCommandChange(object objSender, EventArgs objArgs)
        {
        }

        #endregion

        #region Properties

        // Null before Initialize and after Dispose. The static helpers check this before using IDE
        // services.
        public static VWGPackage Instance
        {
            get
            {
                return mobjInstance;
            }
        }

        // Reads the General option page on each access, and gives false when no package is loaded.
        public static bool VerboseLogging
        {
            get
            {
                return GetOptionsPropertyBool("General", "VerboseLogging");
            }
        }

        // Asks the package for the service on every access rather than caching it, and returns
        // null without a package.
        public static IVsSolution Solution
        {
            get
            {
                if (mobjInstance != null)
                {
                    return (IVsSolution)mobjInstance.GetService(typeof(SVsSolution));
                }

                return null;
            }
        }

        // Same pattern as Solution: fetched on each access, null without a package.
        public static IVsShell Shell
        {
            get
            {
                if (mobjInstance != null)
                {
                    return (IVsShell)mobjInstance.GetService(typeof(SVsShell));
                }

                return null;
            }
        }

        #endregion

        #region IVsInstalledProduct Members

        /// <summary>
        /// This method is looked for by the Visual Studio IDE when it is determining the "Product Details"
        /// that are to be displayed for the product in the Help -> About dialog box. We must return the 
        /// appropriate icon to be used when displaying the product information and the text not including 
        /// the actual product details.
        /// </summary>
        /// <returns>HRESULT.S_OK</returns>		
        int IVsInstalledProduct.IdBmpSplash(out uint pIdBmp)
        {
            pIdBmp = 500;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This method is looked for by the Visual Studio IDE when it is determining the "Product Details"
        /// that are to be displayed for the product in the Help -> About dialog box. We must return the 
        /// appropriate icon to be used when displaying the product information and the text not including 
        /// the actual product details.
        /// </summary>
        /// <returns>HRESULT.S_OK</returns>		
        int IVsInstalledProduct.IdIcoLogoForAboutbox(out uint pIdIco)
        {
            pIdIco = 600;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This method is looked for by the Visual Studio IDE when it is determining the "Product Details"
        /// that are to be displayed for the product in the Help -> About dialog box. We must return the 
        /// appropriate icon to be used when displaying the product information and the text not including 
        /// the actual product details.
        /// </summary>
        /// <returns>HRESULT.S_OK</returns>		
        int IVsInstalledProduct.OfficialName(out string pbstrName)
        {
            pbstrName = "Visual WebGui Projects";
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This method is looked for by the Visual Studio IDE when it is determining the "Product Details"
        /// that are to be displayed for the product in the Help -> About dialog box. We must return the 
        /// appropriate icon to be used when displaying the product information and the text not including 
        /// the actual product details.
        /// </summary>
        /// <returns>HRESULT.S_OK</returns>		
        int IVsInstalledProduct.ProductDetails(out string pbstrProductDetails)
        {
            string strOfficialName = string.Empty;
            // Calls OfficialName through the interface because it is implemented explicitly. A
            // failing result falls back to a fixed name.
            if (((IVsInstalledProduct)this).OfficialName(out strOfficialName) != VSConstants.S_OK)
            {
                strOfficialName = "Unknown product"; 
            }

            // The details come out on two lines: the name, then "Version" with the design-time
            // license version.
            pbstrProductDetails = string.Format("{0} \nVersion {1}", strOfficialName, CommonLicenses.VWGDesingTimeLicense.VersionNumber);
            return VSConstants.S_OK;
        }
        
        /// <summary>
        /// This method is looked for by the Visual Studio IDE when it is determining the "Product Details"
        /// that are to be displayed for the product in the Help -> About dialog box. We must return the 
        /// appropriate icon to be used when displaying the product information and the text not including 
        /// the actual product details.
        /// </summary>
        /// <returns>HRESULT.S_OK</returns>		
        int IVsInstalledProduct.ProductID(out string pbstrPID)
        {
            // Uses the same license version number as ProductDetails, so both report the same
            // version.
            pbstrPID = "Version " + CommonLicenses.VWGDesingTimeLicense.VersionNumber;
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsUserSettings Members

        // Reports success without writing any setting.
        int IVsUserSettings.ExportSettings(string pszCategoryGUID, IVsSettingsWriter pSettings)
        {
            return VSConstants.S_OK;
        }

        int IVsUserSettings.ImportSettings(string pszCategoryGUID, IVsSettingsReader pSettings, uint flags, ref int pfRestartRequired)
        {
            // Each flag comes from GetBoolSetting, so it is true only when the stored integer is
            // exactly 1.
            mblnValidateDirectories = GetBoolSetting(pSettings, "ValidateDirectories");

            mblnSilverlighPackagerEnabled= GetBoolSetting(pSettings, "SilverlightPackagerEnabled");
            mblnValidateControls = GetBoolSetting(pSettings, "ValidateControls");
            mblnValidateApplications = GetBoolSetting(pSettings, "ValidateApplications");
            return VSConstants.S_OK;
        }

        // The return code of ReadSettingBoolean is not checked. Only a value of exactly 1 counts
        // as true, and any other value gives false.
        private bool GetBoolSetting(IVsSettingsReader pSettings, string p)
        {
            int intBool = 0;
            pSettings.ReadSettingBoolean(p, out intBool);
            return intBool == 1;
        }

        #endregion

        #region IVsUpdateSolutionEvents2 Members

        int IVsUpdateSolutionEvents2.OnActiveProjectCfgChange(IVsHierarchy pIVsHierarchy)
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents2.UpdateProjectCfg_Begin(IVsHierarchy pHierProj, IVsCfg pCfgProj, IVsCfg pCfgSln, uint dwAction, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        // Acts only on the two action values named below. For an application project with a config
        // file, it builds a BuildContext, adds one task per enabled General option, and runs them.
        // An option that is missing or not a bool reads as false, so its task is skipped.
        int IVsUpdateSolutionEvents2.UpdateProjectCfg_Done(IVsHierarchy objVsHierarchy, IVsCfg pCfgProj, IVsCfg pCfgSln, uint dwAction, int fSuccess, int fCancel)
        {
            //build or rebuild project
            if ((dwAction == 0x10000u)
                || dwAction == 0x410000u)
            {
                if (objVsHierarchy != null)
                {
                    if (VWGHelperMethods.IsApplicationProject((IVsProject)objVsHierarchy))
                    {
                        if (VWGHelperMethods.HasConfigFile((IVsProject)objVsHierarchy))
                        {
                            // The context is created for the built project. Tasks are added in
                            // this order: directories, applications, controls, Silverlight
                            // packager, themes.
                            BuildContext objContext = new BuildContext((IVsProject)objVsHierarchy);
                            if (GetOptionsPropertyBool("General", "ValidateDirectories"))
                            {
                                objContext.AddTask(new DirectoriesValidation());
                            }

                            if (GetOptionsPropertyBool("General", "ValidateApplications"))
                            {
                                objContext.AddTask(new ApplicationsValidation());
                            }

                            if (GetOptionsPropertyBool("General", "ValidateControls"))
                            {
                                objContext.AddTask(new ControlsValidation());
                            }

                            if(GetOptionsPropertyBool("General", "SilverlightPackagerEnabled"))
                            {
                                objContext.AddTask(new SilverlightPackager());
                            }

                            if (GetOptionsPropertyBool("General", "ThemesTaskEnabled"))
                            {
                                objContext.AddTask(new ThemesTask());
                            }

                            // Runs whatever tasks were added. If no option is enabled, the context
                            // holds no tasks.
                            objContext.ExecuteTasks();
                        }
                    }
                }
            }
            // Always reports success, so a failing task does not fail the build through this
            // return value.
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents2.UpdateSolution_Begin(ref int pfCancelUpdate)
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents2.UpdateSolution_Cancel()
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents2.UpdateSolution_Done(int fSucceeded, int fModified, int fCancelCommand)
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents2.UpdateSolution_StartUpdate(ref int pfCancelUpdate)
        {
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsUpdateSolutionEvents Members

        int IVsUpdateSolutionEvents.OnActiveProjectCfgChange(IVsHierarchy pIVsHierarchy)
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents.UpdateSolution_Begin(ref int pfCancelUpdate)
        {
            // This is the IVsUpdateSolutionEvents version of UpdateSolution_Begin. It empties the
            // error list so tasks logged by LogError during the previous build are removed, while
            // the IVsUpdateSolutionEvents2 version above does nothing.
            ErrorList.Tasks.Clear();
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents.UpdateSolution_Cancel()
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents.UpdateSolution_Done(int fSucceeded, int fModified, int fCancelCommand)
        {
            return VSConstants.S_OK;
        }

        int IVsUpdateSolutionEvents.UpdateSolution_StartUpdate(ref int pfCancelUpdate)
        {
            return VSConstants.S_OK;
        }

        #endregion
    }
}
