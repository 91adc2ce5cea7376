/*
 * Asks for a license code in one text box. On Next, labelled Activate, it hands that box and a
 * server request to the inherited Activate helper. The request sends the parsed code, the wizard's
 * current type and that type's activation parameters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// Online activation step: gets the license key of a license code from the activation server.
    /// </summary>
    internal class OnlineActivationStep : ActivationStep
    {
        #region Designer Members.

        private System.Windows.Forms.Label LicenseCodeLabel;
        private System.Windows.Forms.TextBox LicenseCodeTextBox;

        #endregion

        #region Ctor.

        /// <summary>
        /// Initializes a new instance of the Gizmox.WebGUI.Licensing.UI.OnlineActivationStep class.
        /// </summary>
        public OnlineActivationStep()
        {
            // Both designer fields stay null until this runs, and PerformNext reads the text box,
            // so this call must stay in the constructor.
            InitializeComponent();
        }

        #endregion

        #region Designer Code.

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.LicenseCodeLabel = new System.Windows.Forms.Label();
            this.LicenseCodeTextBox = new System.Windows.Forms.TextBox();
            this.FooterPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.LicenseCodeTextBox);
            this.ContentPanel.Controls.Add(this.LicenseCodeLabel);
            // 
            // TitleText
            // 
            this.TitleText.Text = "Online Activation";
            // 
            // SubtitleText
            // 
            this.SubtitleText.Text = "Enter your license code; the activation server returns your license key.";
            // 
            // NextButton
            // 
            this.NextButton.Text = "Activate";
            // 
            // LicenseCodeLabel
            // 
            this.LicenseCodeLabel.AutoSize = true;
            this.LicenseCodeLabel.Location = new System.Drawing.Point(18, 16);
            this.LicenseCodeLabel.Name = "LicenseCodeLabel";
            this.LicenseCodeLabel.TabIndex = 0;
            this.LicenseCodeLabel.Text = "License code:";
            // 
            // LicenseCodeTextBox
            // 
            this.LicenseCodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LicenseCodeTextBox.Location = new System.Drawing.Point(18, 36);
            this.LicenseCodeTextBox.Size = new System.Drawing.Size(440, 20);
            this.LicenseCodeTextBox.Name = "LicenseCodeTextBox";
            this.LicenseCodeTextBox.TabIndex = 1;
            // 
            // OnlineActivationStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OnlineActivationStep";
            this.FooterPanel.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderPanel.PerformLayout();
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers.

        /// <summary>
        /// Activates step behavior: activates the license.
        /// </summary>
        protected override void PerformNext()
        {
            // The license key is requested from the activation server with the license code
            // and the activation parameters of the licensed type.
            this.Activate(this.LicenseCodeTextBox, delegate()
            {
                // The Guid constructor accepts only GUID formats, so surrounding spaces are
                // trimmed first; any other text makes it throw.
                return ActivationServer.RequestLicenseKey(this.Wizard.CurrentType, new Guid(this.LicenseCodeTextBox.Text.Trim()),
                    LicensingHelper.CreateActivationParams(this.Wizard.CurrentType));
            });
        }

        #endregion
    }
}
