using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Gizmox.VSIntegration.PropertyPages;
using Gizmox.VSIntegration.PropertyPages.Dialogs;
using EnvDTE;
using VSLangProj;
using Microsoft.VisualStudio;
using Gizmox.WebGUI.Licensing;

namespace Gizmox.VSIntegration.Projects
{
    /// <summary>
    ///   Defines a project extension for applications.
    /// </summary>
    [Guid("c9b1bb12-f5cf-46bc-b2cf-c79492197d94")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class VWGApplicationProject : VWGLibraryProject, IVsProjectUpgradeViaFactory
    {
        /// <summary>
        ///   Initializes the type.
        /// </summary>
        static VWGApplicationProject()
        {
        }//constructor


        /// <summary>
        ///   Construct a new instance.
        /// </summary>
        /// <param name="package">The package extending this project.</param>
        public VWGApplicationProject(Package package)
            : base(package)
        {
        }//constructor

        #region  IVsProjectUpgradeViaFactory Members

        /// <summary>
        /// Obtains the source code control (SCC) metadata for your project.
        /// </summary>
        /// <param name="bstrProjectFileName">User provided path to project file.</param>
        /// <param name="pbstrSccProjectName">Returns the project name that is used concurrently with SCC.</param>
        /// <param name="pbstrSccAuxPath">The path to the SCC provider's auxiliary path string that the project remembers.</param>
        /// <param name="pbstrSccLocalPath">The user provided location of the solution file.</param>
        /// <param name="pbstrProvider">The SCC provider's globally unique identifier (GUID) string.</param>
        int IVsProjectUpgradeViaFactory.GetSccInfo(string bstrProjectFileName, out string pbstrSccProjectName, out string pbstrSccAuxPath, out string pbstrSccLocalPath, out string pbstrProvider)
        {
            //set output variables to null.  No source control.
            pbstrSccProjectName = null;
            // No source control information is reported for the project.
            pbstrSccAuxPath = null;
            pbstrSccLocalPath = null;
            pbstrProvider = null;
            return VSConstants.S_OK;
        }//method
        /// <summary>
        /// Performs the actual upgrade action for your project. 
        /// </summary>
        /// <param name="bstrFileName">User provided path to project file.</param>
        /// <param name="fUpgradeFlag">Current upgrade flags.</param>
        /// <param name="bstrCopyLocation">If NULL, the project is being upgraded in-place.  If not NULL, bstrFileName has been moved, but not upgraded, to bstrCopyLocation.</param>
        /// <param name="pbstrUpgradedFullyQualifiedFileName">Project's fully qualified filename post upgrade.</param>
        /// <param name="pLogger">A logger that you can use to log any problems which occurred during the upgrade.</param>
        /// <param name="pUpgradeRequired">Returns whether further upgrade is still required when this method finishes.</param>
        /// <param name="pguidNewProjectFactory">Returns the GUID of project factory that should be used to upgrade your project.</param>
        int IVsProjectUpgradeViaFactory.UpgradeProject(string bstrFileName, uint fUpgradeFlag, string bstrCopyLocation, out string pbstrUpgradedFullyQualifiedFileName, IVsUpgradeLogger pLogger, out int pUpgradeRequired, out Guid pguidNewProjectFactory)
        {
            //set values for output parameters
            pbstrUpgradedFullyQualifiedFileName = bstrFileName;
            // The file name is handed back unchanged and no further upgrade is reported.
            // Guid.Empty keeps the existing project factory.
            pUpgradeRequired = 0; //no further upgrade required.
            pguidNewProjectFactory = Guid.Empty; //upgrade the project using it's existing type


            return VSConstants.S_OK;
        }//method

        //---------------------------------------------------------
        // Method: UpgradeProject_CheckOnly
        //
        // Description: This method is called when heterogeneous solution 
        // loading is completed and some project requires upgrade. 
        // This method checks whether the project requires upgrade.
        //
        int IVsProjectUpgradeViaFactory.UpgradeProject_CheckOnly(string bstrFileName, IVsUpgradeLogger pLogger, out int pUpgradeRequired, out Guid pguidNewProjectFactory, out uint pUpgradeProjectCapabilityFlags)
        {
            //set values for output parameters
            pUpgradeRequired = 0; //Don't require any further upgrade
            // No upgrade is required, and only backup is advertised as a capability.
            pguidNewProjectFactory = Guid.Empty;
            //tell VS that a backup of the project is supported
            pUpgradeProjectCapabilityFlags = (uint)__VSPPROJECTUPGRADEVIAFACTORYFLAGS.PUVFF_BACKUPSUPPORTED;
            return VSConstants.S_OK;
        } //method

        #endregion

        #region Methods

        /// <summary>
        ///   Gets the list of config independent property pages.
        /// </summary>
        protected override Guid[] GetConfigurationIndependentPropertyPages()
        {
            // The base call already leaves out the library page, because IsLibrary is false here.
            List<Guid> objGuids = new List<Guid>(base.GetConfigurationIndependentPropertyPages());

            // Add them if the project has a config file.
            if (VWGHelperMethods.HasConfigFile(VWGHelperMethods.GetProject(_innerVsHierarchy)))
            {
                // Under a Community licence only the deployment page is added; the general and
                // registration pages need any other status. Without a config file, none of the
                // three is added.
                if (VWGHelperMethods.LicenseStatus != LicenseStatus.Community)
                {
                    objGuids.Add(typeof(VWGGeneralPropertyPage).GUID);
                    objGuids.Add(typeof(VWGRegistrationPropertyPage).GUID);
                }//if

                objGuids.Add(typeof(VWGDeploymentPropertyPage).GUID);
            }//if

            return objGuids.ToArray();
        }//method

        #endregion

        #region OleMenuCommand Management

        /// <summary>
        ///   Init the Application project specific commands.
        /// </summary>
        protected override void InitializeMenuCommands()
        {
            // The start-page command is registered on top of the library commands.
            base.InitializeMenuCommands();

            RegisterCommand(GuidList.cmdidSetAsStartPage);
        }//constructor

        /// <summary>
        ///   Subclasses override this method to determine the effect of the menu invoke.
        /// </summary>
        /// <param name="objOleMenuCommand">The source command sending this event.</param>
        /// <param name="objArgs">The event arguments.</param>
        protected override void OnCommandInvoke(OleMenuCommand objOleMenuCommand, EventArgs objArgs)
        {
            // Let subclass do its thing if necessary.
            base.OnCommandInvoke(objOleMenuCommand, objArgs);

            // The base handles the shared commands first. The start-page command is not among
            // them, so only this block acts on it.
            if (objOleMenuCommand != null)
            {
                if (objOleMenuCommand.CommandID.Guid == GuidList.VWG_COMMANDSET_GUID)
                {
                    if (IsCommand(objOleMenuCommand, GuidList.cmdidSetAsStartPage))
                    {
                        // Stops after showing the activation UI when the licence is expired,
                        // absent or invalid.
                        if (ValidateLicense() == false) return;

                        EnvDTE.CodeClass objSelectedForm = VWGHelperMethods.GetCurrentSelectedForm();

                        // Nothing happens when no form is selected.
                        if (objSelectedForm != null)
                        {
                            // The config data is disposed after use, and the start page is set
                            // only when it is valid. The URL is built from the form's full name,
                            // its short name and the project extension.
                            using (ConfigData objProjConfig = new ConfigData((IVsProject)_innerVsHierarchy))
                            {
                                if (objProjConfig.IsValid)
                                {
                                    VWGHelperMethods.SetProjectStartPageUrl(
                                        (IVsProject)_innerVsHierarchy, objProjConfig.GetStartupUrlFromForm(
                                            objSelectedForm.FullName, 
                                            objSelectedForm.Name, 
                                            GetExtension()
                                        )
                                    );
                                }//if
                            }//using  
                        }//if
                    }//if
                }//if
            }//if
        }//method

        /// <summary>
        ///   Subclasses override this method to determine visiblity of the menu.
        /// </summary>
        /// <param name="objOleMenuCommand">The source command sending this event.</param>
        /// <param name="objArgs">The event arguments.</param>
        protected override void OnCommandQueryStatus(OleMenuCommand objOleMenuCommand, EventArgs objArgs)
        {
            // Let subclass do its thing if necessary.
            base.OnCommandQueryStatus(objOleMenuCommand, objArgs);

            if (objOleMenuCommand.CommandID.Guid == GuidList.VWG_COMMANDSET_GUID)
            {
                if (objOleMenuCommand.CommandID.ID == GuidList.cmdidSetAsStartPage)
                {
                    // This replaces the value the base set for this command, so its visibility
                    // follows only the form selection, under a Community licence too.
                    objOleMenuCommand.Visible = (VWGHelperMethods.GetCurrentSelectedForm() != null);
                }//if
            }//if
        }//method

        #endregion

        #region Properties
        /// <summary>
        ///   Gets the value of the Iproject.
        /// </summary>
        /// <returns>An IVsProject interface.</returns>
        private IVsProject Project
        {
            get
            {
                return _innerVsHierarchy as IVsProject;
            }//propget
        }//property

        #endregion

        #region Methods

        /// <summary>
        ///   Gets the extention to assign to VWG applications.
        /// </summary>
        /// <returns>The extention for VWG applications derived from global configuration.</returns>
        private string GetExtension()
        {
            if (Project != null)
            {
                // A new ProjectData is built on each call.
                ProjectData objProjectData = new ProjectData((IVsProject)_innerVsHierarchy);
                ConfigData objConfigData = objProjectData.GetConfigData();

                if (objConfigData != null)
                {
                    // A null or empty StandardExtension falls back to ".wgx". Null is returned
                    // when there is no project or no config data.
                    return 
                        string.IsNullOrEmpty(objConfigData.StandardExtension) ? 
                            ".wgx" : objConfigData.StandardExtension;
                }//if
            }//if

            return null;
        }//method

        /// <summary>
        ///   Gets the currently assigned startup url.
        /// </summary>
        /// <returns>Returns the curretly asigned startup url.</returns>
        private string GetCurrentProjectStartUrl()
        {
            return VWGHelperMethods.GetProjectStartPageUrl(Project);
        }//method

        #endregion

        #region Property

        /// <summary>
        ///   Is this a library project?
        /// </summary>
        protected override bool IsLibrary
        {
            get
            {
                // False keeps the library general page off application projects.
                return false;
            }//propget
        }//property

        #endregion
    }//class
}//namespace
