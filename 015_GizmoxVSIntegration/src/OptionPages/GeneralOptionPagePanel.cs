/*
 * Options panel whose check boxes mirror the boolean settings of a GeneralOptionPage. Bind copies
 * the page's values into the boxes, and each box's CheckedChanged handler writes its new state
 * straight back to the page. No separate save step is needed. The Silverlight package box is
 * disabled and always shown unchecked.
 */
namespace Gizmox.VSIntegration.OptionPages
{
    using System;
    using System.Windows.Forms;
    public class GeneralOptionPagePanel : OptionPagePanelBase
    {

        // System.Windows.Forms.Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;
		
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private System.Windows.Forms.GroupBox mobjBuildGroupBox;
        private System.Windows.Forms.CheckBox mobjCheckSilverlightPackager;
		private System.Windows.Forms.CheckBox mobjCheckApplications;
		private System.Windows.Forms.CheckBox mobjCheckControls;
		private System.Windows.Forms.CheckBox mobjCheckDirecotries;
        private System.Windows.Forms.CheckBox mobjCheckThemes;
		private System.Windows.Forms.CheckBox mobjCheckVerboseLog;
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.mobjBuildGroupBox = new System.Windows.Forms.GroupBox();
            this.mobjCheckThemes = new System.Windows.Forms.CheckBox();
            this.mobjCheckSilverlightPackager = new System.Windows.Forms.CheckBox();
            this.mobjCheckApplications = new System.Windows.Forms.CheckBox();
            this.mobjCheckControls = new System.Windows.Forms.CheckBox();
            this.mobjCheckDirecotries = new System.Windows.Forms.CheckBox();
            this.mobjCheckVerboseLog = new System.Windows.Forms.CheckBox();
            this.mobjBuildGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjBuildGroupBox
            // 
            this.mobjBuildGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); this.mobjBuildGroupBox.Controls.Add(this.mobjCheckThemes);
            this.mobjBuildGroupBox.Controls.Add(this.mobjCheckSilverlightPackager);
            this.mobjBuildGroupBox.Controls.Add(this.mobjCheckApplications);
            this.mobjBuildGroupBox.Controls.Add(this.mobjCheckControls);
            this.mobjBuildGroupBox.Controls.Add(this.mobjCheckDirecotries);
            this.mobjBuildGroupBox.Location = new System.Drawing.Point(3, 3);
            this.mobjBuildGroupBox.Name = "mobjBuildGroupBox";
            this.mobjBuildGroupBox.Size = new System.Drawing.Size(488, 114);
            this.mobjBuildGroupBox.TabIndex = 7;
            this.mobjBuildGroupBox.TabStop = false;
            this.mobjBuildGroupBox.Text = "Build";
            // 
            // mobjCheckThemes
            // 
            this.mobjCheckThemes.AutoSize = true;
            this.mobjCheckThemes.Location = new System.Drawing.Point(168, 53);
            this.mobjCheckThemes.Name = "mobjCheckThemes";
            this.mobjCheckThemes.Size = new System.Drawing.Size(207, 17);
            this.mobjCheckThemes.TabIndex = 12;
            this.mobjCheckThemes.Text = "Copy themes assemblies to bin directory";
            this.mobjCheckThemes.UseVisualStyleBackColor = true;
            this.mobjCheckThemes.CheckedChanged += new System.EventHandler(this.mobjCheckThemes_CheckedChanged);
            // 
            // mobjCheckSilverlightPackager
            // 
            this.mobjCheckSilverlightPackager.Checked = false;
            this.mobjCheckSilverlightPackager.Enabled = false;
            this.mobjCheckSilverlightPackager.AutoSize = true;
            this.mobjCheckSilverlightPackager.Location = new System.Drawing.Point(168, 30);
            this.mobjCheckSilverlightPackager.Name = "mobjCheckSilverlightPackager";
            this.mobjCheckSilverlightPackager.Size = new System.Drawing.Size(176, 17);
            this.mobjCheckSilverlightPackager.TabIndex = 11;
            this.mobjCheckSilverlightPackager.Text = "Create silverlight client package";
            this.mobjCheckSilverlightPackager.UseVisualStyleBackColor = true;
            this.mobjCheckSilverlightPackager.CheckedChanged += new System.EventHandler(this.mobjCheckSilverlightPackager_CheckedChanged);
            // 
            // mobjCheckApplications
            // 
            this.mobjCheckApplications.AutoSize = true;
            this.mobjCheckApplications.Location = new System.Drawing.Point(10, 76);
            this.mobjCheckApplications.Name = "mobjCheckApplications";
            this.mobjCheckApplications.Size = new System.Drawing.Size(123, 17);
            this.mobjCheckApplications.TabIndex = 10;
            this.mobjCheckApplications.Text = "Validate applications";
            this.mobjCheckApplications.UseVisualStyleBackColor = true;
            this.mobjCheckApplications.CheckedChanged += new System.EventHandler(this.mobjCheckApplications_CheckedChanged);
            // 
            // mobjCheckControls
            // 
            this.mobjCheckControls.AutoSize = true;
            this.mobjCheckControls.Location = new System.Drawing.Point(10, 53);
            this.mobjCheckControls.Name = "mobjCheckControls";
            this.mobjCheckControls.Size = new System.Drawing.Size(104, 17);
            this.mobjCheckControls.TabIndex = 9;
            this.mobjCheckControls.Text = "Validate controls";
            this.mobjCheckControls.UseVisualStyleBackColor = true;
            this.mobjCheckControls.CheckedChanged += new System.EventHandler(this.mobjCheckControls_CheckedChanged);
            //
            // mobjCheckDirecotries
            // 
            this.mobjCheckDirecotries.AutoSize = true;
            this.mobjCheckDirecotries.Location = new System.Drawing.Point(10, 30);
            this.mobjCheckDirecotries.Name = "mobjCheckDirecotries";
            this.mobjCheckDirecotries.Size = new System.Drawing.Size(115, 17);
            this.mobjCheckDirecotries.TabIndex = 8;
            this.mobjCheckDirecotries.Text = "Validate directories";
            this.mobjCheckDirecotries.UseVisualStyleBackColor = true;
            this.mobjCheckDirecotries.CheckedChanged += new System.EventHandler(this.mobjCheckDirecotries_CheckedChanged);
            // 
            // mobjCheckVerboseLog
            // 
            this.mobjCheckVerboseLog.AutoSize = true;
            this.mobjCheckVerboseLog.Location = new System.Drawing.Point(13, 132);
            this.mobjCheckVerboseLog.Name = "mobjCheckVerboseLog";
            this.mobjCheckVerboseLog.Size = new System.Drawing.Size(174, 17);
            this.mobjCheckVerboseLog.TabIndex = 8;
            this.mobjCheckVerboseLog.Text = "Verbose output window logging";
            this.mobjCheckVerboseLog.UseVisualStyleBackColor = true;
            this.mobjCheckVerboseLog.CheckedChanged += new System.EventHandler(this.mobjCheckVerboseLog_CheckedChanged);
            // 
            // GeneralOptionPagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjCheckVerboseLog);
            this.Controls.Add(this.mobjBuildGroupBox);
            this.Name = "GeneralOptionPagePanel";
            this.Size = new System.Drawing.Size(494, 291);
            this.mobjBuildGroupBox.ResumeLayout(false);
            this.mobjBuildGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public GeneralOptionPagePanel() {
			this.InitializeComponent();
		}
		
		/// <summary>
		/// This cast throws InvalidCastException if OptionsPage holds any other page type.
		/// </summary>
		protected GeneralOptionPage GeneralPage {
			get {
				return (GeneralOptionPage)(this.OptionsPage);
			}
		}
		
		protected override void Bind() {
			
			base.Bind();
			// Setting Checked fires CheckedChanged only when the value differs, and the handler
			// then writes back the same value just loaded.
			this.mobjCheckApplications.Checked = this.GeneralPage.ValidateApplications;
			this.mobjCheckControls.Checked = this.GeneralPage.ValidateControls;
			this.mobjCheckDirecotries.Checked = this.GeneralPage.ValidateDirectories;
            this.mobjCheckSilverlightPackager.Checked = this.GeneralPage.SilverlightPackagerEnabled;
            // Forcing the box off after loading means that, when the stored value was true, the
            // change handler writes false back to SilverlightPackagerEnabled.
            this.mobjCheckSilverlightPackager.Checked = false;
            this.mobjCheckThemes.Checked = this.GeneralPage.ThemesTaskEnabled;
            // The verbose logging box sits outside the Build group box but is bound the same way.
            this.mobjCheckVerboseLog.Checked = this.GeneralPage.VerboseLogging;
            
		}
		/// <summary>
		/// Each handler updates the page as soon as the box changes, including changes made by
		/// Bind.
		/// </summary>
		private void mobjCheckApplications_CheckedChanged(object sender, EventArgs e) 
        {
			this.GeneralPage.ValidateApplications = this.mobjCheckApplications.Checked;
		}
		
		private void mobjCheckControls_CheckedChanged(object sender, EventArgs e) {
			this.GeneralPage.ValidateControls = this.mobjCheckControls.Checked;
		}
		private void mobjCheckDirecotries_CheckedChanged(object sender, EventArgs e) {
			this.GeneralPage.ValidateDirectories = this.mobjCheckDirecotries.Checked;
		}
		
        private void mobjCheckSilverlightPackager_CheckedChanged(object sender, EventArgs e)
        {
            this.GeneralPage.SilverlightPackagerEnabled = this.mobjCheckSilverlightPackager.Checked;
        }
 
        private void mobjCheckThemes_CheckedChanged(object sender, EventArgs e)
        {
            this.GeneralPage.ThemesTaskEnabled = this.mobjCheckThemes.Checked;
        }
        
        private void mobjCheckVerboseLog_CheckedChanged(object sender, EventArgs e) 
        {
			this.GeneralPage.VerboseLogging = this.mobjCheckVerboseLog.Checked;
		}
	}
}
