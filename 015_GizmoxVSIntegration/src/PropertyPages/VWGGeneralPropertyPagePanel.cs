/*
 * Shows a single Advanced button; clicking it opens a modal GeneralAdvancedDialog loaded with this
 * panel, where the general settings are edited.
 */
using System;
using System.Windows.Forms;
using Gizmox.VSIntegration.PropertyPages.Dialogs;

namespace Gizmox.VSIntegration.PropertyPages
{
    /// <summary>
    /// The General page: the general settings are edited in the advanced dialog it opens.
    /// </summary>
    public class VWGGeneralPropertyPagePanel : VWGPropertyPagePanelBase
    {
        private Button mobjButtonAdvanced;

        public VWGGeneralPropertyPagePanel(VWGPropertyPageBase objPage)
            : base(objPage)
        {
            InitializeComponent();
        }

        public VWGGeneralPropertyPagePanel()
        {
            InitializeComponent();
        }

        private void mobjButtonAdvanced_Click(object sender, EventArgs e)
        {
            // A new dialog is made on each click, and it receives this panel through Load before
            // it is shown modally.
            GeneralAdvancedDialog objDialog = new GeneralAdvancedDialog();
            objDialog.Load(this);
            objDialog.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            this.mobjButtonAdvanced = new Button();
            this.SuspendLayout();
            this.mobjButtonAdvanced.SetBounds(3, 3, 90, 23);
            this.mobjButtonAdvanced.Name = "mobjButtonAdvanced";
            this.mobjButtonAdvanced.Text = "A&dvanced...";
            this.mobjButtonAdvanced.Click += new EventHandler(this.mobjButtonAdvanced_Click);
            this.Controls.Add(this.mobjButtonAdvanced);
            this.Name = "VWGGeneralPropertyPagePanel";
            this.ResumeLayout(false);
        }
    }
}
