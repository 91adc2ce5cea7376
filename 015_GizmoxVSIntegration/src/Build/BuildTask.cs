using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Gizmox.VSIntegration.Build
{
    /// <summary>
    /// Provides a build task base
    /// </summary>
    public abstract class BuildTask
    {
        private IVsProject mobjVsProject = null;
        private BuildContext mobjContext = null;

        /// <summary>
        /// Initializes a new instance of the BuildTask class.
        /// </summary>
        public BuildTask()
        {
        }

        /// <summary>
        /// Executes the build task
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// Parameters are strings only, passed on to VerboseLog as given.
        /// </summary>
        protected void LogVerbose(string strText, params string[] strParams)
        {
            VWGHelperMethods.VerboseLog(strText, strParams);
        }

        /// <summary>
        /// The error is tied to the current project so the error list can link to it; if Project
        /// has not been set, HierarchyItem is null.
        /// </summary>
        protected void LogError(string strText)
        {
            ErrorTask objErrorTask = new ErrorTask();
            objErrorTask.Text = strText;
            objErrorTask.ErrorCategory = TaskErrorCategory.Error;
            objErrorTask.HierarchyItem = (IVsHierarchy)mobjVsProject;
            objErrorTask.Category = TaskCategory.BuildCompile;
            VWGPackage.LogError(objErrorTask);
        }

        /// <summary>
        /// Same as LogError but reported with warning severity in the build category.
        /// </summary>
        protected void LogWarning(string strText)
        {
            ErrorTask objErrorTask = new ErrorTask();
            objErrorTask.Text = strText;
            objErrorTask.ErrorCategory = TaskErrorCategory.Warning;
            objErrorTask.Category = TaskCategory.BuildCompile;
            objErrorTask.HierarchyItem = (IVsHierarchy)mobjVsProject;
            VWGPackage.LogError(objErrorTask);
        }

        /// <summary>
        /// Gets or sets the build context
        /// </summary>
        public BuildContext Context
        {
            get { return mobjContext; }
            set { mobjContext = value; }
        }

        /// <summary>
        /// Gets or sets the Visual Studio project
        /// </summary>
        public IVsProject Project
        {
            get { return mobjVsProject; }
            set { mobjVsProject = value; }
        }
    }
}
