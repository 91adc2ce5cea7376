using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Design;
using System.CodeDom;
using System.ComponentModel.Design.Serialization;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using EnvDTE;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using Microsoft.Build.Execution;
using Microsoft.Build.Evaluation;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// Defines an interface to extract collection of visual project references. 
    /// </summary>
    public abstract class ReferenceData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceData"/> class.
        /// </summary>
        protected ReferenceData() {
        }

        /// <summary>
        /// Gets an array of application configuration data.
        /// </summary>
        /// <returns>Configuration applications.</returns>
        public abstract ConfigApplicationData[] GetApplications();

        /// <summary>
        /// Gets an array of controls configuration data.
        /// </summary>
        /// <returns>Configuration controls.</returns>
        public abstract ConfigControlData[] GetControls();

        /// <summary>
        /// Gets an array of themes configuration data.
        /// </summary>
        /// <returns>Configuration themes.</returns>
        public abstract ConfigThemeData[] GetThemes();

        /// <summary>
        /// Gets an array of application configuration data who supports logon.
        /// </summary>
        /// <returns>Configuration applications which supports logon.</returns>
        public abstract ConfigApplicationData[] GetLogonApplications();

        /// <summary>
        /// A list of strings with no behavior added to List&lt;string&gt;.
        /// </summary>
        public class DeepReferenceCollector : List<string> {

            #region Ctor/Dtor
            /// <summary>
            /// Initializes a new instance of the <see cref="DeepReferenceCollector"/> class.
            /// </summary>
            public DeepReferenceCollector() {
            }
            #endregion //Ctor/Dtor
        }
    }

    /// <summary>
    /// A context wrapper class to support project reference data initialization.
    /// </summary>
    [ComVisible(true)]
    public class ProjectData : ReferenceData
    {
        /// <summary>
        /// Every member of ProjectData delegates to this project; no data is cached, so each call
        /// queries it again.
        /// </summary>
        private IVsProject mobjVsProject = null;

        #region Ctor/Dtor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectData"/> class.
        /// </summary>
        /// <param name="objVsProject">Reference to current vs project.</param>
        public ProjectData(IVsProject objVsProject) {
            this.mobjVsProject = objVsProject;
        }
        #endregion //Ctor/Dtor

        /// <summary>
        /// Gets the config data object.
        /// </summary>
        /// <returns></returns>
        public ConfigData GetConfigData() {
            return new ConfigData(this.mobjVsProject);
        }

        /// <summary>
        /// Gets the current project file.
        /// </summary>
        /// <value>The file.</value>
        public string File {
            get { return VWGHelperMethods.GetProjectFile(this.mobjVsProject); }
        }

        /// <summary>
        /// Tries the resolver.
        /// </summary>
        public void Test() {
            IServiceProvider refVSServiceProvider;
            // The type resolution service comes from the context of the project root item.
            this.mobjVsProject.GetItemContext((uint) VSConstants.VSITEMID.Root, out refVSServiceProvider);
            Guid rguidSvc = typeof(SVSMDTypeResolutionService).GUID;
            Guid riid = rguidSvc;
            IntPtr ppvObject;
            // If the query fails, ppvObject is not usable by the GetObjectForIUnknown below,
            // so the resolver is not tried.
            int hr = refVSServiceProvider.QueryService(ref rguidSvc, ref riid, out ppvObject);
            if (hr < 0 || ppvObject == IntPtr.Zero) {
                return;
            }
            IVSMDTypeResolutionService refVSTypeResolutionService = (IVSMDTypeResolutionService) Marshal.GetObjectForIUnknown(ppvObject);
            if (refVSTypeResolutionService != null) {
                object objService;
                // The service and the result are not kept; the call only tries the resolver.
                object obj = refVSTypeResolutionService.TypeResolutionService(out objService);
            }
        }

        /// <summary>
        /// Gets the GUID of the current project.
        /// </summary>
        /// <value>The GUID of the project.</value>
        public Guid ProjectGuid {
            get { return VWGHelperMethods.GetProjectGuid(this.mobjVsProject); }
        }

        /// <summary>
        /// Gets an array of App configuration data.
        /// </summary>
        /// <returns></returns>
        public override ConfigApplicationData[] GetApplications() {
            return VWGDataHelperMethods.GetApplications(this.mobjVsProject);
        }

        /// <summary>
        /// Gets an array of theme configuration data.
        /// </summary>
        /// <returns></returns>
        public override ConfigThemeData[] GetThemes() {
            return VWGDataHelperMethods.GetThemes(this.mobjVsProject);
        }

        /// <summary>
        /// Gets an array of logon configuration data.
        /// </summary>
        /// <returns></returns>
        public override ConfigApplicationData[] GetLogonApplications() {
            return VWGDataHelperMethods.GetLogonApplications(this.mobjVsProject);
        }

        /// <summary>
        /// Gets an array of controls configuration data.
        /// </summary>
        /// <returns></returns>
        public override ConfigControlData[] GetControls() {
            return VWGDataHelperMethods.GetControls(this.mobjVsProject);
        }

        /// <summary>
        /// Gets the project instance.
        /// </summary>
        /// <value>The project instance.</value>
        public IVsProject ProjectInstance {
            get { return mobjVsProject; }
        }

        /// <summary>
        /// Gets the full name of the type.
        /// </summary>
        /// <param name="strTypeName">Name of the type.</param>
        /// <returns></returns>
        internal string GetFullTypeName(string strTypeName) {
            // Builds an assembly-qualified name, such as "Ns.Form1, MyApp" for a project whose
            // assembly is MyApp.
            return string.Format("{0}, {1}", strTypeName, VWGHelperMethods.GetProjectAssemblyName(mobjVsProject));
        }
    }
}
