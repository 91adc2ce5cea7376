/*
 * Builds on the library factory but creates a professional library project, and refuses to create
 * any project while the package reports a community license.
 */
using System;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.Projects
{
    [ComVisible(true), Guid("80d85812-7475-4db8-9a61-dd0ef1ebd354")]
    public class VWGProfesionalLibraryProjectFactory : VWGLibraryProjectFactory
    {
        #region Ctor & Methods

        public VWGProfesionalLibraryProjectFactory(VWGPackage package)
            : base(package)
        {
        }

        protected override VWGFlavoredProjectBase CreateProject()
        {
            // The check runs on each creation, so no project object is built and the exception
            // goes back to whoever asked the factory for a project.
            if (VWGPackage.IsCommunityLicense)
            {
                throw new Exception("Project is invalid for the community license");
            }
            return new VWGProfesionalLibraryProject(Package);
        }

        #endregion
    }
}
