/*
 * Checks every directory listed in the build context's configuration and logs a build warning for
 * each one that does not exist. Relative paths are resolved against the project path first.
 */
using System.IO;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.Build
{
    /// <summary>
    /// Provides link to build manager 
    /// </summary>
    [ComVisible(true)]
    public class DirectoriesValidation : BuildTask
    {

        /// <summary>
        /// Executes directories validation
        /// </summary>
        public override void Execute()
        {
            foreach (ConfigDirectoryData objConfigDirectoryData in Context.Config.Directories)
            {
                string strPath = objConfigDirectoryData.Path;
                // A rooted entry is checked as written. A relative entry such as "bin" is joined
                // to the configured project path and then checked.
                if (!Path.IsPathRooted(strPath))
                {
                    strPath = Path.Combine(Context.Config.ProjectPath, strPath);
                }

                if (!Directory.Exists(strPath))
                {
                    // The warning quotes the path as configured, not the resolved one.
                    this.LogWarning(string.Format("Directory '{0}' does not exist.", objConfigDirectoryData.Path));
                }
            }
        }
    }
}
