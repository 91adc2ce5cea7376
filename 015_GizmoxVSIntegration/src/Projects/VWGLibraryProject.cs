using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Gizmox.VSIntegration.PropertyPages;
using Gizmox.VSIntegration.PropertyPages.Dialogs;
using Gizmox.WebGUI.Licensing;

namespace Gizmox.VSIntegration.Projects
{
    /// <summary>
    ///   Defines a project entension for libraries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("742c9f09-8a82-4560-b832-4446926181fb")]
    [ComVisible(true)]
    public class VWGLibraryProject : VWGFlavoredProjectBase
    {
        /// <summary>
        ///   Construct a new instance.
        /// </summary>
        /// <param name="package">The package extending this project.</param>
        public VWGLibraryProject(Package package)
            : base(package)
        {
        }//constructor
        #region OleMenuCommand Management

        /// <summary>
        ///   Init the Project specific commands.
        /// </summary>
        protected override void InitializeMenuCommands()
        {
            // Base registration runs first. Each command added here starts hidden until
            // OnCommandQueryStatus shows it.
            base.InitializeMenuCommands();

            RegisterCommand(GuidList.cmdidAddNewVWGForm);
            RegisterCommand(GuidList.cmdidAddNewVWGControl);
            RegisterCommand(GuidList.cmdidAddNewVWGFormInheritance);
            RegisterCommand(GuidList.cmdidAddNewVWGControlInheritance);
            RegisterCommand(GuidList.cmdidAddNewVWGWrapper);
        }//constructor

        #region Methods

        /// <summary>
        ///   Gets the list of config independent property pages.
        /// </summary>
        protected override Guid[] GetConfigurationIndependentPropertyPages()
        {
            // The application project overrides IsLibrary to false, so the library general page is
            // added only for plain library projects, after the inner pages.
            if (IsLibrary)
            {
                List<Guid> objGuids = new List<Guid>(base.GetConfigurationIndependentPropertyPages());
                objGuids.Add(typeof(VWGLibraryGeneralPropertyPage).GUID);
                return objGuids.ToArray();
            }//if
            else
            {
                return base.GetConfigurationIndependentPropertyPages();
            }
        }

        /// <summary>
        ///   Initializes the library project.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }//method

        #endregion

        #region Property

         /// <summary>
        ///   Is this a library project?
        /// </summary>
        protected virtual bool IsLibrary
        {
            get
            {
                return true;
            } //method
        }//property

        #endregion
        #region Event invoke subclasses

        /// <summary>
        ///   Subclasses implement this method to determine the effect of the menu handler invocation.
        /// </summary>
        /// <param name="objOleMenuCommand">The command sending this event.</param>
        /// <param name="objArgs">The event arguments.</param>
        protected override void OnCommandInvoke(OleMenuCommand objOleMenuCommand, EventArgs objArgs)
        {
            // Commands from other command sets are ignored here.
            if (objOleMenuCommand.CommandID.Guid == GuidList.VWG_COMMANDSET_GUID)
            {
                // Adding a new form or user control needs no licence check. It opens the add-item
                // dialog with the named template preselected.
                if (IsCommand(objOleMenuCommand, GuidList.cmdidAddNewVWGForm))
                {
                    ShowAddNewDialog("Visual WebGui Form", string.Empty);
                }
                else if (IsCommand(objOleMenuCommand, GuidList.cmdidAddNewVWGControl))
                {
                    ShowAddNewDialog("Visual WebGui UserControl", string.Empty);
                }
                else
                {
                    if (IsCommand(objOleMenuCommand, GuidList.cmdidAddNewVWGControlInheritance))
                    {
                        // The inheritance and wrapper commands stop here when the licence is
                        // expired, absent or invalid, after ValidateLicense has shown the
                        // activation UI. The inner hierarchy must be an IVsProject or the cast
                        // throws.
                        if (ValidateLicense() == false) return;
                        ShowInheritanceDialog((IVsProject)_innerVsHierarchy, false);
                    }
                    else if (IsCommand(objOleMenuCommand, GuidList.cmdidAddNewVWGFormInheritance))
                    {
                        if (ValidateLicense() == false) return;
                        ShowInheritanceDialog((IVsProject)_innerVsHierarchy, true);
                    }
                    else if (IsCommand(objOleMenuCommand, GuidList.cmdidAddNewVWGWrapper))
                    {
                        if (ValidateLicense() == false) return;
                        ShowWrapperDialog((IVsProject)_innerVsHierarchy);
                    }
                }
            }//if
        }//method

        /// <summary>
        ///   Subclasses override this method to determine visiblity of the menu.
        /// </summary>
        /// <param name="objOleMenuCommand">The source command sending this event.</param>
        /// <param name="objArgs">The event arguments.</param>
        protected override void OnCommandQueryStatus(OleMenuCommand objOleMenuCommand, EventArgs objArgs)
        {
            if (objOleMenuCommand.CommandID.Guid == GuidList.VWG_COMMANDSET_GUID)
            {
                // Add new form and control are always shown. Every other command of this set is
                // hidden under a Community licence and otherwise falls through to be shown.
                switch (objOleMenuCommand.CommandID.ID)
                {
                    case GuidList.cmdidAddNewVWGForm:
                    case GuidList.cmdidAddNewVWGControl:
                        {
                            // managed by XSP
                            break;
                        }//case
                    default:
                        {
                            if (VWGHelperMethods.LicenseStatus == LicenseStatus.Community)
                            {
                                objOleMenuCommand.Visible = false;
                                // Returning here skips the Visible = true below.
                                return;
                            }//if

                            break;
                        }//default!
                }//switch

                // Show it.
                objOleMenuCommand.Visible = true;
            }//if
            else
            {
                // Commands of other sets are only enabled; their visibility is left as is.
                objOleMenuCommand.Enabled = true;
            }//else
        }//method

        #endregion
        #endregion

        #region Command overrides

        /// <summary>
        ///   Overriden to update the status of a command based on type.   
        /// </summary>
        /// <param name="itemid">The item.</param>
        /// <param name="pguidCmdGroup">Command group.</param>
        /// <param name="cCmds">The number of commands.</param>
        /// <param name="prgCmds">The data of the commands.</param>
        /// <param name="pCmdText">The display text.</param>
        /// <returns>An HRESULT.</returns>
        protected override int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, System.IntPtr pCmdText)
        {
            #region Standard Command Group

            // Only the first entry of prgCmds is inspected, even when cCmds is greater than one.
            if (pguidCmdGroup == GuidList.guidVSStd2K)
            {
                // Sanity check
                if (cCmds > 0)
                {
                    // Determine the command.
                    switch (prgCmds[0].cmdID)
                    {
                        // These two commands are reported as supported but invisible, which hides
                        // them without passing the query on to the base.
                        case (uint)406:
                        case (uint)412:
                            {
                                // Hide it.
                                prgCmds[0].cmdf = (int)OLECMDF.OLECMDF_INVISIBLE;

                                // It is supported.
                                prgCmds[0].cmdf |= (int)OLECMDF.OLECMDF_SUPPORTED;

                                return VSConstants.S_OK;
                            }//case
                    }//switch
                }//if
            }//if
            #endregion

            #region Data Field Picker Command Group

            // This group and the next two report their listed commands as supported and enabled.
            if (pguidCmdGroup == GuidList.cmdid_VSD_DataFieldPicker_GUID)
            {
                // Sanity check
                if (cCmds > 0)
                {
                    // Determine the command.
                    if (prgCmds[0].cmdID == (uint)520)
                    {
                        // Determine that we support it.
                        prgCmds[0].cmdf = (int)OLECMDF.OLECMDF_SUPPORTED;

                        // It is enabled.
                        prgCmds[0].cmdf |= (int)OLECMDF.OLECMDF_ENABLED;

                        return VSConstants.S_OK;
                    }//if
                }//if
            }//if
            #endregion

            #region Add new ODBC connection Command Group

            if (pguidCmdGroup == GuidList.cmdid_VSD_AddNewDb_GUID)
            {
                // Sanity check
                if (cCmds > 0)
                {
                    // Determine the command.
                    if (prgCmds[0].cmdID == (uint)521)
                    {
                        // Determine that we support it.
                        prgCmds[0].cmdf = (int)OLECMDF.OLECMDF_SUPPORTED;

                        // It is enabled.
                        prgCmds[0].cmdf |= (int)OLECMDF.OLECMDF_ENABLED;

                        return VSConstants.S_OK;
                    }//if
                }//if
            }//if
            #endregion

            #region DSW toolbar

            if (pguidCmdGroup == GuidList.IDG_DSW_TOOLBAR_GUID)
            {
                // Sanity check
                if (cCmds > 0)
                {
                    // Determine the command.
                    switch (prgCmds[0].cmdID)
                    {
                        case (uint)528:
                        case (uint)529:
                        case (uint)530:
                        case (uint)531:
                            {
                                // It is enabled.
                                prgCmds[0].cmdf = (int)OLECMDF.OLECMDF_ENABLED;

                                // Determine that we support it.
                                prgCmds[0].cmdf |= (int)OLECMDF.OLECMDF_SUPPORTED;

                                return VSConstants.S_OK;
                            }//case
                    }//switch
                }//if
            }//if
            #endregion

            // Anything not matched above is answered by the base implementation.
            return base.QueryStatusCommand(itemid, ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }//method
        #endregion
    }//class
}//namespace
