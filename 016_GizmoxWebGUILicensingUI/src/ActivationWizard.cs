using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// The license activation wizard: shows the activation steps one after another, starting
    /// with the license agreement.
    /// </summary>
    internal class ActivationWizard : Form
    {
        #region Designer Members.

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel StepPanel;
        private System.Windows.Forms.Panel OptionsPanel;
        private System.Windows.Forms.CheckBox OnlineActivationCheckBox;
        private System.Windows.Forms.Button CloseButton;

        #endregion

        #region Members.

        /// <summary>
        /// The licensed type to activate.
        /// </summary>
        private Type mobjCurrentType;

        /// <summary>
        /// Indicates that an evaluation license is activated.
        /// </summary>
        private bool mblnIsEvaluationLicense;

        #endregion

        #region Ctor.

        /// <summary>
        /// Initializes a new instance of the Gizmox.WebGUI.Licensing.UI.ActivationWizard class.
        /// </summary>
        /// <param name="objCurrentType">The licensed type to activate.</param>
        /// <param name="blnIsEvaluationLicense">if set to <c>true</c> an evaluation license is activated.</param>
        public ActivationWizard(Type objCurrentType, bool blnIsEvaluationLicense)
        {
            mobjCurrentType = objCurrentType;
            mblnIsEvaluationLicense = blnIsEvaluationLicense;
            InitializeComponent();
            this.ShowStep(new ReadLicenseStep());
        }

        #endregion

        #region Properties.

        /// <summary>
        /// Gets the licensed type to activate.
        /// </summary>
        internal Type CurrentType
        {
            get { return mobjCurrentType; }
        }

        /// <summary>
        /// Gets a value indicating whether an evaluation license is activated.
        /// </summary>
        internal bool IsEvaluationLicense
        {
            get { return mblnIsEvaluationLicense; }
        }

        /// <summary>
        /// Gets a value indicating whether online activation was chosen.
        /// </summary>
        internal bool OnlineActivationSelected
        {
            get { return this.OnlineActivationCheckBox.Checked; }
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Shows a step in place of the current one. The activation mode can be chosen only on
        /// the first step.
        /// </summary>
        internal void ShowStep(ActivationStep objStep)
        {
            this.OnlineActivationCheckBox.Enabled = this.StepPanel.Controls.Count == 0;
            objStep.Wizard = this;
            objStep.Dock = DockStyle.Fill;
            this.StepPanel.SuspendLayout();
            while (this.StepPanel.Controls.Count > 0)
            {
                this.StepPanel.Controls[0].Dispose();
            }
            this.StepPanel.Controls.Add(objStep);
            this.StepPanel.ResumeLayout();
        }

        #endregion

        #region Designer Code.

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.StepPanel = new System.Windows.Forms.Panel();
            this.OptionsPanel = new System.Windows.Forms.Panel();
            this.OnlineActivationCheckBox = new System.Windows.Forms.CheckBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.OptionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // StepPanel
            // 
            this.StepPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StepPanel.Location = new System.Drawing.Point(0, 0);
            this.StepPanel.Name = "StepPanel";
            this.StepPanel.Size = new System.Drawing.Size(497, 355);
            this.StepPanel.TabIndex = 0;
            // 
            // OptionsPanel
            // 
            this.OptionsPanel.Controls.Add(this.OnlineActivationCheckBox);
            this.OptionsPanel.Controls.Add(this.CloseButton);
            this.OptionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.OptionsPanel.Location = new System.Drawing.Point(0, 355);
            this.OptionsPanel.Name = "OptionsPanel";
            this.OptionsPanel.Size = new System.Drawing.Size(497, 36);
            this.OptionsPanel.TabIndex = 1;
            // 
            // OnlineActivationCheckBox
            // 
            this.OnlineActivationCheckBox.AutoSize = true;
            this.OnlineActivationCheckBox.Location = new System.Drawing.Point(20, 9);
            this.OnlineActivationCheckBox.Name = "OnlineActivationCheckBox";
            this.OnlineActivationCheckBox.Size = new System.Drawing.Size(250, 17);
            this.OnlineActivationCheckBox.TabIndex = 0;
            this.OnlineActivationCheckBox.Text = "Activate online (needs an Internet connection)";
            this.OnlineActivationCheckBox.UseVisualStyleBackColor = true;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(404, 5);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Cancel";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // ActivationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(497, 391);
            this.Controls.Add(this.StepPanel);
            this.Controls.Add(this.OptionsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License Activation";
            this.OptionsPanel.ResumeLayout(false);
            this.OptionsPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
