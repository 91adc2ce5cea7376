/*
 * An advanced settings dialog for a property page that groups general, tracing and URL options.
 * Load copies the "ForceHTTPS" string from the panel's parent property page into a drop-down list,
 * and Save writes the chosen text back under the same key. The base Load must run before Save,
 * because Save reads the panel field that the base class holds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
	public class GeneralAdvancedDialog : PropertyPageDialogBase
	{
		#region Constructors

		public GeneralAdvancedDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region Methods

		public override void Load(VWGPropertyPagePanelBase objPanel)
		{
			// The base class is loaded first so that shared state, including mobjPanel, is set
			// before the ForceHTTPS field is filled.
			base.Load(objPanel);

			if (objPanel != null && objPanel.ParentPropertyPage != null)
			{
				string ForceHTTPS = objPanel.ParentPropertyPage.GetPropertyString("ForceHTTPS");
				// An empty or missing stored value leaves the combo box at its designer default,
				// with no item selected.
				if (!String.IsNullOrEmpty(ForceHTTPS))
				{
					// The match is exact and case-insensitive, so "redirect" selects "Redirect".
					int SelectedIndex = this.mobjForceHttpsComboBox.FindStringExact(ForceHTTPS);
					if (SelectedIndex >= 0)
					{
						this.mobjForceHttpsComboBox.SelectedIndex = SelectedIndex;
					}
					else
					{
						// A stored value that matches no entry falls back to the first item,
						// "None".
						this.mobjForceHttpsComboBox.SelectedIndex = 0;
					}
				}

			}
		}

		protected override void Save()
		{
			// The base Save runs first; this override adds only the ForceHTTPS key.
			base.Save();
			
			if (mobjPanel != null && mobjPanel.ParentPropertyPage != null)
			{
				// With a DropDownList, Text is the selected item or empty, and an empty value
				// leaves the stored setting unchanged.
				string ForceHTTPS = this.mobjForceHttpsComboBox.Text;
				if (!String.IsNullOrEmpty(ForceHTTPS))
				{
					mobjPanel.ParentPropertyPage.SetPropertyString("ForceHTTPS", ForceHTTPS);
				}
			}
		}

		#endregion


		#region Members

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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mobjTracingGroupBox = new System.Windows.Forms.GroupBox();
			this.mobjTracingTresholdCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjSessionTracingSwitchComboBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.mobjTracingSwitchComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.mobjUrlGroupBox = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.mobjForceHttpsComboBox = new System.Windows.Forms.ComboBox();
			this.mobjForceVirtualDirectoryTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.mobjForceDomainTextBox = new System.Windows.Forms.TextBox();
			this.mobjForcePortTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.mobjGeneralGroupBox = new System.Windows.Forms.GroupBox();
			this.mobjAnimationEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjWinFormsCompatibleCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjShowClientErrorsCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjGZipCompressionCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjAspCompatCheckBox = new System.Windows.Forms.CheckBox();
			this.ContentPanel.SuspendLayout();
			this.mobjTracingGroupBox.SuspendLayout();
			this.mobjUrlGroupBox.SuspendLayout();
			this.mobjGeneralGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContentPanel
			// 
			this.ContentPanel.Controls.Add(this.mobjGeneralGroupBox);
			this.ContentPanel.Controls.Add(this.mobjUrlGroupBox);
			this.ContentPanel.Controls.Add(this.mobjTracingGroupBox);
			this.ContentPanel.Size = new System.Drawing.Size(424, 342);
			// 
			// mobjTracingGroupBox
			// 
			this.mobjTracingGroupBox.Controls.Add(this.mobjTracingTresholdCheckBox);
			this.mobjTracingGroupBox.Controls.Add(this.mobjSessionTracingSwitchComboBox);
			this.mobjTracingGroupBox.Controls.Add(this.label5);
			this.mobjTracingGroupBox.Controls.Add(this.mobjTracingSwitchComboBox);
			this.mobjTracingGroupBox.Controls.Add(this.label3);
			this.mobjTracingGroupBox.Location = new System.Drawing.Point(10, 100);
			this.mobjTracingGroupBox.Name = "mobjTracingGroupBox";
			this.mobjTracingGroupBox.Size = new System.Drawing.Size(407, 102);
			this.mobjTracingGroupBox.TabIndex = 1;
			this.mobjTracingGroupBox.TabStop = false;
			this.mobjTracingGroupBox.Text = "Tracing";
			// 
			// mobjTracingTresholdCheckBox
			// 
			this.mobjTracingTresholdCheckBox.AutoSize = true;
			this.mobjTracingTresholdCheckBox.Location = new System.Drawing.Point(15, 73);
			this.mobjTracingTresholdCheckBox.Name = "mobjTracingTresholdCheckBox";
			this.mobjTracingTresholdCheckBox.Size = new System.Drawing.Size(106, 17);
			this.mobjTracingTresholdCheckBox.TabIndex = 2;
			this.mobjTracingTresholdCheckBox.Tag = "TracingThresholdSwitch";
			this.mobjTracingTresholdCheckBox.Text = "Tracing Treshold";
			this.mobjTracingTresholdCheckBox.UseVisualStyleBackColor = true;
			// 
			// mobjSessionTracingSwitchComboBox
			// 
			this.mobjSessionTracingSwitchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mobjSessionTracingSwitchComboBox.FormattingEnabled = true;
			this.mobjSessionTracingSwitchComboBox.Items.AddRange(new object[] {
            "Disabled",
            "Trace registration and unregistration",
            "Trace registration count on end of request",
            "Trace context creation and destruction"});
			this.mobjSessionTracingSwitchComboBox.Location = new System.Drawing.Point(146, 47);
			this.mobjSessionTracingSwitchComboBox.Name = "mobjSessionTracingSwitchComboBox";
			this.mobjSessionTracingSwitchComboBox.Size = new System.Drawing.Size(244, 21);
			this.mobjSessionTracingSwitchComboBox.TabIndex = 1;
			this.mobjSessionTracingSwitchComboBox.Tag = "SessionTracingSwitch";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 47);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(121, 13);
			this.label5.TabIndex = 1;
			this.label5.Text = "Session Tracing Switch:";
			// 
			// mobjTracingSwitchComboBox
			// 
			this.mobjTracingSwitchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mobjTracingSwitchComboBox.FormattingEnabled = true;
			this.mobjTracingSwitchComboBox.Items.AddRange(new object[] {
            "Disabled",
            "Gives error messages",
            "Gives errors and warnings",
            "Gives more detailed error information",
            "Gives verbose trace information"});
			this.mobjTracingSwitchComboBox.Location = new System.Drawing.Point(146, 20);
			this.mobjTracingSwitchComboBox.Name = "mobjTracingSwitchComboBox";
			this.mobjTracingSwitchComboBox.Size = new System.Drawing.Size(244, 21);
			this.mobjTracingSwitchComboBox.TabIndex = 0;
			this.mobjTracingSwitchComboBox.Tag = "TracingSwitch";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(81, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Tracing Switch:";
			// 
			// mobjUrlGroupBox
			// 
			this.mobjUrlGroupBox.Controls.Add(this.label6);
			this.mobjUrlGroupBox.Controls.Add(this.mobjForceHttpsComboBox);
			this.mobjUrlGroupBox.Controls.Add(this.mobjForceVirtualDirectoryTextBox);
			this.mobjUrlGroupBox.Controls.Add(this.label4);
			this.mobjUrlGroupBox.Controls.Add(this.mobjForceDomainTextBox);
			this.mobjUrlGroupBox.Controls.Add(this.mobjForcePortTextBox);
			this.mobjUrlGroupBox.Controls.Add(this.label2);
			this.mobjUrlGroupBox.Controls.Add(this.label1);
			this.mobjUrlGroupBox.Location = new System.Drawing.Point(10, 208);
			this.mobjUrlGroupBox.Name = "mobjUrlGroupBox";
			this.mobjUrlGroupBox.Size = new System.Drawing.Size(407, 132);
			this.mobjUrlGroupBox.TabIndex = 2;
			this.mobjUrlGroupBox.TabStop = false;
			this.mobjUrlGroupBox.Text = "Url";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(13, 105);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Force HTTPS:";
			// 
			// mobjForceHttpsComboBox
			// 
			this.mobjForceHttpsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mobjForceHttpsComboBox.FormattingEnabled = true;
			this.mobjForceHttpsComboBox.Items.AddRange(new object[] {
            "None",
            "Redirect",
            "Rewrite"});
			this.mobjForceHttpsComboBox.Location = new System.Drawing.Point(146, 102);
			this.mobjForceHttpsComboBox.Name = "mobjForceHttpsComboBox";
			this.mobjForceHttpsComboBox.Size = new System.Drawing.Size(244, 21);
			this.mobjForceHttpsComboBox.TabIndex = 14;
			this.mobjForceHttpsComboBox.Tag = "ForceHTTPS";
			// 
			// mobjForceVirtualDirectoryTextBox
			// 
			this.mobjForceVirtualDirectoryTextBox.Location = new System.Drawing.Point(146, 77);
			this.mobjForceVirtualDirectoryTextBox.Name = "mobjForceVirtualDirectoryTextBox";
			this.mobjForceVirtualDirectoryTextBox.Size = new System.Drawing.Size(244, 20);
			this.mobjForceVirtualDirectoryTextBox.TabIndex = 2;
			this.mobjForceVirtualDirectoryTextBox.Tag = "ForceVirtualDirectory";
			this.mobjForceVirtualDirectoryTextBox.Text = "[ForceVirtualDirectory]";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(114, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "Force Virtual Directory:";
			// 
			// mobjForceDomainTextBox
			// 
			this.mobjForceDomainTextBox.Location = new System.Drawing.Point(146, 19);
			this.mobjForceDomainTextBox.Name = "mobjForceDomainTextBox";
			this.mobjForceDomainTextBox.Size = new System.Drawing.Size(244, 20);
			this.mobjForceDomainTextBox.TabIndex = 0;
			this.mobjForceDomainTextBox.Tag = "ForceDomain";
			this.mobjForceDomainTextBox.Text = "[ForceDomain]";
			// 
			// mobjForcePortTextBox
			// 
			this.mobjForcePortTextBox.Location = new System.Drawing.Point(146, 48);
			this.mobjForcePortTextBox.Name = "mobjForcePortTextBox";
			this.mobjForcePortTextBox.Size = new System.Drawing.Size(244, 20);
			this.mobjForcePortTextBox.TabIndex = 1;
			this.mobjForcePortTextBox.Tag = "ForcePort";
			this.mobjForcePortTextBox.Text = "[ForcePort]";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Force Port:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Force Domain:";
			// 
			// mobjGeneralGroupBox
			// 
			this.mobjGeneralGroupBox.Controls.Add(this.mobjAnimationEnabledCheckBox);
			this.mobjGeneralGroupBox.Controls.Add(this.mobjWinFormsCompatibleCheckBox);
			this.mobjGeneralGroupBox.Controls.Add(this.mobjShowClientErrorsCheckBox);
			this.mobjGeneralGroupBox.Controls.Add(this.mobjGZipCompressionCheckBox);
			this.mobjGeneralGroupBox.Controls.Add(this.mobjAspCompatCheckBox);
			this.mobjGeneralGroupBox.Location = new System.Drawing.Point(10, 6);
			this.mobjGeneralGroupBox.Name = "mobjGeneralGroupBox";
			this.mobjGeneralGroupBox.Size = new System.Drawing.Size(407, 88);
			this.mobjGeneralGroupBox.TabIndex = 0;
			this.mobjGeneralGroupBox.TabStop = false;
			this.mobjGeneralGroupBox.Text = "General";
			// 
			// mobjAnimationEnabledCheckBox
			// 
			this.mobjAnimationEnabledCheckBox.AutoSize = true;
			this.mobjAnimationEnabledCheckBox.Location = new System.Drawing.Point(219, 41);
			this.mobjAnimationEnabledCheckBox.Name = "mobjAnimationEnabledCheckBox";
			this.mobjAnimationEnabledCheckBox.Size = new System.Drawing.Size(114, 17);
			this.mobjAnimationEnabledCheckBox.TabIndex = 4;
			this.mobjAnimationEnabledCheckBox.Tag = "AnimationEnabled";
			this.mobjAnimationEnabledCheckBox.Text = "Animation Enabled";
			this.mobjAnimationEnabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// mobjWinFormsCompatibleCheckBox
			// 
			this.mobjWinFormsCompatibleCheckBox.AutoSize = true;
			this.mobjWinFormsCompatibleCheckBox.Location = new System.Drawing.Point(219, 18);
			this.mobjWinFormsCompatibleCheckBox.Name = "mobjWinFormsCompatibleCheckBox";
			this.mobjWinFormsCompatibleCheckBox.Size = new System.Drawing.Size(128, 17);
			this.mobjWinFormsCompatibleCheckBox.TabIndex = 3;
			this.mobjWinFormsCompatibleCheckBox.Tag = "WinFormsCompatible";
			this.mobjWinFormsCompatibleCheckBox.Text = "WinForms Compatible";
			this.mobjWinFormsCompatibleCheckBox.UseVisualStyleBackColor = true;
			// 
			// mobjShowClientErrorsCheckBox
			// 
			this.mobjShowClientErrorsCheckBox.AutoSize = true;
			this.mobjShowClientErrorsCheckBox.Location = new System.Drawing.Point(15, 63);
			this.mobjShowClientErrorsCheckBox.Name = "mobjShowClientErrorsCheckBox";
			this.mobjShowClientErrorsCheckBox.Size = new System.Drawing.Size(112, 17);
			this.mobjShowClientErrorsCheckBox.TabIndex = 2;
			this.mobjShowClientErrorsCheckBox.Tag = "ShowClientErrorsSwitch";
			this.mobjShowClientErrorsCheckBox.Text = "Show Client Errors";
			this.mobjShowClientErrorsCheckBox.UseVisualStyleBackColor = true;
			// 
			// mobjGZipCompressionCheckBox
			// 
			this.mobjGZipCompressionCheckBox.AutoSize = true;
			this.mobjGZipCompressionCheckBox.Location = new System.Drawing.Point(15, 41);
			this.mobjGZipCompressionCheckBox.Name = "mobjGZipCompressionCheckBox";
			this.mobjGZipCompressionCheckBox.Size = new System.Drawing.Size(112, 17);
			this.mobjGZipCompressionCheckBox.TabIndex = 1;
			this.mobjGZipCompressionCheckBox.Tag = "GZipCompression";
			this.mobjGZipCompressionCheckBox.Text = "GZip Compression";
			this.mobjGZipCompressionCheckBox.UseVisualStyleBackColor = true;
			// 
			// mobjAspCompatCheckBox
			// 
			this.mobjAspCompatCheckBox.AutoSize = true;
			this.mobjAspCompatCheckBox.Location = new System.Drawing.Point(15, 19);
			this.mobjAspCompatCheckBox.Name = "mobjAspCompatCheckBox";
			this.mobjAspCompatCheckBox.Size = new System.Drawing.Size(132, 17);
			this.mobjAspCompatCheckBox.TabIndex = 0;
			this.mobjAspCompatCheckBox.Tag = "AspCompat";
			this.mobjAspCompatCheckBox.Text = "ASP Compatible Mode";
			this.mobjAspCompatCheckBox.UseVisualStyleBackColor = true;
			// 
			// GeneralAdvancedDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 396);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "GeneralAdvancedDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Advanced General Settings";
			this.Controls.SetChildIndex(this.ContentPanel, 0);
			this.ContentPanel.ResumeLayout(false);
			this.mobjTracingGroupBox.ResumeLayout(false);
			this.mobjTracingGroupBox.PerformLayout();
			this.mobjUrlGroupBox.ResumeLayout(false);
			this.mobjUrlGroupBox.PerformLayout();
			this.mobjGeneralGroupBox.ResumeLayout(false);
			this.mobjGeneralGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#endregion

		#region Vars
		
		private System.Windows.Forms.GroupBox mobjUrlGroupBox;
		private System.Windows.Forms.TextBox mobjForceDomainTextBox;
		private System.Windows.Forms.TextBox mobjForcePortTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox mobjTracingGroupBox;
		private System.Windows.Forms.ComboBox mobjSessionTracingSwitchComboBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox mobjTracingSwitchComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox mobjGeneralGroupBox;
		private System.Windows.Forms.CheckBox mobjShowClientErrorsCheckBox;
		private System.Windows.Forms.CheckBox mobjGZipCompressionCheckBox;
		private System.Windows.Forms.CheckBox mobjAspCompatCheckBox;
		private System.Windows.Forms.CheckBox mobjTracingTresholdCheckBox;
		private System.Windows.Forms.TextBox mobjForceVirtualDirectoryTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox mobjWinFormsCompatibleCheckBox;
		private System.Windows.Forms.CheckBox mobjAnimationEnabledCheckBox;
		/// <summary>
		/// Its items "None", "Redirect" and "Rewrite" are the only values Load can select and Save
		/// can write.
		/// </summary>
		private System.Windows.Forms.ComboBox mobjForceHttpsComboBox;
		private System.Windows.Forms.Label label6;
		private System.ComponentModel.IContainer components = null;

		#endregion

	}
}
