/*
 * Base control for the activation wizard's steps. The designer code lays out a header, a filling
 * content area and a footer with a Next button, and subclasses fill them in. Clicking Next calls
 * PerformNext, which by default asks GetNextStep for a successor and hands it to the wizard's
 * ShowStep. A final step overrides PerformNext and calls Activate instead. The Wizard property
 * must be set before Next is used, as ShowStep does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// Base of the activation wizard steps: a header with a title and a subtitle, the step's
    /// content and a footer with the Next button.
    /// </summary>
    internal class ActivationStep : UserControl
    {
        #region Designer Members.

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These are protected so that derived steps can set the title, subtitle and button text
        /// and add their own controls to the content panel.
        /// </summary>
        protected System.Windows.Forms.Panel HeaderPanel;
        protected System.Windows.Forms.Panel ContentPanel;
        protected System.Windows.Forms.Panel FooterPanel;
        protected System.Windows.Forms.Label TitleText;
        protected System.Windows.Forms.Label SubtitleText;
        protected System.Windows.Forms.Button NextButton;
        /// <summary>
        /// Shows activation errors beside the control they belong to.
        /// </summary>
        protected System.Windows.Forms.ErrorProvider ErrorProvider;

        #endregion

        #region Members.

        /// <summary>
        /// The wizard showing this step.
        /// </summary>
        private ActivationWizard mobjWizard;

        #endregion

        #region Ctor.

        /// <summary>
        /// Initializes a new instance of the Gizmox.WebGUI.Licensing.UI.ActivationStep class.
        /// </summary>
        public ActivationStep()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties.

        /// <summary>
        /// Gets or sets the wizard showing this step.
        /// </summary>
        internal ActivationWizard Wizard
        {
            get { return mobjWizard; }
            set { mobjWizard = value; }
        }

        #endregion

        #region Designer Code.

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the ErrorProvider, so disposing it releases that
            // provider too.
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
            this.components = new System.ComponentModel.Container();
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.TitleText = new System.Windows.Forms.Label();
            this.SubtitleText = new System.Windows.Forms.Label();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.FooterPanel = new System.Windows.Forms.Panel();
            this.NextButton = new System.Windows.Forms.Button();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.HeaderPanel.SuspendLayout();
            this.FooterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.HeaderPanel.Controls.Add(this.SubtitleText);
            this.HeaderPanel.Controls.Add(this.TitleText);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(497, 58);
            this.HeaderPanel.TabIndex = 0;
            // 
            // TitleText
            // 
            this.TitleText.AutoSize = true;
            this.TitleText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.TitleText.Location = new System.Drawing.Point(12, 12);
            this.TitleText.Name = "TitleText";
            this.TitleText.TabIndex = 0;
            // 
            // SubtitleText
            // 
            this.SubtitleText.AutoSize = true;
            this.SubtitleText.Location = new System.Drawing.Point(24, 34);
            this.SubtitleText.Name = "SubtitleText";
            this.SubtitleText.TabIndex = 1;
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 58);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(497, 257);
            this.ContentPanel.TabIndex = 1;
            // 
            // FooterPanel
            // 
            this.FooterPanel.Controls.Add(this.NextButton);
            this.FooterPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FooterPanel.Location = new System.Drawing.Point(0, 315);
            this.FooterPanel.Name = "FooterPanel";
            this.FooterPanel.Size = new System.Drawing.Size(497, 40);
            this.FooterPanel.TabIndex = 2;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Location = new System.Drawing.Point(404, 8);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(75, 23);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "Next >";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // ActivationStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.FooterPanel);
            this.Controls.Add(this.HeaderPanel);
            this.Name = "ActivationStep";
            this.Size = new System.Drawing.Size(497, 355);
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderPanel.PerformLayout();
            this.FooterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers.

        /// <summary>
        /// Handles the Click event of the NextButton control.
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            this.PerformNext();
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Activates step behavior: moves the wizard to the next step.
        /// </summary>
        protected virtual void PerformNext()
        {
            // A null next step leaves the current step shown.
            ActivationStep objNextStep = this.GetNextStep();
            if (objNextStep != null)
            {
                this.Wizard.ShowStep(objNextStep);
            }
        }

        /// <summary>
        /// Returns next step.
        /// </summary>
        protected virtual ActivationStep GetNextStep()
        {
            // Base steps have no successor, so Next does nothing unless a subclass overrides this
            // method or PerformNext.
            return null;
        }

        /// <summary>
        /// Activates the wizard's license type with a license key and closes the wizard; a refusal
        /// is shown beside the control.
        /// </summary>
        protected void Activate(Control objControl, Func<string> objGetLicenseKey)
        {
            // The key delegate runs inside the try, so a failure while reading the key and a
            // refusal from LicensingHelper.Activate are both caught. Either one is shown by the
            // ErrorProvider beside objControl, and the wizard stays open.
            try
            {
                LicensingHelper.Activate(this.Wizard.CurrentType, objGetLicenseKey());
                // Setting DialogResult on the modal wizard closes it, which lets
                // ActivationHelper.Show go on to the next type.
                this.Wizard.DialogResult = DialogResult.OK;
            }
            catch (Exception objException)
            {
                this.ErrorProvider.SetError(objControl, objException.Message);
            }
        }

        #endregion
    }
}
