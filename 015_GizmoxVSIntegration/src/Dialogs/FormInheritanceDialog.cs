/*
 * Sets up the choose-a-base dialog for forms by changing only the two prompt labels, the caption
 * and the client size, and inherits everything else from InheritanceDialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Dialogs
{
    public class FormInheritanceDialog : InheritanceDialog
    {
        private System.ComponentModel.IContainer components = null;

        public FormInheritanceDialog()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates a container, so components stays null and
            // only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjLabelDescription
            // 
            this.mobjLabelDescription.Text = "Choose form to inherit from:";
            // 
            // mobjLabelName
            // 
            this.mobjLabelName.Text = "Enter form name here:";
            // 
            // FormInheritanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 401);
            this.Name = "FormInheritanceDialog";
            this.Text = "Choose Form";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
