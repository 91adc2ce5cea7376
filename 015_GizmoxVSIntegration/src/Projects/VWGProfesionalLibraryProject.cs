namespace Gizmox.VSIntegration.Projects
{
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// The library flavor created by the professional factory.
    /// </summary>
    [ComVisible(true), Guid("e3a7c915-6b2d-4f40-8e1a-5d9b0c72f4a6")]
    public class VWGProfesionalLibraryProject : VWGLibraryProject
    {
        public VWGProfesionalLibraryProject(Package package)
            : base(package)
        {
        }
    }
}
