namespace Gizmox.VSIntegration.PropertyPages
{
    public class VWGDeploymentPropertyPagePanel : VWGPropertyPagePanelBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Designed Created Methods

        /// <summary>
        /// A default constructor initializes the form.
        /// </summary>
        public VWGDeploymentPropertyPagePanel()
        {
            this.InitializeComponent();
            this.InitializePanels();
        }

        /// <summary>
        /// Ctor which gets the owner page
        /// </summary>
        /// <param name="objPage"></param>
        public VWGDeploymentPropertyPagePanel(VWGPropertyPageBase objPage)
            : base(objPage)
        {
            this.InitializeComponent();
            this.InitializePanels();
        }

        /// <summary>
        /// Initializes panel views based on registry information
        /// </summary>
        private void InitializePanels()
        {
            // Check if SL is installed
            Microsoft.Win32.RegistryKey objRegkey= null;
            objRegkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Gizmox\Visual WebGui\Silverlight 4.0\");

            // Set text of silverllight
            if (objRegkey == null)
            {
                extendedCheckBox2.Text = "Silverlight (GPL - not installed)";
                mobjPanelSilverlight.Enabled = false;                               
            }

            // Set WF as false always
            this.mobjPanelWinForm.Enabled = false;
        }
        #endregion


        protected override void  ApplyNotificationHelper()
        {
        }

        // opens the silverlight advanced dialog
        private void mobjButtonSilverlightAdvanced_Click(object sender, System.EventArgs e)
        {           
            Gizmox.VSIntegration.PropertyPages.Dialogs.SilverlightPackagerDialog packagerDialog = new Gizmox.VSIntegration.PropertyPages.Dialogs.SilverlightPackagerDialog();
            packagerDialog.Load(this);
            packagerDialog.ShowDialog(this);
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

 

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VWGDeploymentPropertyPagePanel));
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.extendedCheckBox1 = new Gizmox.VSIntegration.Controls.ExtendedCheckBox();
            this.extendedCheckBox2 = new Gizmox.VSIntegration.Controls.ExtendedCheckBox();
            this.mobjButtonSilverlightAdvanced = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mobjPanelStandard = new System.Windows.Forms.Panel();
            this.mobjPanelSilverlight = new System.Windows.Forms.Panel();
            this.mobjPanelWinForm = new System.Windows.Forms.Panel();
            this.extendedCheckBox3 = new Gizmox.VSIntegration.Controls.ExtendedCheckBox();
            this.mobjPanelStandard.SuspendLayout();
            this.mobjPanelSilverlight.SuspendLayout();
            this.mobjPanelWinForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjImageList
            // 
            this.mobjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjImageList.ImageStream")));
            this.mobjImageList.Images.SetKeyName(0, "add");
            this.mobjImageList.Images.SetKeyName(1, "delete");
            this.mobjImageList.Images.SetKeyName(2, "edit");
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(121, 28);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(237, 20);
            this.textBox5.TabIndex = 22;
            this.textBox5.Tag = "Extension";
            this.textBox5.Text = "[StandardExtension]";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(121, 39);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(237, 20);
            this.textBox4.TabIndex = 21;
            this.textBox4.Tag = "SilverlightExtension";
            this.textBox4.Text = "[SilverlightExtension]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Extension:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Extension:";
            // 
            // extendedCheckBox1
            // 
            this.extendedCheckBox1.CheckBoxTag = "StandardEnabled";
            this.extendedCheckBox1.Location = new System.Drawing.Point(3, 3);
            this.extendedCheckBox1.Name = "extendedCheckBox1";
            this.extendedCheckBox1.Size = new System.Drawing.Size(590, 19);
            this.extendedCheckBox1.TabIndex = 23;
            this.extendedCheckBox1.Text = "Standard (DHTML)";
            // 
            // extendedCheckBox2
            // 
            this.extendedCheckBox2.CheckBoxTag = "SilverlightEnabled";
            this.extendedCheckBox2.Location = new System.Drawing.Point(3, 12);
            this.extendedCheckBox2.Name = "extendedCheckBox2";
            this.extendedCheckBox2.Size = new System.Drawing.Size(590, 18);
            this.extendedCheckBox2.TabIndex = 24;
            this.extendedCheckBox2.Text = "Silverlight (GPL)";
            // 
            // mobjButtonSilverlightAdvanced
            // 
            this.mobjButtonSilverlightAdvanced.Location = new System.Drawing.Point(518, 108);
            this.mobjButtonSilverlightAdvanced.Name = "mobjButtonSilverlightAdvanced";
            this.mobjButtonSilverlightAdvanced.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonSilverlightAdvanced.TabIndex = 26;
            this.mobjButtonSilverlightAdvanced.Text = "A&dvanced";
            this.mobjButtonSilverlightAdvanced.UseVisualStyleBackColor = true;
            this.mobjButtonSilverlightAdvanced.Click += new System.EventHandler(this.mobjButtonSilverlightAdvanced_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(121, 75);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(237, 20);
            this.textBox1.TabIndex = 28;
            this.textBox1.Tag = "SilverlightRuntimeVersion";
            this.textBox1.Text = "[SilverlightRuntimeVersion]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "Runtime version:";
            // 
            // mobjPanelStandard
            // 
            this.mobjPanelStandard.Controls.Add(this.extendedCheckBox1);
            this.mobjPanelStandard.Controls.Add(this.textBox5);
            this.mobjPanelStandard.Controls.Add(this.label4);
            this.mobjPanelStandard.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjPanelStandard.Location = new System.Drawing.Point(0, 0);
            this.mobjPanelStandard.Name = "mobjPanelStandard";
            this.mobjPanelStandard.Size = new System.Drawing.Size(952, 77);
            this.mobjPanelStandard.TabIndex = 29;
            // 
            // mobjPanelSilverlight
            // 
            this.mobjPanelSilverlight.Controls.Add(this.textBox1);
            this.mobjPanelSilverlight.Controls.Add(this.label1);
            this.mobjPanelSilverlight.Controls.Add(this.extendedCheckBox2);
            this.mobjPanelSilverlight.Controls.Add(this.textBox4);
            this.mobjPanelSilverlight.Controls.Add(this.label3);
            this.mobjPanelSilverlight.Controls.Add(this.mobjButtonSilverlightAdvanced);
            this.mobjPanelSilverlight.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjPanelSilverlight.Location = new System.Drawing.Point(0, 77);
            this.mobjPanelSilverlight.Name = "mobjPanelSilverlight";
            this.mobjPanelSilverlight.Size = new System.Drawing.Size(952, 146);
            this.mobjPanelSilverlight.TabIndex = 30;
            // 
            // mobjPanelWinForm
            // 
            this.mobjPanelWinForm.Controls.Add(this.extendedCheckBox3);
            this.mobjPanelWinForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjPanelWinForm.Location = new System.Drawing.Point(0, 223);
            this.mobjPanelWinForm.Name = "mobjPanelWinForm";
            this.mobjPanelWinForm.Size = new System.Drawing.Size(952, 460);
            this.mobjPanelWinForm.TabIndex = 32;
            // 
            // extendedCheckBox3
            // 
            this.extendedCheckBox3.CheckBoxTag = "";
            this.extendedCheckBox3.Location = new System.Drawing.Point(3, 12);
            this.extendedCheckBox3.Name = "extendedCheckBox3";
            this.extendedCheckBox3.Size = new System.Drawing.Size(590, 19);
            this.extendedCheckBox3.TabIndex = 26;
            this.extendedCheckBox3.Text = "WinForms";
            // 
            // VWGDeploymentPropertyPagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjPanelWinForm);
            this.Controls.Add(this.mobjPanelSilverlight);
            this.Controls.Add(this.mobjPanelStandard);
            this.Name = "VWGDeploymentPropertyPagePanel";
            this.Size = new System.Drawing.Size(952, 683);
            this.mobjPanelStandard.ResumeLayout(false);
            this.mobjPanelStandard.PerformLayout();
            this.mobjPanelSilverlight.ResumeLayout(false);
            this.mobjPanelSilverlight.PerformLayout();
            this.mobjPanelWinForm.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private Controls.ExtendedCheckBox extendedCheckBox1;
        private Controls.ExtendedCheckBox extendedCheckBox2;
        private System.Windows.Forms.Button mobjButtonSilverlightAdvanced;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel mobjPanelStandard;
        private System.Windows.Forms.Panel mobjPanelSilverlight;
        private System.Windows.Forms.Panel mobjPanelWinForm;
        private Controls.ExtendedCheckBox extendedCheckBox3;
        #endregion
    }
}
