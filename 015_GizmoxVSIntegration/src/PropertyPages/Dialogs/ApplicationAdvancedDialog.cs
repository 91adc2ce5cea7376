using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    /// <summary>
    /// Provides a window for product project page properties.
    /// </summary>
    public partial class ApplicationAdvancedDialog : PropertyPageDialogBase
    {
        /// <summary>
        /// The object being edited. Save changes it in place and never replaces it, so the caller
        /// sees the edits on the instance it passed to Load.
        /// </summary>
        private ConfigApplicationData mobjApplicationData = null;
            
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationAdvancedDialog"/> class.
        /// </summary>
        public ApplicationAdvancedDialog()
        {
            //Initialize components
            InitializeComponent();
        }

        /// <summary>
        /// Loads the specified property page panel.
        /// </summary>
        /// <param name="objPanel">The property page panel.</param>
        /// <param name="objApplicationData">The application data.</param>
        public void Load(VWGPropertyPagePanelBase objPanel, ConfigApplicationData objApplicationData)
        {
            //Call to base
            base.Load(objPanel);

            // With null data the designer defaults stay on screen, and Save writes nothing because
            // the field stays null.
            if (objApplicationData != null)
            {
                //Set Work ApplicationData Mapping Data
                this.mobjApplicationData = objApplicationData;

                //Initialize data
                this.mobjApplicationTypeTextBox.Text = objApplicationData.Type;
                this.mobjCodeNameTextBox.Text = objApplicationData.Code;
                // The match against "True" is exact and case-sensitive, so a stored "true" shows
                // unchecked and is saved back as "False".
                this.mobjForceSSLCheckBox.Checked = (objApplicationData.ForceSSL == bool.TrueString);
                this.mobjStatelessCheckBox.Checked = (objApplicationData.Stateless == bool.TrueString);
                // The three cases map onto the three radio buttons. Save writes the literal
                // strings "None" and "Default" back, so the spelling must match the cases here.
                switch (objApplicationData.Authentication)
                {
                    case "None":
                        this.mobjNoneRadioButton.Checked = true;
                        break;

                    // An empty value is shown as Default, and Save then writes "Default", so an
                    // empty setting becomes "Default" after any save.
                    case "":
                    case "Default":
                        this.mobjDefaultRadioButton.Checked = true;
                        break;

                    // Any other value is taken as the type name of a custom logon form and shown
                    // in the read-only box, so Save writes it back unchanged unless another form
                    // is picked.
                    default:
                        this.mobjCustomRadioButton.Checked = true;
                        this.mobjAuthenticationTypeTextBox.Text = objApplicationData.Authentication;
                        break;
                }

                //Initialize the meta data tab
                if (objApplicationData.MetaDataEntries != null)
                {
                    //Set input data
                    this.mobjMetaDataManager.Load(objApplicationData.MetaDataEntries);
                }
            }
        }

        /// <summary>
        /// Save the application data.
        /// </summary>
        protected override void Save()
        {
            //Call to base
            base.Save();

            //Check if we have application
            if (this.mobjApplicationData != null)
            {
                //Set data
                if (!string.IsNullOrEmpty(mobjCodeNameTextBox.Text))
                {
                    // An empty code box keeps the previous Code, so a code name cannot be cleared
                    // from this dialog.
                    this.mobjApplicationData.Code = mobjCodeNameTextBox.Text;
                }

                // The type box is read-only and filled only from the chooser, so it is empty only
                // when nothing was loaded or chosen. Empty keeps the previous Type.
                if (!string.IsNullOrEmpty(mobjApplicationTypeTextBox.Text))
                {
                    this.mobjApplicationData.Type = mobjApplicationTypeTextBox.Text;
                }

                //Set the default values
                this.mobjApplicationData.ForceSSL = (this.mobjForceSSLCheckBox.Checked ? bool.TrueString : bool.FalseString);
                // Flags are always written as "True" or "False", whatever form the loaded value
                // had.
                this.mobjApplicationData.Stateless = (this.mobjStatelessCheckBox.Checked ? bool.TrueString : bool.FalseString);
                // Exactly one radio button is checked, because Default starts checked in the
                // designer and Load checks one on every path.
                if (mobjNoneRadioButton.Checked)
                {
                    this.mobjApplicationData.Authentication = "None";
                }
                else if (mobjDefaultRadioButton.Checked)
                {
                    this.mobjApplicationData.Authentication = "Default";
                }
                else if (mobjCustomRadioButton.Checked)
                {
                    // A Custom choice with no form picked leaves Authentication as it was, so a
                    // value loaded as "None" stays "None" after saving.
                    if (!string.IsNullOrEmpty(mobjAuthenticationTypeTextBox.Text))
                    {
                        this.mobjApplicationData.Authentication = mobjAuthenticationTypeTextBox.Text;
                    }

                }

                //Save the values
                this.mobjApplicationData.MetaDataEntries = mobjMetaDataManager.MetaDataEntries;
            }
        }

        /// <summary>
        /// Handles the Click event of the mobjAuthenticationBrowseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mobjAuthenticationBrowseButton_Click(object sender, EventArgs e)
        {
            //Verify panel
            if (this.mobjPanel != null)
            {
                //Create dialog
                Gizmox.VSIntegration.Dialogs.ChooseLogonFormDialog objChooseLogonFormDialog = new Gizmox.VSIntegration.Dialogs.ChooseLogonFormDialog();

                //Set the available logon forms
                objChooseLogonFormDialog.AvailableObjects = (object[])mobjPanel.ParentPropertyPage.GetPropertyObject("AvailableLogonApplications");

                //Show selection dialog
                if (objChooseLogonFormDialog.ShowDialog(this) == DialogResult.OK)
                {
                    //Validate data
                    if ((objChooseLogonFormDialog.SelectedObjects.Length == 1) && (objChooseLogonFormDialog.SelectedObjects[0] is ConfigApplicationData))
                    {
                        //Set control value
                        this.mobjAuthenticationTypeTextBox.Text = ((ConfigApplicationData)objChooseLogonFormDialog.SelectedObjects[0]).Type;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the mobjRadioButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mobjRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // All three radio buttons share this handler. Setting Checked in Load raises it too,
            // so the form picker is enabled exactly when Custom is selected, whichever way it
            // became selected.
            this.mobjAuthenticationPanel.Enabled = this.mobjCustomRadioButton.Checked;
        }

        /// <summary>
        /// Handles the Click event of the mobjApplicationTypeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mobjApplicationTypeButton_Click(object sender, EventArgs e)
        {
            //Verify panel
            if (this.mobjPanel != null)
            {
                //Create dialog
                Gizmox.VSIntegration.Dialogs.ChooseApplicationsDialog objChooseApplicationDialog = new Gizmox.VSIntegration.Dialogs.ChooseApplicationsDialog();

                //Set the available applications
                objChooseApplicationDialog.AvailableObjects = mobjPanel.ParentPropertyPage.GetPropertyObject("AvailableApplications") as object[];

                //Show selection dialog
                if (objChooseApplicationDialog.ShowDialog(this) == DialogResult.OK)
                {
                    //Validate data
                    if ((objChooseApplicationDialog.SelectedObject != null) && (objChooseApplicationDialog.SelectedObject is ConfigApplicationData))
                    {
                        //Set control value
                        this.mobjApplicationTypeTextBox.Text = ((ConfigApplicationData)objChooseApplicationDialog.SelectedObject).Type;
                    }
                }
            }
        }
    }
}
