using System;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    /// <summary>
    ///   Defines a property page dialog base.
    /// </summary>
    public partial class PropertyPageDialogBase : Form
    {
        /// <summary>
        ///   The base panel to show as a property page.
        /// </summary>
        protected VWGPropertyPagePanelBase mobjPanel = null;
        
        /// <summary>
        ///   Initialize the panel on the dialog.
        /// </summary>
        /// <param name="objPanel">The panel to load and hook up.</param>
        public virtual void Load( VWGPropertyPagePanelBase objPanel)
        {
            // The panel is kept so Save can write it back later. Its data is loaded before its
            // events are hooked up.
            mobjPanel = objPanel;
            mobjPanel.LoadData( this );
            mobjPanel.HookupEvents( this );
        }//method

        /// <summary>
        ///   Construct a new instance.
        /// </summary>
        public PropertyPageDialogBase()
        {
            InitializeComponent();
        }//method

        /// <summary>
        ///   Called when the dialog is cancelled.
        /// </summary>
        protected virtual void Cancel()
        {
        }//method

        #region Events
        /// <summary>
        ///   Event handler for the Cancel button.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments of the event.</param>
        protected void mobjButtonCancel_Click(object sender, EventArgs e)
        {
            // The Cancel hook runs before the result is set and the form closes. The designer also
            // makes this button the CancelButton, so Escape comes through here too.
            Cancel();
            DialogResult = DialogResult.Cancel;
            Close();
        }//method

        #endregion
        /// <summary>
        ///   Saves the Panel.
        /// </summary>
        protected virtual void Save()
        {
            if (mobjPanel != null)
            {
                mobjPanel.SaveData(this);
            }//if
        }//method

        #region private handlers

        /// <summary>
        ///   Event handler for the OK button.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments of the event.</param>
        private void mobjButtonOK_Click(object sender, EventArgs e)
        {
            // The result is set to OK before saving. Save skips writing when Load was never
            // called, so OK still closes the dialog.
            DialogResult = DialogResult.OK;
            Save();
            Close();
        }//method

        #endregion
    }//class
}//namespace
