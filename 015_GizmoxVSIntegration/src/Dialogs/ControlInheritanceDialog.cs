/*
 * Specializes the inheritance dialog for picking a control to inherit from. InitializeComponent
 * only changes inherited parts: it relabels the description and name labels, sets the caption and
 * a 594 by 401 client size, and moves the content panel to index 0, the front of the child order.
 * Layout is suspended on the panel and the form during these changes and resumed afterwards.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Editors.PropertyPages;
using System.Windows.Forms;
using EnvDTE80;
using EnvDTE;
using Gizmox.VSIntegration.PropertyPages;

namespace Gizmox.VSIntegration.Dialogs
{
    /// <summary>
    /// An inheritance dialog which inherits controls.
    /// </summary>
    public class ControlInheritanceDialog : InheritanceDialog
    {
#pragma warning disable 1591 // Ignore missing xml comment documentation
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ControlInheritanceDialog()
        {
            // Runs after the base constructor, so the inherited labels and content panel already
            // exist when they are relabelled.
            this.InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // The designer container may be null, so it is disposed only when present and only
            // when disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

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
            this.mobjLabelDescription.Text = "Choose control to inherit from:";
            // 
            // mobjLabelName
            // 
            this.mobjLabelName.Text = "Enter control name here:";
            // 
            // ControlInheritanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 401);
            this.Name = "ControlInheritanceDialog";
            this.Text = "Choose Control";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        
#pragma warning restore 1591 // Ignore missing xml comment documentation
    }
}
