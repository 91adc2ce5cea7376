/*
 * Final wizard step for offline activation. Its designer code adds a multiline key box to the
 * inherited content panel and renames the Next button to Activate, so pressing that button runs
 * PerformNext.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// Offline activation step: activates the license key pasted by the user.
    /// </summary>
    internal class OfflineActivationStep : ActivationStep
    {
        #region Designer Members.

        private System.Windows.Forms.Label LicenseKeyLabel;
        private System.Windows.Forms.TextBox LicenseKeyTextBox;

        #endregion

        #region Ctor.

        /// <summary>
        /// Initializes a new instance of the Gizmox.WebGUI.Licensing.UI.OfflineActivationStep class.
        /// </summary>
        public OfflineActivationStep()
        {
            InitializeComponent();
        }

        #endregion

        #region Designer Code.

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.LicenseKeyLabel = new System.Windows.Forms.Label();
            this.LicenseKeyTextBox = new System.Windows.Forms.TextBox();
            this.FooterPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.LicenseKeyTextBox);
            this.ContentPanel.Controls.Add(this.LicenseKeyLabel);
            // 
            // TitleText
            // 
            this.TitleText.Text = "Offline Activation";
            // 
            // SubtitleText
            // 
            this.SubtitleText.Text = "Paste the license key (the activation file content) you received.";
            // 
            // NextButton
            // 
            this.NextButton.Text = "Activate";
            // 
            // LicenseKeyLabel
            // 
            this.LicenseKeyLabel.AutoSize = true;
            this.LicenseKeyLabel.Location = new System.Drawing.Point(18, 16);
            this.LicenseKeyLabel.Name = "LicenseKeyLabel";
            this.LicenseKeyLabel.TabIndex = 0;
            this.LicenseKeyLabel.Text = "License key:";
            // 
            // LicenseKeyTextBox
            // 
            this.LicenseKeyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LicenseKeyTextBox.Location = new System.Drawing.Point(18, 36);
            this.LicenseKeyTextBox.Multiline = true;
            this.LicenseKeyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LicenseKeyTextBox.Size = new System.Drawing.Size(440, 200);
            this.LicenseKeyTextBox.Name = "LicenseKeyTextBox";
            this.LicenseKeyTextBox.TabIndex = 1;
            // 
            // OfflineActivationStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OfflineActivationStep";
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
            // The text is read when Activate calls the delegate and is passed on as typed. Any
            // error is shown beside the key box.
            this.Activate(this.LicenseKeyTextBox, delegate()
            {
                return this.LicenseKeyTextBox.Text;
            });
        }

        #endregion
    }
}
