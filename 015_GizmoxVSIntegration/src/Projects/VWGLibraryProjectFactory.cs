/*
 * A COM-visible project factory that gives the base factory a library project, built with the
 * package from its constructor, whenever a new project is needed.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Flavor;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.Projects
{
    [ComVisible(true), Guid("569088d8-91ea-4684-b013-9dbdbb8f40e3")]
    public class VWGLibraryProjectFactory : VWGFlavoredProjectFactoryBase
    {
        #region Ctor & Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VWGLibraryProjectFactory"/> class.
        /// </summary>
        /// <param name="package">The package.</param>
        public VWGLibraryProjectFactory(VWGPackage package)
            : base(package)
        {
        }

        /// <summary>
        /// The professional library factory overrides this again, so its own check replaces this
        /// body.
        /// </summary>
        protected override VWGFlavoredProjectBase CreateProject()
        {
            return new VWGLibraryProject(Package);
        } 
        #endregion
    }
}
