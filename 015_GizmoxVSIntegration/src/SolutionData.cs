/*
 * Wraps a Visual Studio solution interface and hands it to helper methods to list the solution's
 * projects and get its file name; SolutionData keeps no results itself, so each call goes through
 * the helpers again.
 */
using System;
using System.IO;

using Microsoft.VisualStudio.Shell.Interop;

using System.Management;

namespace Gizmox.VSIntegration
{
    public class SolutionData
    {
        private IVsSolution mobjSolution = null;

        public SolutionData(IVsSolution objVsSolution)
        {
            mobjSolution = objVsSolution;
        }

        public ProjectData[] GetProjects()
        {
            return VWGDataHelperMethods.GetSolutionProjects(mobjSolution);
        }

        public String File
        {
            get
            {
                return VWGHelperMethods.GetSolutionFileName(mobjSolution);
            }
        }
    }
}
