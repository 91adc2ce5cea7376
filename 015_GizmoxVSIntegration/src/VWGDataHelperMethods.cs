namespace Gizmox.VSIntegration
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using System.Reflection;

    /// <summary>
    /// Wrapper
    /// </summary>
    [ComVisible(true)]
    public class VWGDataHelperMethods
    {

        /// <summary>
        /// Gets the logon applications.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        /// <returns></returns>
        public static ConfigApplicationData[] GetLogonApplications(IVsProject objVsProject)
        {
            // Logon forms are classes that implement ILogonForm from the Common.Interfaces
            // namespace and derive from Form, excluding types declared in the Gizmox.WebGUI.Forms
            // assembly.
            List<ConfigApplicationData> objAppliactionData = new List<ConfigApplicationData>();
            System.Type[] arrControls = VWGHelperMethods.GetProjectComponents(objVsProject);

            foreach (Type objControlType in arrControls)
            {
                if (VWGDataHelperMethods.IsInterface(objControlType, "Gizmox.WebGUI.Common.Interfaces", "ILogonForm"))
                {
                    if (VWGDataHelperMethods.IsTypeOf(objControlType, "Gizmox.WebGUI.Forms", "Form") && objControlType.Assembly.GetName().Name != "Gizmox.WebGUI.Forms")
                    {
                        objAppliactionData.Add(new ConfigApplicationData(objControlType));
                    }
                }
            }

            return objAppliactionData.ToArray();
        }
        /// <summary>
        /// Gets the themes.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        /// <returns></returns>
        public static ConfigThemeData[] GetThemes(IVsProject objVsProject)
        {
            List<ConfigThemeData> objAppliactionData = new List<ConfigThemeData>();
            System.Type[] arrControls = VWGHelperMethods.GetProjectComponents(objVsProject);

            foreach (Type objControlType in arrControls)
            {
                // Classes that derive from Skins.Theme are included, but the Theme base class
                // itself is not.
                if (VWGDataHelperMethods.IsTypeOf(objControlType, "Gizmox.WebGUI.Forms.Skins", "Theme") && (objControlType.Name != "Theme" || objControlType.Namespace != "Gizmox.WebGUI.Forms.Skins"))
                {
                    objAppliactionData.Add(new ConfigThemeData(objControlType));
                }
            }

            return objAppliactionData.ToArray();
        }


        /// <summary>
        /// Gets the applications.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        /// <returns></returns>
        public static ConfigApplicationData[] GetApplications(IVsProject objVsProject)
        {
            List<ConfigApplicationData> objAppliactionData = new List<ConfigApplicationData>();
            System.Type[] arrControls = VWGHelperMethods.GetProjectComponents(objVsProject);

            foreach (Type objControlType in arrControls)
            {
                if (VWGDataHelperMethods.IsTypeOf(objControlType, "Gizmox.WebGUI.Forms", "Form"))
                {
                    // This excludes ILogonForm from the Common.Interfaces namespace, the same
                    // namespace GetLogonApplications checks.
                    if (!VWGDataHelperMethods.IsInterface(objControlType, "Gizmox.WebGUI.Common.Interfaces", "ILogonForm"))
                    {
                        objAppliactionData.Add(new ConfigApplicationData(objControlType));
                    }
                }
            }

            return objAppliactionData.ToArray();
        }

        /// <summary>
        /// Gets the controls.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        /// <returns></returns>
        public static ConfigControlData[] GetControls(IVsProject objVsProject)
        {
            List<ConfigControlData> objControlData = new List<ConfigControlData>();
            System.Type[] arrControls = VWGHelperMethods.GetProjectComponents(objVsProject);

            foreach (Type objControlType in arrControls)
            {
                if (VWGDataHelperMethods.IsTypeOf(objControlType, "Gizmox.WebGUI.Forms", "Control"))
                {
                    objControlData.Add(new ConfigControlData(objControlType));
                }
            }

            return objControlData.ToArray();
        }

        /// <summary>
        /// Gets the wrappable controls.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        /// <returns></returns>
        public static ConfigControlData[] GetWrappableControls(IVsProject objVsProject)
        {
            List<ConfigControlData> objControlData = new List<ConfigControlData>();
            // Wrappable components are added without any type filter.
            Type[] arrControls = VWGHelperMethods.GetProjectWrappableComponents(objVsProject);

            foreach (Type objControlType in arrControls)
            {
                objControlData.Add(new ConfigControlData(objControlType));
            }

            return objControlData.ToArray();
        }


        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <param name="objVsProject">The vs project.</param>
        /// <returns></returns>
        public static ProjectData GetProject(IVsProject objVsProject)
        {
            return new ProjectData(objVsProject);
        }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <returns></returns>
        public static SolutionData GetSolution()
        {
            return new SolutionData(VWGPackage.Solution);
        }

        /// <summary>
        /// Gets the solution projects.
        /// </summary>
        /// <param name="objSolution">The solution.</param>
        /// <returns></returns>
        public static ProjectData[] GetSolutionProjects(IVsSolution objSolution)
        {
            IEnumHierarchies objEnumHierarchies;
            uint intFetched;
            Guid objGuid = Guid.Empty;
            ErrorHandler.ThrowOnFailure(objSolution.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_ALLPROJECTS, ref objGuid, out objEnumHierarchies));
            IVsHierarchy[] arrProjects = new IVsHierarchy[1];
            List<ProjectData> objProjectData = new List<ProjectData>();

            // Projects are fetched one at a time into a one-element array; the loop ends at the
            // first result that is not S_OK.
            while (objEnumHierarchies.Next(1, arrProjects, out intFetched) == VSConstants.S_OK)
            {
                // Only projects that are in the solution and are not the miscellaneous-files
                // project are returned.
                if (VWGHelperMethods.IsProjectInSolution(arrProjects[0]) && !VWGHelperMethods.IsMiscFilesProject(arrProjects[0]))
                {
                    objProjectData.Add(new ProjectData(VWGHelperMethods.GetProject(arrProjects[0])));
                }
            }

            return objProjectData.ToArray();
        }

        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <param name="objGuid">The obj GUID.</param>
        /// <returns></returns>
        public static ProjectData GetProject(Guid objGuid)
        {
            IVsHierarchy objProject = null;
            // The HRESULT is not checked; an unknown GUID leaves objProject null and the method
            // returns null.
            VWGPackage.Solution.GetProjectOfGuid(ref objGuid, out objProject);
            if (objProject != null)
            {
                return new ProjectData(VWGHelperMethods.GetProject(objProject));
            }
            return null;
        }

        /// <summary>
        /// Determines whether the specifed type is a certain type
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <param name="strIsTypeNamespace">The STR is type namespace.</param>
        /// <param name="strIsTypeName">Name of the STR is type.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj type is type of; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTypeOf(Type objType, string strIsTypeNamespace, string strIsTypeName)
        {
            return IsTypeOf(objType, strIsTypeNamespace, strIsTypeName, null, null);
        }

        /// <summary>
        /// Determines whether [is type of] [the specified obj type].
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <param name="strIsTypeNamespace">The STR is type namespace.</param>
        /// <param name="strIsTypeName">Name of the STR is type.</param>
        /// <param name="strIsNotTypeNamespace">The STR is not type namespace.</param>
        /// <param name="strIsNotTypeName">Name of the STR is not type.</param>
        /// <returns>
        /// 	<c>true</c> if [is type of] [the specified obj type]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTypeOf(Type objType, string strIsTypeNamespace, string strIsTypeName, string strIsNotTypeNamespace, string strIsNotTypeName)
        {
            // The walk stops at object or at a non-class type, so interfaces and structs always
            // return false.
            if (objType != null && objType.IsClass && objType.IsClass && objType != typeof(object))
            {
                if (strIsNotTypeName != null)
                {
                    // The exclusion is checked before the match at each level, so a matching
                    // excluded type stops the walk with false even if a match would be found
                    // higher up.
                    if (objType.Namespace == strIsNotTypeNamespace && objType.Name == strIsNotTypeName)
                    {
                        return false;
                    }
                }

                if (objType.Namespace == strIsTypeNamespace && objType.Name == strIsTypeName)
                {
                    return true;
                }

                // Names are compared as strings instead of by Type identity, so a match works even
                // when the type is loaded from a different assembly copy.
                return IsTypeOf(objType.BaseType, strIsTypeNamespace, strIsTypeName, strIsNotTypeNamespace, strIsNotTypeName);
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified type is a an interface.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <param name="strIsInterfaceNamespace">The STR is type namespace.</param>
        /// <param name="strIsInterfaceName">Name of the STR is type.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj type is a interface; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInterface(Type objType, string strIsInterfaceNamespace, string strIsInterfaceName)
        {
            // GetInterfaces includes interfaces inherited from base types; a null objType throws
            // here.
            foreach(Type objInterface in objType.GetInterfaces())
            {
                if (objInterface.Namespace == strIsInterfaceNamespace && objInterface.Name == strIsInterfaceName)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Config Logon Application Data
    /// </summary>
    public class ConfigLogonApplicationData
    {
        public ConfigLogonApplicationData()
        {
            
        }

        public ConfigLogonApplicationData(Type objType)
        {
            mstrType = objType.FullName;
        }

        private string mstrType;

        public string Type
        {
            get { return mstrType; }
            set { mstrType = value; }
        }

        /// <summary>
        /// Equality depends only on the Type name; GetHashCode is not overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConfigLogonApplicationData objLogonApp = obj as ConfigLogonApplicationData;
            if (objLogonApp != null)
            {
                return objLogonApp.Type == this.Type;
            }
            return false;
        }
    }
}
