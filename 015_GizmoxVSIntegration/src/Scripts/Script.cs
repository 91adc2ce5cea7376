using System;
using System.Threading;
using EnvDTE;

namespace Gizmox.VSIntegration.Scripts
{
    /// <summary>
    /// Provides a script base
    /// </summary>
    public abstract class Script
    {
        //Holds running thread
        private System.Threading.Thread mobjRunningThread = null;
        private OutputWindowPane mobjOutput = null;

        /// <summary>
        /// Runs script
        /// </summary>
        public void Run()
        {
            // The pane is fetched on every run, before the script body, so Log calls made during
            // RunScript can reach it.
            this.mobjOutput = VWGHelperMethods.GetOutputPane(OutputPane);

            if (mobjRunningThread != null)
            {
            }

            // The script runs on the calling thread; nothing shown here starts mobjRunningThread.
            RunScript();
        }

        /// <summary>
        /// Stops running script
        /// </summary>
        public void Stop()
        {
            if (mobjRunningThread != null)
            {
            }
        }

        /// <summary>
        /// Can be overridden by deriving classes to provide script
        /// </summary>
        protected virtual void RunScript()
        {
        }

        /// <summary>
        /// Overridden to provide the output pane name.
        /// </summary>
        protected virtual string OutputPane
        {
            // Deriving scripts that do not override this write to the pane named "Refactor".
            get { return "Refactor"; }
        }

        /// <summary>
        /// Returns VsPackage Service
        /// </summary>
        /// <param name="objServiceType">A Type of service to get.</param>
        /// <returns>Service object implementing a service type.</returns>
        protected object GetService(Type objServiceType)
        {
            return VWGHelperMethods.GetService(objServiceType);
        }

        protected void Log(string strMessage, params object[] arrParams)
        {
            // The message is a composite format string; literal braces in it must be doubled or
            // string.Format throws.
            Log(string.Format(strMessage, arrParams));
        }
        
        protected void Log(string strMessage)
        {
            // Messages are dropped silently when no output pane was obtained.
            if (this.mobjOutput != null)
            {
                this.mobjOutput.OutputString(string.Format("{0}\r\n", strMessage));
            }
        }
    }
}
