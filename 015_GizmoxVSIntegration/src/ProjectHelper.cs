using System;
using Gizmox.VSIntegration.Projects;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// Adds the package's project flavor to a project's type guids: the application flavor for a
    /// web application project, the library flavor for a class library.
    /// </summary>
    public static class ProjectHelper
    {
        private const string mcntWebApplicationGuid = "{349c5851-65df-11da-9384-00065b846f21}";

        /// <summary>Whether the flavor guid is missing from the type guids.</summary>
        public static bool ShouldUpgradeProjectTypeGuids(string strProjectTypeGuids, string strOutputType)
        {
            return !string.IsNullOrEmpty(UpgradeProjectTypeGuids(strProjectTypeGuids, strOutputType));
        }

        /// <summary>The type guids with the flavor guid first, or "" when nothing changes.</summary>
        public static string UpgradeProjectTypeGuids(string strProjectTypeGuids, string strOutputType)
        {
            strProjectTypeGuids = strProjectTypeGuids ?? string.Empty;
            Type objFactory = null;
            if (strProjectTypeGuids.IndexOf(mcntWebApplicationGuid, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                objFactory = typeof(VWGApplicationProjectFactory);
            }
            else if (string.Equals(strOutputType, "Library", StringComparison.OrdinalIgnoreCase))
            {
                objFactory = typeof(VWGLibraryProjectFactory);
            }
            if (objFactory == null)
            {
                return string.Empty;
            }
            string strFlavor = objFactory.GUID.ToString("B");
            if (strProjectTypeGuids.IndexOf(strFlavor, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return string.Empty;
            }
            return string.IsNullOrEmpty(strProjectTypeGuids) ? strFlavor : strFlavor + ";" + strProjectTypeGuids;
        }
    }
}
