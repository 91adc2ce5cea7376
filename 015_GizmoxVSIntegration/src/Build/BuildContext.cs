/*
 * Collects build tasks for one Visual Studio project and runs them against a shared configuration
 * object. AddTask gives each task this context and the project, so the task can read Config and
 * Project and call SetConfigDirty. ExecuteTasks runs the tasks only when the config is valid. It
 * logs each failure to the error list without stopping the rest, writes the config back if it was
 * marked dirty, and then disposes it.
 */
namespace Gizmox.VSIntegration.Build
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Build Context
    /// </summary>
    [ComVisibleAttribute(true)]
    public class BuildContext : IDisposable
    {
        /// <summary>
        /// Handed to every task and used to build the config and project data; it is also cast to
        /// IVsHierarchy when a task failure is logged.
        /// </summary>
        private IVsProject mobjVsProject = null;
        private ProjectData mobjProjectData = null;
        private List<BuildTask> mobjTasks = null;
        private ConfigData mobjConfig = null;
        /// <summary>
        /// Set through SetConfigDirty; ExecuteTasks calls Update on the config after the tasks run
        /// only when this is true.
        /// </summary>
        private bool mblnIsConfigDirty = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildContext"/> class.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        public BuildContext(IVsProject objVsProject)
        {
            mobjVsProject = objVsProject;
            mobjTasks = new List<BuildTask>();
        }

        /// <summary>
        /// Adds the task.
        /// </summary>
        /// <param name="objProjectTask">The project task.</param>
        public void AddTask(BuildTask objProjectTask)
        {
            // Wiring the task to this context before it is queued lets its Execute reach the
            // shared Config and call SetConfigDirty.
            objProjectTask.Context = this;
            objProjectTask.Project = mobjVsProject;

            mobjTasks.Add(objProjectTask);
        }

        /// <summary>
        /// Executes the tasks.
        /// </summary>
        public void ExecuteTasks()
        {
            // Reading the property creates the config if needed. When it is null or not valid, no
            // task runs and the cached config is kept until Dispose.
            ConfigData objData = this.Config;
            if (objData != null && objData.IsValid)
            {
                try
                {
                    foreach (BuildTask objProjectTask in mobjTasks)
                    {
                        // Each task has its own try, so if the first of three tasks throws, the
                        // failure is reported and the other two still run.
                        try
                        {
                            objProjectTask.Execute();
                        }
                        catch (Exception ex)
                        {
                            ErrorTask objErrorTask = new ErrorTask();

                            objErrorTask.Text = string.Format("Task '{0}' failed: {1}", objProjectTask.GetType().Name, ex.Message);
                            objErrorTask.ErrorCategory = TaskErrorCategory.Error;
                            objErrorTask.HierarchyItem = (IVsHierarchy)mobjVsProject;
                            objErrorTask.Category = TaskCategory.BuildCompile;
                            VWGPackage.LogError(objErrorTask);
                        }
                    }

                    if (mblnIsConfigDirty)
                    {
                        // Runs once after all tasks, so several tasks changing the config lead to
                        // a single Update.
                        mobjConfig.Update();
                    }
                }
                finally
                {
                    // Clearing the field means the next Config access, such as in a later
                    // ExecuteTasks call, builds a fresh config.
                    mobjConfig.Dispose();
                    mobjConfig = null;
                }
            }
        }
        /// <summary>
        /// Gets the config.
        /// </summary>
        /// <value>The config.</value>
        public ConfigData Config
        {
            get
            {
                if (mobjConfig == null)
                {
                    mobjConfig = new ConfigData(mobjVsProject);
                }
                return mobjConfig;
            }
        }

        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <value>The project.</value>
        public ProjectData Project
        {
            get
            {
                if (mobjProjectData == null)
                {
                    mobjProjectData = new ProjectData(mobjVsProject);
                }
                return mobjProjectData;
            }
        }

        /// <summary>
        /// Setsthe config dirty.
        /// </summary>
        public void SetConfigDirty()
        {
            mblnIsConfigDirty = true;
        }
        #region Dispose Pattern
        /// <summary>
        /// Releases only a cached config; the project data and the task list are left as they are.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (mobjConfig != null)
            {
                mobjConfig.Dispose();
                mobjConfig = null;
            }
        }
        #endregion

    }
}
