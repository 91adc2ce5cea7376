/*
 * Shows the Silverlight configuration in a list: a root entry, its packages and their assemblies.
 * The user can add, rename, move, resolve and remove entries. Each handler changes the selected
 * data objects and then calls Load(mobjPanel) again so the list shows the new state.
 * mobjPackagesList_SelectedIndexChanged decides which buttons are enabled from the type and flags
 * of the selected objects. The click handlers check the same rules again before acting. Save
 * commits the root object's changes and Cancel reverts them, so no edit is final until one of the
 * two runs.
 */
using System;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    public partial class SilverlightPackagerDialog : PropertyPageDialogBase
    {
        #region Constructor

        public SilverlightPackagerDialog()
        {
            // The designer code starts all five buttons disabled, so nothing can be clicked until
            // a selection change enables it.
            InitializeComponent();
        }

        #endregion

        #region Controls Event Handlers

        private void mobjButtonRename_Click(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected. BeginEdit starts in-place editing, which
            // then passes through BeforeLabelEdit (non-package rows are refused) and
            // AfterLabelEdit (name validation).
            if (mobjPackagesList.SelectedIndices.Count == 1)
            {
                mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].BeginEdit();
            }
        }

        private void mobjButtonMove_Click(object sender, EventArgs e)
        {
            // The picker is loaded from the same panel, so it offers the packages of the
            // configuration being edited.
            ExistingPackagesDialog objForm = new ExistingPackagesDialog();
            objForm.Load(mobjPanel);

            if (objForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // SelectedObject must be a package or null, because any other type makes this
                // direct cast throw.
                ConfigSilverlightPackageData objTargetPackage = (ConfigSilverlightPackageData)objForm.SelectedObject;

                if (objTargetPackage != null)
                {
                    if (mobjPackagesList.SelectedObjects != null && mobjPackagesList.SelectedObjects.Length > 0)
                    {
                        // Packages and system assemblies in the selection are skipped silently, so
                        // only non-system assemblies reach AppendPackage.
                        foreach (Object objSelected in mobjPackagesList.SelectedObjects)
                        {
                            //Cast selected object to assembly.
                            ConfigSilverlightPackageAssemblyData objAssembly = objSelected as ConfigSilverlightPackageAssemblyData;

                            //Assembly valid and not a system one? Continue.
                            if (objAssembly != null && objAssembly.IsSystem == false)
                            {
                                //Append assembly to the target package.
                                objTargetPackage.AppendPackage(objAssembly);
                            }
                        }


                        // Reloads once, after every selected assembly has been appended.
                        Load(mobjPanel);
                    }
                }
            }
        }

        private void mobjPackagesList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // A null or empty label skips validation, so the package data keeps its old name.
            if (!string.IsNullOrEmpty(e.Label))
            {
                // The edited item's own current name also counts. A label equal to it fails the
                // check and shows the error.
                if (IsPackageNameUnique(e.Label))
                {
                    ConfigSilverlightPackageData objPackage = mobjPackagesList.Items[e.Item].Tag as ConfigSilverlightPackageData;

                    if (objPackage != null)
                    {
                        //Set package new name.
                        objPackage.Name = e.Label;


                        Load(mobjPanel);
                    }
                }
                else
                {
                    VWGHelperMethods.ShowErrorMessageBox("Cannot rename '{0}': A package with the name you specified already exists. Specify a different package name.", e.Label);

                    // Cancelling the edit puts the row's previous text back.
                    e.CancelEdit = true;
                }
            }
        }

        /// <summary>
        /// Scans every object in mobjPackagesList.Objects, but only package entries count. Names
        /// are compared with exact, case-sensitive string equality. An empty list yields true.
        /// </summary>
        private bool IsPackageNameUnique(string strPackageName)
        {
            bool blnIsUnique = true;

            //Iterate over all root objects.
            foreach (Object objectItem in mobjPackagesList.Objects)
            {
                //Cast object to suspected package data.
                if (objectItem is ConfigSilverlightPackageData && ((ConfigSilverlightPackageData) objectItem).Name == strPackageName)
                {
                    blnIsUnique = false;
                    break;
                }
            }

            return blnIsUnique;
        }

        private void mobjPackagesList_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Only rows whose Tag is a package may be edited. Rows with a null Tag or any other
            // type are refused before editing starts.
            e.CancelEdit = !(mobjPackagesList.Items[e.Item].Tag is ConfigSilverlightPackageData);
        }

        private void mobjPackagesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every button is disabled first, so an empty selection leaves them all off.
            mobjButtonRename.Enabled = false;
            mobjButtonAdd.Enabled = false;
            mobjButtonMove.Enabled = false;
            mobjButtonResolve.Enabled = false;
            mobjButtonRemove.Enabled = false;

            if (mobjPackagesList.SelectedObjects != null && mobjPackagesList.SelectedObjects.Length > 0)
            {
                //Determines if multiple selection.
                Boolean blnMultipleSelection = mobjPackagesList.SelectedObjects.Length > 1;

                //Is package.
                ConfigSilverlightPackageData objPackage = mobjPackagesList.SelectedObjects[0] as ConfigSilverlightPackageData;

                //Is root (config silverlight data).
                ConfigSilverlightData objRoot = mobjPackagesList.SelectedObjects[0] as ConfigSilverlightData;

                //Is assembly?
                ConfigSilverlightPackageAssemblyData objAssembly = mobjPackagesList.SelectedObjects[0] as ConfigSilverlightPackageAssemblyData;

                //Buttons state.
                mobjButtonRename.Enabled = (blnMultipleSelection == false && objPackage != null);
                // Add works in two ways. A single root row gets a new package, and a single
                // package row gets a new assembly.
                mobjButtonAdd.Enabled = (blnMultipleSelection == false && (objRoot != null || objPackage != null));
                // Resolve is offered only for one assembly that is not yet resolved.
                mobjButtonResolve.Enabled = (blnMultipleSelection == false && objAssembly != null && objAssembly.IsResolved == false);

                // With several rows selected, Rename, Add and Resolve stay off. Move and Remove
                // start true and are ANDed over every item, so one item that breaks the rule
                // disables the button. For example, a primary package selected with a normal
                // assembly disables Remove.
                if (blnMultipleSelection)
                {
                    //Set initial state.
                    mobjButtonMove.Enabled = true;
                    mobjButtonRemove.Enabled = true;

                    //Iterate over all selected objects
                    foreach (Object objItem in mobjPackagesList.SelectedObjects)
                    {
                        //Move button?
                        mobjButtonMove.Enabled = mobjButtonMove.Enabled && 
                                                 (objItem is ConfigSilverlightPackageAssemblyData &&
                                                    ((ConfigSilverlightPackageAssemblyData)objItem).IsSystem == false);

                        //Remove button?
                        mobjButtonRemove.Enabled = mobjButtonRemove.Enabled && 
                                                   ((objItem is ConfigSilverlightPackageAssemblyData &&
                                                      ((ConfigSilverlightPackageAssemblyData)objItem).IsSystem == false) ||
                                                      (objItem is ConfigSilverlightPackageData &&
                                                       ((ConfigSilverlightPackageData)objItem).IsPrimary == false));
                    }
                }
                else
                {
                    // With one row selected, only a non-system assembly can move. Remove accepts
                    // either a non-primary package or a non-system assembly.
                    mobjButtonMove.Enabled = objAssembly != null && objAssembly.IsSystem == false;
                    mobjButtonRemove.Enabled = (objPackage != null && objPackage.IsPrimary == false) ||
                        (objAssembly != null && objAssembly.IsSystem == false);
                }
            }
        }

        private void mobjButtonResolve_Click(object sender, EventArgs e)
        {
            // Acts only on a single selected row whose Tag is an assembly.
            if (mobjPackagesList.SelectedIndices.Count == 1)
            {
                ConfigSilverlightPackageAssemblyData objAssembly = mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].Tag as ConfigSilverlightPackageAssemblyData;

                if (objAssembly != null)
                {
                    if (mobjAssemblyBrowseDialog.ShowDialog(mobjPanel) == System.Windows.Forms.DialogResult.OK)
                    {
                        //Replace assembly?
                        if (mobjAssemblyBrowseDialog.Assemblies.Length == 1 &&
                            objAssembly.Name.Trim() != mobjAssemblyBrowseDialog.Assemblies[0].FullName.Trim())
                        {
                            // Replaces the name only when exactly one assembly was chosen and its
                            // trimmed full name differs from the current trimmed name.
                            objAssembly.Name = mobjAssemblyBrowseDialog.Assemblies[0].FullName;
                        }

                        // Reloads after any OK, even when the name did not change.
                        Load(mobjPanel);
                    }
                }
            }
        }

        private void mobjButtonAdd_Click(object sender, EventArgs e)
        {
            // A null Tag stops the handler before either type test.
            if (mobjPackagesList.SelectedIndices.Count == 1 && mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].Tag != null)
            {
                //Package?
                if (mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].Tag is ConfigSilverlightPackageData)
                {
                    ConfigSilverlightPackageData objPackage = mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].Tag as ConfigSilverlightPackageData;

                    if (objPackage != null)
                    {
                        if (mobjAssemblyBrowseDialog.ShowDialog(mobjPanel) == System.Windows.Forms.DialogResult.OK)
                        {
                            // Anything other than exactly one chosen assembly is ignored. The
                            // designer code sets Multiselect to false.
                            if (mobjAssemblyBrowseDialog.Assemblies.Length == 1)
                            {
                                objPackage.AddAssembly(mobjAssemblyBrowseDialog.Assemblies[0].FullName);

                                Load(mobjPanel);
                            }
                        }
                    }
                }
                //Platform data -> package root.
                else if (mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].Tag is ConfigSilverlightData)
                {
                    ConfigSilverlightData objRoot = mobjPackagesList.Items[mobjPackagesList.SelectedIndices[0]].Tag as ConfigSilverlightData; ;

                    if (objRoot != null)
                    {
                        // If "New Package" and "New Package1" already exist, GetUniquePackageName
                        // returns "New Package2".
                        objRoot.AddPackage(GetUniquePackageName("New Package"));

                        Load(mobjPanel);
                    }
                }
            }
        }

        protected override void Cancel()
        {
            // The base cancel runs first and the root data is reverted after it.
            base.Cancel();

            // Only the first list object is checked for the root, and an empty list means there is
            // nothing to revert.
            if (mobjPackagesList.Objects.Length > 0 && mobjPackagesList.Objects[0] is ConfigSilverlightData)
            {
                ((ConfigSilverlightData)mobjPackagesList.Objects[0]).Revert();
            }

        }

        /// <summary>
        /// Commit runs before base.Save, so the root's changes are applied before the base class
        /// saves.
        /// </summary>
        protected override void Save()
        {
            if (mobjPackagesList.Objects.Length > 0 && mobjPackagesList.Objects[0] is ConfigSilverlightData)
            {
                ((ConfigSilverlightData)mobjPackagesList.Objects[0]).Commit();
            }

            base.Save();
        }
               

        /// <summary>
        /// Tries the given name first. If it is taken, it appends 1, 2, 3 and so on with no
        /// separator until IsPackageNameUnique accepts one. Each try rescans the whole list.
        /// </summary>
        private string GetUniquePackageName(string strPackageName)
        {
            Int32 intIndex = 0;
            string strBaseName = strPackageName;

            while (IsPackageNameUnique(strPackageName) == false)
            {
                intIndex++;

                // The suffix always comes from the unchanged base name, so the result is "New
                // Package2" and never "New Package12".
                strPackageName = string.Format("{0}{1}", strBaseName, intIndex.ToString());
            }

            return strPackageName;
        }

        #endregion

        private void mobjButtonRemove_Click(object sender, EventArgs e)
        {
            // foreach reads SelectedObjects only once. Calling Load inside the loop therefore does
            // not change which items are processed.
            if (mobjPackagesList.SelectedObjects.Length > 0)
            {
                foreach (Object objItem in mobjPackagesList.SelectedObjects)
                {
                    if (objItem is ConfigSilverlightPackageData)
                    {
                        ConfigSilverlightPackageData objPackage = objItem as ConfigSilverlightPackageData;

                        //Valid package? Can be removed?
                        if (objPackage != null && objPackage.IsPrimary == false && objPackage.Parent != null)
                        {
                            // The same rules as the button state apply here: a primary package is
                            // never removed, and the package must have a Parent to remove it from.
                            // Load runs after each single removal.
                            objPackage.Parent.RemovePackage(objPackage);

                            Load(mobjPanel);
                        }
                    }
                    else if (objItem is ConfigSilverlightPackageAssemblyData)
                    {
                        ConfigSilverlightPackageAssemblyData objAssembly = objItem as ConfigSilverlightPackageAssemblyData;

                        //Valid assembly? Can be removed?
                        if (objAssembly != null && objAssembly.IsSystem == false && objAssembly.Parent != null)
                        {
                            // System assemblies and assemblies with no Parent are left in place.
                            objAssembly.Parent.RemoveAssembly(objAssembly);

                            Load(mobjPanel);
                        }
                    }
                }
            }
        }
    }
}
