/*
 * Shows a license agreement in a read-only rich text box as one wizard step, and lets the wizard
 * advance only once the user ticks the agreement box. On load it builds a registry key from the
 * wizard's current type. It reads either the Evaluation or the Commercial value as the file path
 * and loads that file as RTF. If loading throws, the error text replaces the agreement and the
 * step is locked. After acceptance, the wizard's online or offline choice decides the next step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// License agreement step.
    /// </summary>
    internal class ReadLicenseStep : ActivationStep
    {
        #region Designer Members.

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Must be checked before PerformNext lets the wizard advance; disabled when the license
        /// file cannot be loaded.
        /// </summary>
        private System.Windows.Forms.CheckBox IAgreeCheckBox;
        private System.Windows.Forms.RichTextBox LicenseRichText;

        #endregion

        #region Members.

        /// <summary>
        /// Indicates that the step continuation is accepted.
        /// </summary>
        private bool mblnCanContinue = true;

        #endregion

        #region Ctor.
        /// <summary>
        /// Initializes a new instance of the Gizmox.WebGUI.Licensing.UI.ReadLicenseStep class.
        /// </summary>
        public ReadLicenseStep()
        {
            InitializeComponent();
        }

        #endregion

        #region Designer Code.

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true; base disposal runs in
            // every case.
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
            this.IAgreeCheckBox = new System.Windows.Forms.CheckBox();
            this.LicenseRichText = new System.Windows.Forms.RichTextBox();
            this.FooterPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.LicenseRichText);
            this.ContentPanel.Controls.Add(this.IAgreeCheckBox);
            // 
            // TitleText
            // 
            this.TitleText.Size = new System.Drawing.Size(115, 13);
            this.TitleText.Text = "License Agreement";
            // 
            // SubtitleText
            // 
            this.SubtitleText.Size = new System.Drawing.Size(423, 13);
            this.SubtitleText.Text = "Please read the license agreement carefully and check the \"I Agree\" check-box  bellow.";
            // 
            // IAgreeCheckBox
            // 
            this.IAgreeCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.IAgreeCheckBox.AutoSize = true;
            this.IAgreeCheckBox.Location = new System.Drawing.Point(20, 230);
            this.IAgreeCheckBox.Name = "IAgreeCheckBox";
            this.IAgreeCheckBox.Size = new System.Drawing.Size(258, 17);
            this.IAgreeCheckBox.TabIndex = 5;
            this.IAgreeCheckBox.Text = "I have read the terms and conditions and I agree.";
            this.IAgreeCheckBox.UseVisualStyleBackColor = true;
            // 
            // LicenseRichText
            // 
            this.LicenseRichText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LicenseRichText.Location = new System.Drawing.Point(18, 16);
            this.LicenseRichText.Name = "LicenseRichText";
            this.LicenseRichText.ReadOnly = true;
            this.LicenseRichText.Size = new System.Drawing.Size(461, 208);
            this.LicenseRichText.TabIndex = 6;
            this.LicenseRichText.Text = "";
            this.LicenseRichText.WordWrap = false;
            // 
            // ReadLicenseStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ReadLicenseStep";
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
        /// Raises with OnLoad of ActiveForm.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Skipped in design mode so the designer does not read the registry or file system.
            if (!this.DesignMode)
            {
                string strLicenseAgrFilePath = string.Empty;
                try
                {
                    // An empty path leaves the text box blank without locking the step, because
                    // the lookup swallows its own errors.
                    strLicenseAgrFilePath = this.GetLicenseAgreementFilePath();

                    if (!string.IsNullOrEmpty(strLicenseAgrFilePath))
                    {
                        // The content is assigned as RTF, so a file that is not valid RTF throws
                        // and lands in the catch below.
                        this.LicenseRichText.Rtf = File.ReadAllText(strLicenseAgrFilePath);
                    }
                }
                catch (Exception exception)
                {
                    this.LicenseRichText.Text = string.Format("License file not found, reinstall to fix the problem!\n\nException details: \n{0}",
                        exception.ToString());
                    // Clearing the flag makes PerformNext ignore Next, and disabling the checkbox
                    // and Next button keeps the user on this step.
                    this.mblnCanContinue = false;
                    this.IAgreeCheckBox.Enabled = false;
                    NextButton.Enabled = false;
                }
                


            }
        }

        /// <summary>
        /// Reads the license agreement path from the registry and returns it.
        /// </summary>
        private string GetLicenseAgreementFilePath()
        {
            string strRegKey = string.Empty;
            string strPath = string.Empty;
            try
            {
                strRegKey = string.Format(@"HKEY_LOCAL_MACHINE\Software\Gizmox\Licenses\{0}", 
                                Helper.GetLicenseAgreementName( this.Wizard.CurrentType));

                // Evaluation licenses read the Evaluation value and all others the Commercial
                // value; a missing value falls back to empty.
                if (!this.Wizard.IsEvaluationLicense)
                    strPath = Registry.GetValue(strRegKey, "Commercial", string.Empty).ToString();
                else
                    strPath = Registry.GetValue(strRegKey, "Evaluation", string.Empty).ToString();
            
            }
            catch
            {
                // Any registry failure, such as a missing key, yields an empty path instead of an
                // exception.
                strPath = string.Empty;
            }

            return strPath;
        }

        /// <summary>
        /// Activates step behavior.
        /// </summary>
        protected override void PerformNext()
        {
            // When the license failed to load, Next does nothing.
            if (this.mblnCanContinue)
            {
                if (!IAgreeCheckBox.Checked)
                {
                    // Returning after setting the error keeps the wizard on this step until the
                    // box is checked.
                    ErrorProvider.SetError(IAgreeCheckBox, "You must read the license terms and conditions and check " +
                        "the I agree checkbox.");
                    return;
                }

                base.PerformNext();
            }
        }

        /// <summary>
        /// Returns next step.
        /// </summary>
        protected override ActivationStep GetNextStep()
        {
            // The activation mode chosen earlier in the wizard decides whether online or offline
            // activation follows.
            if (Wizard.OnlineActivationSelected)
                return new OnlineActivationStep();
            else
                return new OfflineActivationStep();
        }

        #endregion
    }
}
