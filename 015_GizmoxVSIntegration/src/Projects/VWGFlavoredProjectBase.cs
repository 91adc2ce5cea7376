using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.TextManager.Interop;

using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.Win32;

using Gizmox.VSIntegration.PropertyPages.Dialogs;

using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using Gizmox.VSIntegration.Dialogs;
using Gizmox.WebGUI.Licensing;

namespace Gizmox.VSIntegration.Projects
{
    /// <summary>
    ///   Defines a project extension base.
    /// </summary>
    public abstract class VWGFlavoredProjectBase : FlavoredProjectBase, IVsSccProject2, IVsProjectUpgrade
    {
        /// <summary>
        ///   Determines the package this extension uses.
        /// </summary>
        private Package package;

        /// <summary>
        ///   Determines the config independent guids.
        /// </summary>
        private Guid[] mobjConfigurationIndependentPropertyPages;

        /// <summary>
        ///   Determines the config dependent guids.
        /// </summary>
        private Guid[] mobjConfigurationDependentPropertyPages;

        /// <summary>
        ///   Gets the project configuration provider required by BrowseObject.
        /// </summary>
        IVsProjectFlavorCfgProvider mobjInnerVsProjectFlavorCfgProvider = null;

        /// <summary>
        ///   Construct a new instance.
        /// </summary>
        /// <param name="package">The package extending this project.</param>
        public VWGFlavoredProjectBase(Package package)
        {
            // Kept as the service-provider fallback used in SetInnerProject and exposed through
            // Package.
            this.package = package;
        }//constuctor

        /// <summary>
        ///   The Project is closing.
        /// </summary>
        protected override void Close()
        {
            // The base close runs first, and the configuration provider reference is dropped only
            // afterwards.
            base.Close();

            if (mobjInnerVsProjectFlavorCfgProvider != null)
            {
                // ReleaseComObject accepts only runtime-callable wrappers and throws for a plain
                // managed object, hence the IsComObject check. The field is then cleared, so a
                // second close does nothing here.
                if (Marshal.IsComObject(mobjInnerVsProjectFlavorCfgProvider)) Marshal.ReleaseComObject(mobjInnerVsProjectFlavorCfgProvider);
                mobjInnerVsProjectFlavorCfgProvider = null;
            }//if
        }//method

        /// <summary>
        ///   Initialize the object.
        /// </summary>
        /// <param name="fileName">The full path of the project file being constructed.</param>
        /// <param name="location">The path of the folder the project file is contained in.</param>
        /// <param name="name">The name of the project file minus the extension.</param>
        /// <param name="flags">The flags when the project is created.</param>
        /// <param name="guidProject">The project GUID.</param>
        /// <param name="cancel">The flag as to cancel the loading of the project.</param>
        protected override void InitializeForOuter(string fileName, string location, string name, uint flags, ref Guid guidProject, out bool cancel)
        {
            // Call the super first.
            base.InitializeForOuter(fileName, location, name, flags, ref guidProject, out cancel);

            // Init the menus ( cannot execute menu commands here yet ).
            this.InitializeMenuCommands();

            // Initialize the VWG package ( attach build ).
            VWGPackage.EnsureBuildAttached();

            // Initialize.
            this.Initialize();
        }//method

        /// <summary>
        ///   Initializes this instance.
        /// </summary>
        protected virtual void Initialize()
        {
        }//method
        #region Virtual methods

        /// <summary>
        ///   Initializes the Menu Commands.
        /// </summary>
        protected virtual void InitializeMenuCommands()
        {
        }//method

        #endregion
        #region OleMenuCommand management

        /// <summary>
        ///   Registers an ole menu command.
        /// </summary>
        /// <param name="intCommandId">The command.</param>
        protected OleMenuCommand RegisterCommand(Int32 intCommandId)
        {
            // Shortcut for commands in the VWG command set.
            return RegisterCommand(GuidList.VWG_COMMANDSET_GUID, intCommandId);
        }//method

        /// <summary>
        ///   Registers an ole menu command.
        /// </summary>
        /// <param name="objCommandSetGuid">The command set guid.</param>
        /// <param name="intCommandId">The command id.</param>
        protected OleMenuCommand RegisterCommand(Guid objCommandSetGuid, Int32 intCommandId)
        {
            // Stays null when the project has no OleMenuCommandService, so callers must allow for
            // a null result. Each command starts hidden, and a subclass's OnCommandQueryStatus has
            // to make it visible.
            OleMenuCommand objOleMenuCommand = null;

            // Get the menu service of this project. Every project has one menu services
            // and once so only one vwg.
            OleMenuCommandService objOleMenuCommandService =
                ((System.IServiceProvider)this).GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            // No wackyness is allowed.
            if (objOleMenuCommandService != null)
            {
                // Create a command id.
                CommandID objCommandID = new CommandID(objCommandSetGuid, intCommandId);

                // Create the menu command.
                objOleMenuCommand = new OleMenuCommand(OnCommandInvoke, OnCommandChange, OnCommandQueryStatus, objCommandID);

                // Dont show it.
                objOleMenuCommand.Visible = false;

                // Hook it up.
                objOleMenuCommandService.AddCommand(objOleMenuCommand);

            }//if

            // Return it so others can mangle
            // it.
            return objOleMenuCommand;
        }//method

        /// <summary>
        ///   Forwards the query status event to the typed handler.
        /// </summary>
        /// <param name="objSender">The sender.</param>
        /// <param name="objArgs">The event arguments.</param>
        private void OnCommandQueryStatus(object objSender, EventArgs objArgs)
        {
            // Only OleMenuCommand senders reach the typed overload; anything else is ignored.
            OleMenuCommand objOleMenuCommand = objSender as OleMenuCommand;

            if (objOleMenuCommand != null)
            {
                OnCommandQueryStatus(objOleMenuCommand, objArgs);
            }//if
        }//method

        /// <summary>
        ///   Subclasses can override this methods to determine visiblity of the menu.
        /// </summary>
        /// <param name="objOleMenuCommand">The source command sending this event.</param>
        /// <param name="objArgs">The event arguments.</param>
        protected virtual void OnCommandQueryStatus(OleMenuCommand objOleMenuCommand, EventArgs objArgs)
        {
        }//method

        /// <summary>
        ///   Determines the Command Invoke event
        /// </summary>
        /// <param name="objSender">The sender.</param>
        /// <param name="objArgs">The event arguments.</param>
        private void OnCommandInvoke(object objSender, EventArgs objArgs)
        {
            // Same filtering as the query-status forwarder.
            OleMenuCommand objOleMenuCommand = objSender as OleMenuCommand;

            if (objOleMenuCommand != null)
            {
                OnCommandInvoke(objOleMenuCommand, objArgs);
            }//if
        }//method

        /// <summary>
        ///   Subclasses can override this method to determine the effect of the menu invoke.
        /// </summary>
        /// <param name="objOleMenuCommand">The source command sending this event.</param>
        /// <param name="objArgs">The event arguments.</param>
        protected virtual void OnCommandInvoke(OleMenuCommand objOleMenuCommand, EventArgs objArgs)
        {
        }//method

        /// <summary>
        ///   Determins whether the current license is valid for this project.
        /// </summary>
        protected bool IsValidLicense()
        {
            // Any status other than these three, Community included, counts as valid. Unlike
            // ValidateLicense, this shows no UI.
            switch (VWGHelperMethods.LicenseStatus)
            {
                case LicenseStatus.Expired:
                case LicenseStatus.Absent:
                case LicenseStatus.InValid:
                    {
                        return false;
                    }//case
            }//switch
            return true;
        }//method

        /// <summary>
        ///   Determins whether the license allows for the current set of options.
        /// </summary>
        protected bool ValidateLicense()
        {
            // Same failing statuses as IsValidLicense, but here the activation helper is shown for
            // the design-time licence type before false is returned.
            switch (VWGHelperMethods.LicenseStatus)
            {
                case LicenseStatus.Expired:
                case LicenseStatus.Absent:
                case LicenseStatus.InValid:
                    {
                        Gizmox.WebGUI.Licensing.UI.ActivationHelper objHelper = VWGHelperMethods.GetActivationHelper();
                        objHelper.Types.Add(CommonLicenses.VWGDesingTimeType);
                        objHelper.Show();
                        return false;
                    }//case
            }//switch
            return true;
        }//method

        /// <summary>
        ///   Analayzes a OleMenuCommand to determine if it is the command in question.
        /// </summary>
        /// <param name="objOleMenuCommand">The command to analyze.</param>
        /// <param name="intCommandId">The command id to match against.</param>
        /// <returns>True or flase.</returns>
        protected bool IsCommand(OleMenuCommand objOleMenuCommand, int intCommandId)
        {
            return IsCommand(objOleMenuCommand, GuidList.VWG_COMMANDSET_GUID, intCommandId);
        }//method

        /// <summary>
        ///   Analayzes a OleMenuCommand to determine if it is the command in question.
        /// </summary>
        /// <param name="objOleMenuCommand">The command to analyze.</param>
        /// <param name="objCommandSetGuid">The command set guid to match against.</param>
        /// <param name="intCommandId">The command id to match against.</param>
        /// <returns>True or flase.</returns>
        protected bool IsCommand(OleMenuCommand objOleMenuCommand, Guid objCommandSetGuid, int intCommandId)
        {
            // The command must not be null. Both the command set and the id have to match, so an
            // equal id from another set is not this command.
            if (objOleMenuCommand.CommandID.Guid == objCommandSetGuid)
            {
                if (objOleMenuCommand.CommandID.ID == intCommandId)
                {
                    return true;
                }//if
            }//if

            return false;
        }//method

        #endregion

        #region Dummy handlers ( do nothing )

        /// <summary>
        ///   Does nothing.
        /// </summary>
        /// <param name="objSender">The sender.</param>
        /// <param name="objArgs">The event arguments.</param>
        private void OnCommandChange(object objSender, EventArgs objArgs)
        {
        }//method

        #endregion

        /// <summary>
        ///   Shows a message box with a text and default title.
        /// </summary>
        /// <param name="strMessage">The messge to show.</param>
        protected void ShowMessageBox(string strMessage)
        {
            // Uses the fixed title "Visual WebGui".
            ShowMessageBox(strMessage, "Visual WebGui");
        }//method

        /// <summary>
        ///   Shows a message box with a text and title.
        /// </summary>
        /// <param name="strMessage">The messge to show.</param>
        /// <param name="strTitle">The title of the message box.</param>
        protected void ShowMessageBox(string strMessage, string strTitle)
        {
            // Get the UI shell.
            IVsUIShell objIVsUIShell = (IVsUIShell)((System.IServiceProvider)this).GetService(typeof(SVsUIShell));

            // Init out param.
            int intResult;
            // ShowMessageBox takes the class id by ref, so Guid.Empty needs a local.
            // ThrowOnFailure turns a failing HRESULT into an exception, and the pressed button is
            // not read.
            Guid empty = Guid.Empty;
            // Show the message box.
            ErrorHandler.ThrowOnFailure(objIVsUIShell.ShowMessageBox(
                        0,
                        ref empty,
                        strTitle,
                        strMessage,
                        string.Empty,
                        0,
                        OLEMSGBUTTON.OLEMSGBUTTON_OK,
                        OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                        OLEMSGICON.OLEMSGICON_INFO,
                        0,        // false
                        out intResult));

        }//method

        /// <summary>
        ///   Overriden to hook up with the Project Manager Factory.
        /// </summary>
        /// <param name="innerIUnknown">The inner object's IUnknown interface.</param>
        protected override void SetInnerProject(IntPtr innerIUnknown)
        {
            // The inner object is taken before the base call so the configuration provider can be
            // picked up from it afterwards.
            object objInnerObject = null;
            objInnerObject = Marshal.GetObjectForIUnknown(innerIUnknown);

            // The base class needs to service provider.
            if (this.serviceProvider == null) this.serviceProvider = this.package;

            // serviceProvider must be set before this call, with the package as the fallback when
            // none was set.
            base.SetInnerProject(innerIUnknown);

            // Null when the inner project does not implement IVsProjectFlavorCfgProvider. Close
            // releases it.
            mobjInnerVsProjectFlavorCfgProvider = objInnerObject as IVsProjectFlavorCfgProvider;
        }//method

        /// <summary>
        ///   Overriden to init at the corrct time in the lifecyck of the project.
        /// </summary>
        /// <param name="itemId">The identifier of the item in the hierarchy for which the property is set.</param>
        /// <param name="propId">The property identifier, a value from the __VSHPROPID enumeration or a user-defined value.</param>
        /// <param name="property">The property value to set.</param>
        protected override int GetProperty(uint itemId, int propId, out object property)
        {
            // Only the two property-page list properties are changed; every other property comes
            // straight from the inner project.
            switch (propId)
            {
                case (int)__VSHPROPID2.VSHPROPID_PropertyPagesCLSIDList:
                    {
                        // The inner list is parsed into the field first, because the virtual
                        // getter on the next line starts from that field and subclasses append
                        // their pages to it. A failing HRESULT from the inner project throws here.
                        ErrorHandler.ThrowOnFailure(base.GetProperty(itemId, propId, out property));
                        mobjConfigurationIndependentPropertyPages = ConvertStringToGuids((string)property);
                        property = ConvertGuidsToString(GetConfigurationIndependentPropertyPages());
                        return VSConstants.S_OK;
                    }

                case (int)__VSHPROPID2.VSHPROPID_CfgPropertyPagesCLSIDList:
                    {
                        // Same order as above, for the configuration-dependent pages.
                        ErrorHandler.ThrowOnFailure(base.GetProperty(itemId, propId, out property));
                        mobjConfigurationDependentPropertyPages = ConvertStringToGuids((string)property);
                        property = ConvertGuidsToString(GetConfigurationDependentPropertyPages());
                        return VSConstants.S_OK;
                    }
            }//switch

            // We didnt do anything along the lines of changing the property , just pass it back to
            // the scheduled finished
            return base.GetProperty(itemId, propId, out property);
        }//method

        /// <summary>
        ///   Shows an add new dialog.
        /// </summary>
        /// <param name="strSelect">The name of the template for preselecting.</param>
        /// <param name="strFilter">A filter on the template textboxt.</param>
        protected void ShowAddNewDialog(string strSelect, string strFilter)
        {
            // Get the cs folder.
            string strTemplateDir = String.Empty;
            IVsShell objVsShell = ((System.IServiceProvider)this).GetService(typeof(SVsShell)) as IVsShell;
            object objInstallDir = null;
            if (objVsShell != null && ErrorHandler.Succeeded(objVsShell.GetProperty((int)__VSSPROPID.VSSPROPID_InstallDirectory, out objInstallDir)) && objInstallDir is string)
            {
                strTemplateDir = System.IO.Path.Combine((string)objInstallDir, @"ItemTemplatesCache\CSharp\1033");
            }//if
            string strLocationPath = String.Empty;

            // Get the Iproject interface to determine where the dialog will open in.
            IVsProject objVsProject = this._innerVsHierarchy as IVsProject;

            // Init an out param.
            int intDialogResult = 0;

            // Get the item id for the current selection.
            uint intItemId = VWGHelperMethods.GetCurrentSelectionItemId();

            // Determine the flags.
            uint intFlags = 0x20108;

            // Get the project guid.
            Guid objProjectGuid = VWGHelperMethods.GetProjectGuid(objVsProject);

            // If it is a Iproject.
            if (objVsProject != null)
            {
                // The dialog is shown only when the inner hierarchy is an IVsProject and the
                // add-item dialog service is available. Otherwise the call does nothing.
                IVsAddProjectItemDlg2 objIVsAddProjectItemDlg2 = (IVsAddProjectItemDlg2)((System.IServiceProvider)this).GetService(typeof(SVsAddProjectItemDlg));

                if (objIVsAddProjectItemDlg2 != null)
                {
                    // The location, filter and dialog result written back by the dialog are not
                    // used.
                    objIVsAddProjectItemDlg2.AddProjectItemDlg(
                                            intItemId, 
                                            ref objProjectGuid, 
                                            objVsProject,
                                            intFlags, 
                                            strTemplateDir, 
                                            strSelect, 
                                            ref strLocationPath, 
                                            ref strFilter, 
                                            out intDialogResult);
                }//if
            }//if
        }//method

        /// <summary>
        ///   Shows a wrapper dialog.
        /// </summary>
        protected static void ShowWrapperDialog(IVsProject objVsProject)
        {
            // Shown modally, listing the wrappable controls of the given project.
            ChooseDialogBase objWrapperDialog = null;
            objWrapperDialog = new WrappedControlDialog();
            ((WrappedControlDialog)objWrapperDialog).AvailableObjects = VWGDataHelperMethods.GetWrappableControls(objVsProject);
            objWrapperDialog.ShowDialog();
        }//method

        /// <summary>
        ///   Shows a inheritance dialog.
        /// </summary>
        protected static void ShowInheritanceDialog(IVsProject objVsProject, bool blnIsForm)
        {
            // blnIsForm picks the form dialog filled with applications; otherwise the control
            // dialog is filled with controls. Both are shown modally.
            ChooseDialogBase objInheritanceDialog = null;
            if (blnIsForm)
            {
                objInheritanceDialog = new FormInheritanceDialog();
                ((FormInheritanceDialog)objInheritanceDialog).AvailableObjects = VWGDataHelperMethods.GetApplications(objVsProject);
            }
            else
            {
                objInheritanceDialog = new ControlInheritanceDialog();
                ((ControlInheritanceDialog)objInheritanceDialog).AvailableObjects = VWGDataHelperMethods.GetControls(objVsProject);
            }
            objInheritanceDialog.ShowDialog();
        }//method


        /// <summary>
        /// Passes every command straight to the base implementation.
        /// </summary>
        protected override int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return base.ExecCommand(itemid, ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }//method

        /// <summary>
        ///   Gets the list of config independent property pages.
        /// </summary>
        protected virtual Guid[] GetConfigurationIndependentPropertyPages()
        {
            // No subclasses.
            return mobjConfigurationIndependentPropertyPages;
        }//method

        /// <summary>
        ///   Gets the list of config specific property pages.
        /// </summary>
        protected virtual Guid[] GetConfigurationDependentPropertyPages()
        {
            // No subclasses.
            return mobjConfigurationDependentPropertyPages;
        }//method

        #region IVsSccProject2 Members

        /// <summary>
        ///   Forwards to the inner project's source control implementation.
        /// </summary>
        public virtual int GetSccFiles(uint itemid, CALPOLESTR[] stringsOut, CADWORD[] flagsOut)
        {
            // The four source control members forward to the inner hierarchy and return S_FALSE
            // when it does not implement IVsSccProject2.
            IVsSccProject2 objSccProject2 = _innerVsHierarchy as IVsSccProject2;

            if (objSccProject2 != null)
            {
                return objSccProject2.GetSccFiles(itemid, stringsOut, flagsOut);
            }//if

            return VSConstants.S_FALSE;
        }//method

        /// <summary>
        ///   Forwards to the inner project's source control implementation.
        /// </summary>
        public virtual int GetSccSpecialFiles(uint itemid, string sccFile, CALPOLESTR[] stringsOut, CADWORD[] flagsOut)
        {
            IVsSccProject2 objSccProject2 = _innerVsHierarchy as IVsSccProject2;

            if (objSccProject2 != null)
            {
                return objSccProject2.GetSccSpecialFiles(itemid, sccFile, stringsOut, flagsOut);
            }//if

            return VSConstants.S_FALSE;
        }//method

        /// <summary>
        ///   Forwards to the inner project's source control implementation.
        /// </summary>
        public virtual int SccGlyphChanged(int affectedNodes, uint[] itemidAffectedNodes, VsStateIcon[] newGlyphs, uint[] newSccStatus)
        {
            IVsSccProject2 objSccProject2 = _innerVsHierarchy as IVsSccProject2;

            if (objSccProject2 != null)
            {
                return objSccProject2.SccGlyphChanged(affectedNodes, itemidAffectedNodes, newGlyphs, newSccStatus);
            }//if

            return VSConstants.S_FALSE;
        }//method

        /// <summary>
        ///   Forwards to the inner project's source control implementation.
        /// </summary>
        public virtual int SetSccLocation(string sccProjectName, string sccAuxPath, string sccLocalPath, string sccProvider)
        {
            IVsSccProject2 objSccProject2 = _innerVsHierarchy as IVsSccProject2;

            if (objSccProject2 != null)
            {
                return objSccProject2.SetSccLocation(sccProjectName, sccAuxPath, sccLocalPath, sccProvider);
            }//if

            return VSConstants.S_FALSE;

        }//method

        #endregion

        #region Helpers

        /// <summary>
        ///   Converts a depdendency string to GUIDs.
        /// </summary>
        /// <param name="strGuids">The dependency string of the form "{GUID};{GUID};...{GUID}".</param>
        private Guid[] ConvertStringToGuids(string strGuids)
        {
            // Split keeps empty segments, so every segment must parse as a GUID; an empty string
            // or a trailing ';' makes the Guid constructor throw FormatException. Order and
            // duplicates are kept.
            string[] strGuidCollectionAsString = strGuids.Split(';');
            List<Guid> strGuidCollection = new List<Guid>();

            foreach (string s in strGuidCollectionAsString)
                strGuidCollection.Add(new Guid(s));

            return strGuidCollection.ToArray();
        }//method

        /// <summary>
        ///   Converters GUIDs to a dependency string. 
        /// </summary>
        /// <param name="objGuids">The array of GUIDs to serialize.</param>
        private string ConvertGuidsToString(Guid[] objGuids)
        {
            List<string> strResults = new List<string>();
            foreach (Guid objGuid in objGuids)
            {
                // Guid.ToString() gives the hyphenated form without braces, so they are added
                // here. Two GUIDs give "{g1};{g2}", and an empty array gives an empty string.
                strResults.Add("{" + objGuid.ToString() + "}");
            }//for

            return string.Join(";", strResults.ToArray());
        }//method
        #endregion

        #region Public properties

        /// <summary>
        ///   Gets the value of the package this extension uses.
        /// </summary>
        public Package Package
        {
            get
            {
                return package;
            }//propget
        }//property

        #endregion

        #region IVsProjectUpgrade Members

        int IVsProjectUpgrade.UpgradeProject(uint grfUpgradeFlags)
        {
            // Returns S_OK (0) without performing any upgrade.
            return 0;
        }

        #endregion
    }//class
}//namespace
