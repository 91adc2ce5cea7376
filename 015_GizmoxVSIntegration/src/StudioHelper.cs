namespace Gizmox.VSIntegration
{
    /// <summary>
    /// The product version the package installs its build targets under.
    /// </summary>
    public static class StudioHelper
    {
        /// <summary>The version folder of the installed targets (as registered for the package).</summary>
        public static string VersionNumber
        {
            get { return "6.4"; }
        }
    }
}
