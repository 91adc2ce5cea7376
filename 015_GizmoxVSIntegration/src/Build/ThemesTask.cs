/*
 * Copies each configured theme's assembly into the project's output directory during a build. Each
 * theme's assembly reference is resolved against the project. A file that exists is copied there,
 * and one that can't be found gives a build warning instead of failing the task.
 */
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Build.BuildEngine;
using Microsoft.Build.Utilities;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Build
{
    [ComVisible(true)]
    public class ThemesTask : BuildTask
    {
        public override void Execute()
        {
            var objThemes = Context.Config.Themes;
            foreach (ConfigThemeData objTheme in objThemes)
            {
                string strRef = VWGHelperMethods.ResolveStandardReference(this.Project, objTheme.Assembly);
                if (File.Exists(strRef))
                {
                    string strProjectDir = VWGHelperMethods.GetProjectOutputDirectory(this.Project);
                    string strTarget = Path.Combine(strProjectDir, Path.GetFileName(strRef));
                    try
                    {
                        // Passing true overwrites a same-named file; any copy failure is swallowed
                        // and the loop moves on to the next theme.
                        File.Copy(strRef, strTarget, true);
                    }
                    catch
                    {
                        //Suppresses the errors
                    }
                }
                else
                {
                    // The warning uses the short form of the theme's Name, not the Assembly value
                    // that failed to resolve.
                    this.LogWarning(string.Format("Could not resolve '{0}' theme reference.", VWGHelperMethods.GetAssemblyShortName(objTheme.Name)));
                }
            }
        }
    }
}
