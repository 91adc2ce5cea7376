/*
 * Wraps the Visual Studio component selector dialog so a user can pick assemblies from files,
 * solution projects or the page named GUID_COMPlusPage, and records each pick. ShowDialog clears
 * earlier picks, stores the project, builds the tab list and passes itself to the shell as the
 * IVsComponentUser. The shell then calls AddComponent with the chosen items, which reads each
 * assembly name, appends it to the shared list and registers a custom reference on the stored
 * project. Assemblies and Assemby read that list afterwards, so they reflect only the most recent
 * ShowDialog call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Zip;
using Microsoft.Build.Evaluation;
using Microsoft.Build.Execution;
using EnvDTE80;

namespace Gizmox.VSIntegration.Controls
{
    /// <summary>
    /// A context class to manage user interface selections of assemblies.
    /// </summary>
    public class AssemblyBrowseDialog : Component, IVsComponentUser
    {
        //Private members
        private List<AssemblyName> mobjSelectedAssemblies;
        private string mstrTitle = "Select Assembly";
        /// <summary>
        /// Set by ShowDialog and read by AddComponent when registering references, so it stays null
        /// until the dialog has been shown once.
        /// </summary>
        private IVsProject mobjVsProject = null;
        /// <summary>
        /// When true, the tab list is built without the GUID_COMPlusPage tab.
        /// </summary>
        private bool mblnResolveMode = false;
        private AssemblyBrowseType menmAssemblyType = AssemblyBrowseType.StandardTheme;
        private bool mblnMultiselect=true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyBrowseDialog"/> class.
        /// </summary>
        public AssemblyBrowseDialog() {
            this.mobjSelectedAssemblies = new List<AssemblyName>();
        }


        /// <summary>
        /// Gets or sets the type of the assembly.
        /// </summary>
        /// <value>The type of the assembly.</value>
        [DefaultValue(AssemblyBrowseType.StandardTheme), Browsable(true)]
        public AssemblyBrowseType AssemblyType {
            get { return menmAssemblyType; }
            set { menmAssemblyType = value; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AssemblyBrowseDialog"/> is multiselect.
        /// </summary>
        /// <value><c>true</c> if multiselect; otherwise, <c>false</c>.</value>
        [DefaultValue(true), Browsable(true)]
        public bool Multiselect {
            get { return this.mblnMultiselect; }
            set { this.mblnMultiselect = value; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [resolve mode].
        /// </summary>
        /// <value><c>true</c> if [resolve mode]; otherwise, <c>false</c>.</value>
        [DefaultValue(false), Browsable(true)]
        public bool ResolveMode {
            get { return mblnResolveMode; }
            set { mblnResolveMode = value; }
        }


        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [DefaultValue("Select Assembly"), Browsable(true)]
        public string Title {
            get { return mstrTitle; }
            set { mstrTitle = value; }
        }


        /// <summary>
        /// Gets the assemblies name.
        /// </summary>
        /// <value>The assemblies.</value>
        [Browsable(false)]
        public AssemblyName[] Assemblies {
            // ToArray builds a new array, so callers cannot change the stored picks through it.
            get { return this.mobjSelectedAssemblies.ToArray(); }
        }


        /// <summary>
        /// Gets the assemby.
        /// </summary>
        /// <value>The assemby.</value>
        public AssemblyName Assemby {
            get {
                // Returns the first pick, or null when the last dialog added nothing.
                if (this.mobjSelectedAssemblies.Count > 0) {
                    return this.mobjSelectedAssemblies[0];
                } else
                    return null;
            }
        }


        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="objPagePanel">The page panel.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(PropertyPages.VWGPropertyPagePanelBase objPagePanel) {
            // Dereferences ParentPropertyPage.Project on the panel before delegating to the
            // IVsProject overload.
            return ShowDialog(objPagePanel.ParentPropertyPage.Project);
        }


        /// <summary>
        /// Shows the component selector.
        /// </summary>
        /// <returns>Available assemblies.</returns>
        public DialogResult ShowDialog(IVsProject objVsProject) {
            this.mobjVsProject = objVsProject;
            // Clearing first keeps picks from an earlier call out of this call's results.
            mobjSelectedAssemblies.Clear();

            Guid guidEmpty = Guid.Empty;
            // Passed by reference to the selector below as the browse tab's starting folder, which
            // is the folder of the project file.
            string pathToWeb = Path.GetDirectoryName(VWGHelperMethods.GetProjectFile(objVsProject));

            VSCOMPONENTSELECTORTABINIT[] objTabs;
            // The array is sized to exactly the tabs filled below: 3 normally (GUID_COMPlusPage,
            // solution, browse) or 2 in resolve mode (solution, browse). Either way intIndex ends
            // equal to Length.
            if (ResolveMode) {
                objTabs = new VSCOMPONENTSELECTORTABINIT[2];
            } else {
                objTabs = new VSCOMPONENTSELECTORTABINIT[3];
            }

            int intIndex = 0;

            if (!ResolveMode) {
                // The shell expects dwSize to hold the marshalled size of the structure.
                objTabs[intIndex].dwSize = (uint) Marshal.SizeOf(typeof(VSCOMPONENTSELECTORTABINIT));
                objTabs[intIndex].varTabInitInfo = 0;
                objTabs[intIndex].guidTab = Microsoft.VisualStudio.VSConstants.GUID_COMPlusPage;
                intIndex++;
            }

            // Always include the Projects tab
            objTabs[intIndex].dwSize = (uint) Marshal.SizeOf(typeof(VSCOMPONENTSELECTORTABINIT));
            objTabs[intIndex].varTabInitInfo = 0;
            objTabs[intIndex].guidTab = Microsoft.VisualStudio.VSConstants.GUID_SolutionPage;
            intIndex++;

            // Always include the Browse Tab too
            objTabs[intIndex].dwSize = (uint) Marshal.SizeOf(typeof(VSCOMPONENTSELECTORTABINIT));
            objTabs[intIndex].guidTab = Microsoft.VisualStudio.VSConstants.GUID_BrowseFilePage;
            objTabs[intIndex].varTabInitInfo = 0;
            intIndex++;

            IVsComponentSelectorDlg objSelector = VWGHelperMethods.GetService(typeof(IVsComponentSelectorDlg)) as IVsComponentSelectorDlg;

            try {
                // With no flags set, the dialog runs in single-select mode.
                __VSCOMPSELFLAGS enmFlags = 0; // the browse button shows unless hidden

                if (this.mblnMultiselect)
                    enmFlags |= __VSCOMPSELFLAGS.VSCOMSEL_MultiSelectMode;
                if (this.ResolveMode) {
                    // In resolve mode, project references are added without a version (the
                    // served interop has no flag for it: the references keep theirs).
                }

                // A missing selector service falls through to DialogResult.None.
                if (objSelector != null)
                    if (ErrorHandler.Succeeded(objSelector.ComponentSelectorDlg((uint) enmFlags, //flags
                        (IVsComponentUser) this, this.mstrTitle, // Dialog Title
                                                     "VS.AddReference", // Help topic
                                                     ref guidEmpty, // guidtable - unused
                                                     ref guidEmpty, // idpage - unused
                                                     string.Empty, // strpageinit - unused, since we don't use a guidPage
                                                     (uint) objTabs.Length, // number of tabs
                                                     objTabs, "*.dll\0", ref pathToWeb))) {
                        // OK is returned only when the selector call reports a success HRESULT. A
                        // failing HRESULT or a COMException yields None.
                        return DialogResult.OK;
                    }
            }
            catch (COMException) {
                return DialogResult.None;
            }

            return DialogResult.None;
        }


        /// <summary>
        /// Shell callback for the chosen components. Each is appended to the picks and registered
        /// on the project stored by ShowDialog. The outcome goes into pResult[0], while the method
        /// returns S_OK.
        /// </summary>
        int IVsComponentUser.AddComponent(VSADDCOMPOPERATION dwAddCompOperation, uint cComponents, IntPtr[] rgpcsdComponents, IntPtr hwndPickerDlg, VSADDCOMPRESULT[] pResult) {
            VSADDCOMPRESULT enmResult = VSADDCOMPRESULT.ADDCOMPRESULT_Success;
            try {
                for (int i = 0; i < cComponents; i++) {
                    VSCOMPONENTSELECTORDATA data = new VSCOMPONENTSELECTORDATA();
                    IntPtr pComponent = rgpcsdComponents[i];
                    // Each entry of rgpcsdComponents is a native pointer that is marshalled into a
                    // managed VSCOMPONENTSELECTORDATA copy.
                    data = (VSCOMPONENTSELECTORDATA) Marshal.PtrToStructure(pComponent, typeof(VSCOMPONENTSELECTORDATA));

                    AssemblyName objAssemblyName = null;

                    switch (data.type) {
                        //File components
                        case VSCOMPONENTTYPE.VSCOMPONENTTYPE_File:
                            // AssemblyName.GetAssemblyName throws BadImageFormatException for a
                            // file that is not a .NET assembly; the catch below turns that into a
                            // failure message.
                            objAssemblyName = AssemblyName.GetAssemblyName(data.bstrFile);
                            this.mobjSelectedAssemblies.Add(objAssemblyName);
                            VWGHelperMethods.RegisterCustomReference(this.mobjVsProject, objAssemblyName.Name, data.bstrFile);
                            break;

                        //Projects
                        case VSCOMPONENTTYPE.VSCOMPONENTTYPE_Project:
                            // bstrProjRef is split on '|': part 0 is parsed as the project Guid
                            // and part 1 is passed on as the reference output. For "G|R", G goes
                            // to new Guid and R to RegisterCustomReference. A string without '|'
                            // throws IndexOutOfRangeException, which the catch below does not
                            // handle.
                            string projectGuidString = data.bstrProjRef.Split(new char[] { '|' })[0];
                            string strReferenceOutput = data.bstrProjRef.Split(new char[] { '|' })[1];
                            // Only the first reported output of the referenced project is
                            // inspected.
                            string[] outputs = VWGHelperMethods.GetProjectOutputs(VWGHelperMethods.GetProject(new Guid(projectGuidString)));
                            if (outputs.Length > 0) {
                                string fullPath = outputs[0];
                                if (File.Exists(fullPath)) {

                                    objAssemblyName = AssemblyName.GetAssemblyName(fullPath);
                                    this.mobjSelectedAssemblies.Add(objAssemblyName);
                                    VWGHelperMethods.RegisterCustomReference(this.mobjVsProject, objAssemblyName.Name, strReferenceOutput, projectGuidString);
                                } else {
                                    // This exception, like the one below, is not a
                                    // BadImageFormatException, so it leaves AddComponent without
                                    // setting pResult.
                                    throw new Exception(string.Format("Cound not find project output at '{0}'.", fullPath));
                                }
                            } else {
                                throw new Exception("Could not resolve project output assembly.");
                            }
                            break;

                        //Components with CLSID
                        case VSCOMPONENTTYPE.VSCOMPONENTTYPE_Com2:
                            // COM components are handled the same way as file components, through
                            // bstrFile.
                            objAssemblyName = AssemblyName.GetAssemblyName(data.bstrFile);
                            this.mobjSelectedAssemblies.Add(objAssemblyName);
                            VWGHelperMethods.RegisterCustomReference(this.mobjVsProject, objAssemblyName.Name, data.bstrFile);
                            break;
                    }
                }
            }
            catch (BadImageFormatException exc) {
                enmResult = VSADDCOMPRESULT.ADDCOMPRESULT_Failure;
                string strMessage = exc.Message;
                Microsoft.VisualStudio.Shell.Interop.OLEMSGICON enmIcon = Microsoft.VisualStudio.Shell.Interop.OLEMSGICON.OLEMSGICON_CRITICAL;
                Microsoft.VisualStudio.Shell.Interop.OLEMSGBUTTON enmButton = Microsoft.VisualStudio.Shell.Interop.OLEMSGBUTTON.OLEMSGBUTTON_OK;
                Microsoft.VisualStudio.Shell.Interop.OLEMSGDEFBUTTON enmDefaultButton = Microsoft.VisualStudio.Shell.Interop.OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST;
                VWGHelperMethods.ShowMessageBox(enmButton, enmIcon, enmDefaultButton, strMessage);
            }
            // Stays Success unless the catch above ran.
            pResult[0] = enmResult;
            return VSConstants.S_OK;
        }
    }
}
