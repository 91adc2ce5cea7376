using System;
using System.Linq;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.Shell;

namespace Gizmox.VSIntegration.Projects
{
    /// <summary>
    /// Summary description for VWGFlavoredProjectFactoryBase.
    /// </summary>
	public abstract class VWGFlavoredProjectFactoryBase : FlavoredProjectFactoryBase
	{
        private VWGPackage mobjPackage = null;
		#region Ctor & Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="VWGFlavoredProjectFactoryBase"/> class.
		/// </summary>
		/// <param name="package">The package.</param>
		public VWGFlavoredProjectFactoryBase(VWGPackage package)
		{
			mobjPackage = package;
		}

        /// <summary>
        /// Called from the base class to create a new project
        /// </summary>
        /// <returns>New instance of the project</returns>
        protected abstract VWGFlavoredProjectBase CreateProject();

		/// <summary>
		/// Create a flavored project instance without calling back into the flavored project base.
		/// Called before aggregation.
		/// Override to return your implemenation of the project.
		/// </summary>
		/// <param name="outerProjectIUnknown"></param>
		/// <returns></returns>
        protected override object PreCreateForOuter(IntPtr outerProjectIUnknown)
        {
            // Runs before aggregation, so the project returned here must not call back into the
            // flavored project base yet. Each subclass decides which project type is built.
            return CreateProject();
        }

		#endregion

        #region Properties

        /// <summary>
        /// This is the package handed to every project the subclass creates. It is null if the
        /// constructor received null.
        /// </summary>
        public VWGPackage Package
        {
            get
            {
                return mobjPackage;
            }
        }
       
        #endregion
    }
}
