namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    partial class ApplicationAdvancedDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationAdvancedDialog));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.mobjGenertalTabPage = new System.Windows.Forms.TabPage();
            this.mobjApplicationTypeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.mobjApplicationTypeButton = new System.Windows.Forms.Button();
            this.mobjApplicationTypeTextBox = new System.Windows.Forms.TextBox();
            this.mobjForceSSLLabel = new System.Windows.Forms.Label();
            this.mobjStatelessLabel = new System.Windows.Forms.Label();
            this.mobjCodeLabel = new System.Windows.Forms.Label();
            this.mobjCodeNameLabel = new System.Windows.Forms.Label();
            this.mobjCodeNameTextBox = new System.Windows.Forms.TextBox();
            this.mobjForceSSLCheckBox = new System.Windows.Forms.CheckBox();
            this.mobjStatelessCheckBox = new System.Windows.Forms.CheckBox();
            this.mobjAuthenticationTabPage = new System.Windows.Forms.TabPage();
            this.mobjNoneLabel = new System.Windows.Forms.Label();
            this.mobjNoneRadioButton = new System.Windows.Forms.RadioButton();
            this.mobjCustomLabel = new System.Windows.Forms.Label();
            this.mobjDefaultLabel = new System.Windows.Forms.Label();
            this.mobjAuthenticationPanel = new System.Windows.Forms.Panel();
            this.mobjAuthenticationBrowseButton = new System.Windows.Forms.Button();
            this.mobjAuthenticationTypeTextBox = new System.Windows.Forms.TextBox();
            this.mobjCustomRadioButton = new System.Windows.Forms.RadioButton();
            this.mobjDefaultRadioButton = new System.Windows.Forms.RadioButton();
            this.mobjMetaDataTabPage = new System.Windows.Forms.TabPage();
            this.mobjMetaDataManager = new Gizmox.VSIntegration.Controls.MetaDataManager();
            this.label1 = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.mobjGenertalTabPage.SuspendLayout();
            this.mobjAuthenticationTabPage.SuspendLayout();
            this.mobjAuthenticationPanel.SuspendLayout();
            this.mobjMetaDataTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.tabControl1);
            this.ContentPanel.Size = new System.Drawing.Size(456, 351);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.mobjGenertalTabPage);
            this.tabControl1.Controls.Add(this.mobjAuthenticationTabPage);
            this.tabControl1.Controls.Add(this.mobjMetaDataTabPage);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(451, 348);
            this.tabControl1.TabIndex = 4;
            // 
            // mobjGenertalTabPage
            // 
            this.mobjGenertalTabPage.Controls.Add(this.mobjApplicationTypeLabel);
            this.mobjGenertalTabPage.Controls.Add(this.label2);
            this.mobjGenertalTabPage.Controls.Add(this.mobjApplicationTypeButton);
            this.mobjGenertalTabPage.Controls.Add(this.mobjApplicationTypeTextBox);
            this.mobjGenertalTabPage.Controls.Add(this.mobjForceSSLLabel);
            this.mobjGenertalTabPage.Controls.Add(this.mobjStatelessLabel);
            this.mobjGenertalTabPage.Controls.Add(this.mobjCodeLabel);
            this.mobjGenertalTabPage.Controls.Add(this.mobjCodeNameLabel);
            this.mobjGenertalTabPage.Controls.Add(this.mobjCodeNameTextBox);
            this.mobjGenertalTabPage.Controls.Add(this.mobjForceSSLCheckBox);
            this.mobjGenertalTabPage.Controls.Add(this.mobjStatelessCheckBox);
            this.mobjGenertalTabPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjGenertalTabPage.Location = new System.Drawing.Point(4, 22);
            this.mobjGenertalTabPage.Name = "mobjGenertalTabPage";
            this.mobjGenertalTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.mobjGenertalTabPage.Size = new System.Drawing.Size(443, 322);
            this.mobjGenertalTabPage.TabIndex = 0;
            this.mobjGenertalTabPage.Text = "General";
            this.mobjGenertalTabPage.UseVisualStyleBackColor = true;
            // 
            // mobjApplicationTypeLabel
            // 
            this.mobjApplicationTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjApplicationTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjApplicationTypeLabel.Location = new System.Drawing.Point(6, 152);
            this.mobjApplicationTypeLabel.Name = "mobjApplicationTypeLabel";
            this.mobjApplicationTypeLabel.Size = new System.Drawing.Size(420, 38);
            this.mobjApplicationTypeLabel.TabIndex = 45;
            this.mobjApplicationTypeLabel.Text = "Configure the mapped form that will be launched when the current application is a" +
                "ccessed. ";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 20);
            this.label2.TabIndex = 44;
            this.label2.Text = "Type:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjApplicationTypeButton
            // 
            this.mobjApplicationTypeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjApplicationTypeButton.Location = new System.Drawing.Point(389, 129);
            this.mobjApplicationTypeButton.Name = "mobjApplicationTypeButton";
            this.mobjApplicationTypeButton.Size = new System.Drawing.Size(37, 20);
            this.mobjApplicationTypeButton.TabIndex = 43;
            this.mobjApplicationTypeButton.Text = "&...";
            this.mobjApplicationTypeButton.UseVisualStyleBackColor = true;
            this.mobjApplicationTypeButton.Click += new System.EventHandler(this.mobjApplicationTypeButton_Click);
            // 
            // mobjApplicationTypeTextBox
            // 
            this.mobjApplicationTypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjApplicationTypeTextBox.BackColor = System.Drawing.Color.White;
            this.mobjApplicationTypeTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjApplicationTypeTextBox.Location = new System.Drawing.Point(9, 129);
            this.mobjApplicationTypeTextBox.Name = "mobjApplicationTypeTextBox";
            this.mobjApplicationTypeTextBox.ReadOnly = true;
            this.mobjApplicationTypeTextBox.Size = new System.Drawing.Size(374, 20);
            this.mobjApplicationTypeTextBox.TabIndex = 42;
            this.mobjApplicationTypeTextBox.Tag = "";
            // 
            // mobjForceSSLLabel
            // 
            this.mobjForceSSLLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjForceSSLLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjForceSSLLabel.Location = new System.Drawing.Point(26, 277);
            this.mobjForceSSLLabel.Name = "mobjForceSSLLabel";
            this.mobjForceSSLLabel.Size = new System.Drawing.Size(397, 50);
            this.mobjForceSSLLabel.TabIndex = 41;
            this.mobjForceSSLLabel.Text = "Enable this option in order to force the application to be accessed using SSL (vi" +
                "a HTTPS).";
            // 
            // mobjStatelessLabel
            // 
            this.mobjStatelessLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjStatelessLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjStatelessLabel.Location = new System.Drawing.Point(26, 213);
            this.mobjStatelessLabel.Name = "mobjStatelessLabel";
            this.mobjStatelessLabel.Size = new System.Drawing.Size(400, 45);
            this.mobjStatelessLabel.TabIndex = 40;
            this.mobjStatelessLabel.Text = "Enable this option in order to force the application state to be cleared when pag" +
                "e is reloaded (occurs when clicking refresh / F5 or leaving the page).";
            // 
            // mobjCodeLabel
            // 
            this.mobjCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjCodeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjCodeLabel.Location = new System.Drawing.Point(6, 47);
            this.mobjCodeLabel.Name = "mobjCodeLabel";
            this.mobjCodeLabel.Size = new System.Drawing.Size(420, 59);
            this.mobjCodeLabel.TabIndex = 39;
            this.mobjCodeLabel.Text = resources.GetString("mobjCodeLabel.Text");
            // 
            // mobjCodeNameLabel
            // 
            this.mobjCodeNameLabel.Location = new System.Drawing.Point(6, 3);
            this.mobjCodeNameLabel.Name = "mobjCodeNameLabel";
            this.mobjCodeNameLabel.Size = new System.Drawing.Size(44, 20);
            this.mobjCodeNameLabel.TabIndex = 38;
            this.mobjCodeNameLabel.Text = "Code:";
            this.mobjCodeNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjCodeNameTextBox
            // 
            this.mobjCodeNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjCodeNameTextBox.BackColor = System.Drawing.Color.White;
            this.mobjCodeNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjCodeNameTextBox.Location = new System.Drawing.Point(9, 24);
            this.mobjCodeNameTextBox.Name = "mobjCodeNameTextBox";
            this.mobjCodeNameTextBox.Size = new System.Drawing.Size(417, 20);
            this.mobjCodeNameTextBox.TabIndex = 37;
            this.mobjCodeNameTextBox.Tag = "";
            // 
            // mobjForceSSLCheckBox
            // 
            this.mobjForceSSLCheckBox.Location = new System.Drawing.Point(6, 257);
            this.mobjForceSSLCheckBox.Name = "mobjForceSSLCheckBox";
            this.mobjForceSSLCheckBox.Size = new System.Drawing.Size(103, 17);
            this.mobjForceSSLCheckBox.TabIndex = 36;
            this.mobjForceSSLCheckBox.Tag = "";
            this.mobjForceSSLCheckBox.Text = "ForceSSL Mode";
            this.mobjForceSSLCheckBox.UseVisualStyleBackColor = true;
            // 
            // mobjStatelessCheckBox
            // 
            this.mobjStatelessCheckBox.Location = new System.Drawing.Point(9, 193);
            this.mobjStatelessCheckBox.Name = "mobjStatelessCheckBox";
            this.mobjStatelessCheckBox.Size = new System.Drawing.Size(99, 17);
            this.mobjStatelessCheckBox.TabIndex = 35;
            this.mobjStatelessCheckBox.Tag = "";
            this.mobjStatelessCheckBox.Text = "Stateless Mode";
            this.mobjStatelessCheckBox.UseVisualStyleBackColor = true;
            // 
            // mobjAuthenticationTabPage
            // 
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjNoneLabel);
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjNoneRadioButton);
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjCustomLabel);
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjDefaultLabel);
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjAuthenticationPanel);
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjCustomRadioButton);
            this.mobjAuthenticationTabPage.Controls.Add(this.mobjDefaultRadioButton);
            this.mobjAuthenticationTabPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjAuthenticationTabPage.Location = new System.Drawing.Point(4, 22);
            this.mobjAuthenticationTabPage.Name = "mobjAuthenticationTabPage";
            this.mobjAuthenticationTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.mobjAuthenticationTabPage.Size = new System.Drawing.Size(443, 322);
            this.mobjAuthenticationTabPage.TabIndex = 1;
            this.mobjAuthenticationTabPage.Text = "Authentication";
            this.mobjAuthenticationTabPage.UseVisualStyleBackColor = true;
            // 
            // mobjNoneLabel
            // 
            this.mobjNoneLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjNoneLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjNoneLabel.Location = new System.Drawing.Point(34, 99);
            this.mobjNoneLabel.Name = "mobjNoneLabel";
            this.mobjNoneLabel.Size = new System.Drawing.Size(393, 38);
            this.mobjNoneLabel.TabIndex = 41;
            this.mobjNoneLabel.Text = "Select this option in order to define an application that will not require form a" +
                "uthentication.";
            // 
            // mobjNoneRadioButton
            // 
            this.mobjNoneRadioButton.AutoSize = true;
            this.mobjNoneRadioButton.Location = new System.Drawing.Point(18, 79);
            this.mobjNoneRadioButton.Name = "mobjNoneRadioButton";
            this.mobjNoneRadioButton.Size = new System.Drawing.Size(55, 17);
            this.mobjNoneRadioButton.TabIndex = 40;
            this.mobjNoneRadioButton.Text = "None";
            this.mobjNoneRadioButton.UseVisualStyleBackColor = true;
            this.mobjNoneRadioButton.CheckedChanged += new System.EventHandler(this.mobjRadioButton_CheckedChanged);
            // 
            // mobjCustomLabel
            // 
            this.mobjCustomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjCustomLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjCustomLabel.Location = new System.Drawing.Point(34, 158);
            this.mobjCustomLabel.Name = "mobjCustomLabel";
            this.mobjCustomLabel.Size = new System.Drawing.Size(393, 38);
            this.mobjCustomLabel.TabIndex = 39;
            this.mobjCustomLabel.Text = "Select this option in order to define an application that uses a specific authent" +
                "ication form (configured below)";
            // 
            // mobjDefaultLabel
            // 
            this.mobjDefaultLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjDefaultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjDefaultLabel.Location = new System.Drawing.Point(34, 36);
            this.mobjDefaultLabel.Name = "mobjDefaultLabel";
            this.mobjDefaultLabel.Size = new System.Drawing.Size(393, 38);
            this.mobjDefaultLabel.TabIndex = 38;
            this.mobjDefaultLabel.Text = "Select this option in order to define an application that uses the global config" +
                "ured authentication (configured in the authentication section).";
            // 
            // mobjAuthenticationPanel
            // 
            this.mobjAuthenticationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjAuthenticationPanel.Controls.Add(this.mobjAuthenticationBrowseButton);
            this.mobjAuthenticationPanel.Controls.Add(this.mobjAuthenticationTypeTextBox);
            this.mobjAuthenticationPanel.Enabled = false;
            this.mobjAuthenticationPanel.Location = new System.Drawing.Point(37, 199);
            this.mobjAuthenticationPanel.Name = "mobjAuthenticationPanel";
            this.mobjAuthenticationPanel.Size = new System.Drawing.Size(390, 27);
            this.mobjAuthenticationPanel.TabIndex = 36;
            // 
            // mobjAuthenticationBrowseButton
            // 
            this.mobjAuthenticationBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjAuthenticationBrowseButton.Location = new System.Drawing.Point(351, 3);
            this.mobjAuthenticationBrowseButton.Name = "mobjAuthenticationBrowseButton";
            this.mobjAuthenticationBrowseButton.Size = new System.Drawing.Size(36, 20);
            this.mobjAuthenticationBrowseButton.TabIndex = 33;
            this.mobjAuthenticationBrowseButton.Text = "&...";
            this.mobjAuthenticationBrowseButton.UseVisualStyleBackColor = true;
            this.mobjAuthenticationBrowseButton.Click += new System.EventHandler(this.mobjAuthenticationBrowseButton_Click);
            // 
            // mobjAuthenticationTypeTextBox
            // 
            this.mobjAuthenticationTypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjAuthenticationTypeTextBox.BackColor = System.Drawing.Color.White;
            this.mobjAuthenticationTypeTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjAuthenticationTypeTextBox.Location = new System.Drawing.Point(3, 3);
            this.mobjAuthenticationTypeTextBox.Name = "mobjAuthenticationTypeTextBox";
            this.mobjAuthenticationTypeTextBox.ReadOnly = true;
            this.mobjAuthenticationTypeTextBox.Size = new System.Drawing.Size(342, 20);
            this.mobjAuthenticationTypeTextBox.TabIndex = 32;
            this.mobjAuthenticationTypeTextBox.Tag = "";
            // 
            // mobjCustomRadioButton
            // 
            this.mobjCustomRadioButton.AutoSize = true;
            this.mobjCustomRadioButton.Location = new System.Drawing.Point(18, 138);
            this.mobjCustomRadioButton.Name = "mobjCustomRadioButton";
            this.mobjCustomRadioButton.Size = new System.Drawing.Size(66, 17);
            this.mobjCustomRadioButton.TabIndex = 35;
            this.mobjCustomRadioButton.Text = "Custom";
            this.mobjCustomRadioButton.UseVisualStyleBackColor = true;
            this.mobjCustomRadioButton.CheckedChanged += new System.EventHandler(this.mobjRadioButton_CheckedChanged);
            // 
            // mobjDefaultRadioButton
            // 
            this.mobjDefaultRadioButton.AutoSize = true;
            this.mobjDefaultRadioButton.Checked = true;
            this.mobjDefaultRadioButton.Location = new System.Drawing.Point(18, 16);
            this.mobjDefaultRadioButton.Name = "mobjDefaultRadioButton";
            this.mobjDefaultRadioButton.Size = new System.Drawing.Size(66, 17);
            this.mobjDefaultRadioButton.TabIndex = 34;
            this.mobjDefaultRadioButton.TabStop = true;
            this.mobjDefaultRadioButton.Text = "Default";
            this.mobjDefaultRadioButton.UseVisualStyleBackColor = true;
            this.mobjDefaultRadioButton.CheckedChanged += new System.EventHandler(this.mobjRadioButton_CheckedChanged);
            // 
            // mobjMetaDataTabPage
            // 
            this.mobjMetaDataTabPage.Controls.Add(this.mobjMetaDataManager);
            this.mobjMetaDataTabPage.Controls.Add(this.label1);
            this.mobjMetaDataTabPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjMetaDataTabPage.Location = new System.Drawing.Point(4, 22);
            this.mobjMetaDataTabPage.Name = "mobjMetaDataTabPage";
            this.mobjMetaDataTabPage.Padding = new System.Windows.Forms.Padding(5);
            this.mobjMetaDataTabPage.Size = new System.Drawing.Size(369, 261);
            this.mobjMetaDataTabPage.TabIndex = 2;
            this.mobjMetaDataTabPage.Text = "Meta Data";
            this.mobjMetaDataTabPage.UseVisualStyleBackColor = true;
            // 
            // mobjMetaDataManager
            // 
            this.mobjMetaDataManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjMetaDataManager.Location = new System.Drawing.Point(5, 49);
            this.mobjMetaDataManager.Name = "mobjMetaDataManager";
            this.mobjMetaDataManager.Size = new System.Drawing.Size(359, 207);
            this.mobjMetaDataManager.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Margin = new System.Windows.Forms.Padding(5);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(5);
            this.label1.Size = new System.Drawing.Size(359, 44);
            this.label1.TabIndex = 11;
            this.label1.Text = "Configure here metadata tags that will be added to the html code of the applicati" +
                "on (such as keywords, description etc).";
            // 
            // ApplicationAdvancedDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 405);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ApplicationAdvancedDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application Advanced Settings";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.mobjGenertalTabPage.ResumeLayout(false);
            this.mobjGenertalTabPage.PerformLayout();
            this.mobjAuthenticationTabPage.ResumeLayout(false);
            this.mobjAuthenticationTabPage.PerformLayout();
            this.mobjAuthenticationPanel.ResumeLayout(false);
            this.mobjAuthenticationPanel.PerformLayout();
            this.mobjMetaDataTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage mobjGenertalTabPage;
        private System.Windows.Forms.Label mobjCodeNameLabel;
        private System.Windows.Forms.TextBox mobjCodeNameTextBox;
        private System.Windows.Forms.CheckBox mobjForceSSLCheckBox;
        private System.Windows.Forms.CheckBox mobjStatelessCheckBox;
        private System.Windows.Forms.TabPage mobjAuthenticationTabPage;
        private System.Windows.Forms.Panel mobjAuthenticationPanel;
        private System.Windows.Forms.Button mobjAuthenticationBrowseButton;
        private System.Windows.Forms.TextBox mobjAuthenticationTypeTextBox;
        private System.Windows.Forms.RadioButton mobjCustomRadioButton;
        private System.Windows.Forms.RadioButton mobjDefaultRadioButton;
        private System.Windows.Forms.TabPage mobjMetaDataTabPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label mobjCustomLabel;
        private System.Windows.Forms.Label mobjDefaultLabel;
        private System.Windows.Forms.Label mobjForceSSLLabel;
        private System.Windows.Forms.Label mobjStatelessLabel;
        private System.Windows.Forms.Label mobjCodeLabel;
        private System.Windows.Forms.Label mobjApplicationTypeLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button mobjApplicationTypeButton;
        private System.Windows.Forms.TextBox mobjApplicationTypeTextBox;
        private System.Windows.Forms.Label mobjNoneLabel;
        private System.Windows.Forms.RadioButton mobjNoneRadioButton;
        private VSIntegration.Controls.MetaDataManager mobjMetaDataManager;
    }
}
