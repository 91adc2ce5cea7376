namespace Gizmox.VSIntegration.Projects
{
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// The application flavor created by the professional factory.
    /// </summary>
    [ComVisible(true), Guid("b6d0e2a4-3f1c-4e8b-9a57-c2d41f6e8b30")]
    public class VWGProfesionalApplicationProject : VWGApplicationProject
    {
        public VWGProfesionalApplicationProject(Package package)
            : base(package)
        {
        }
    }
}
