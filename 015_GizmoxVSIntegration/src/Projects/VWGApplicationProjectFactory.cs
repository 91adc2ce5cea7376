using Microsoft.VisualStudio.Shell;
using System;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.Projects
{
	/// <summary>
	/// This GUID is the COM identity of the application factory. Projects of this type refer to it,
	/// so it must stay fixed.
	/// </summary>
	[ComVisible(true), Guid("f5ed058f-53ad-4941-a0b0-20df0ece52fd")]
	public class VWGApplicationProjectFactory 
        : VWGFlavoredProjectFactoryBase
    {
		#region Ctor & Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="VWGApplicationProjectFactory"/> class.
		/// </summary>
		/// <param name="package">The package.</param>
		public VWGApplicationProjectFactory(VWGPackage package) 
            : base(package)
		{
		}

        protected override VWGFlavoredProjectBase CreateProject()
        {
            return new VWGApplicationProject(Package);
        }
        #endregion
    }
}
