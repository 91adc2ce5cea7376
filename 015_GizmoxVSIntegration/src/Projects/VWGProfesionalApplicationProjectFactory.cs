/*
 * Project factory for the professional application project type. It inherits all other behaviour
 * from VWGApplicationProjectFactory and refuses to create a project while the package reports a
 * community license.
 */
namespace Gizmox.VSIntegration.Projects
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Build.Evaluation;
    using Microsoft.VisualStudio.Editors.PropertyPages;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Design;
    using Microsoft.VisualStudio.Shell.Flavor;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// Flavored project
    /// </summary>
    [ComVisible(true), Guid("563295b5-8906-4a76-be2d-ff8e711c1204")]
    public class VWGProfesionalApplicationProjectFactory : VWGApplicationProjectFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VWGProfesionalApplicationProjectFactory"/> class.
        /// </summary>
        /// <param name="package">The package.</param>
        public VWGProfesionalApplicationProjectFactory(VWGPackage package)
            : base(package)
        {
        }

        /// <summary>
        /// Creates the project.
        /// </summary>
        /// <returns></returns>
        protected override VWGFlavoredProjectBase CreateProject()
        {
            // Checked on every creation, so the license state when a project is made decides. With
            // a community license no project object is built, and the caller gets an Exception
            // instead.
            if (VWGPackage.IsCommunityLicense)
            {
                throw new Exception("Project is invalid for the community license");
            }
            return new VWGProfesionalApplicationProject(this.Package);
        }
    }
}
