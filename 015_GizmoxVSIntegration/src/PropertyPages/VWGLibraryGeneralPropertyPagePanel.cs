/*
 * A property page panel that sets or clears the project's ConfigFilePath property by letting the
 * user pick a folder, which is stored relative to the project folder. The read-only text box
 * mirrors the property. InitPage loads it, and the private ConfigFilePath setter writes both the
 * box and the parent page's property. The Browse and Clear handlers therefore change the value
 * only through that setter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web;

namespace Gizmox.VSIntegration.PropertyPages
{
    public class VWGLibraryGeneralPropertyPagePanel : VWGPropertyPagePanelBase
    {
        private TextBox mobjTextBoxConfigFilePath;
        private Label mobjLabelConfigFilePath;
        private Button mobjButtonBrowse;
        private FolderBrowserDialog mobjFolderBrowserDialog;
        private Button mobjButtonClear;
        private System.ComponentModel.IContainer components = null;

        public VWGLibraryGeneralPropertyPagePanel(VWGPropertyPageBase page)
            : base(page)
        {
            InitializeComponent();
        }

        public VWGLibraryGeneralPropertyPagePanel()
        {
            InitializeComponent();
        }
        protected override void InitPage()
        {
            base.InitPage();

            // This only reads the value into the box, and nothing is written back.
            mobjTextBoxConfigFilePath.Text = ConfigFilePath;
        }

        private void mobjButtonBrowse_Click(object sender, EventArgs e)
        {
            string strFolder = string.Empty;

			// An empty box, or a stored folder that no longer exists, opens the dialog at the
			// project folder. For example, "Config" under a project at "C:\Proj\" opens at
			// "C:\Proj\Config" if that folder exists. A rooted value replaces the project path in
			// Path.Combine.
			if (mobjTextBoxConfigFilePath.Text != string.Empty)
			{
                strFolder = Path.Combine(ProjectProperties.FullPath, mobjTextBoxConfigFilePath.Text);
				if (Directory.Exists(strFolder))
				{
					DirectoryInfo objDirInfo = new DirectoryInfo(strFolder);
					// FullName resolves segments such as "..\" so the dialog receives an absolute
					// path.
					strFolder = objDirInfo.FullName;
				}
				else
				{
					strFolder = ProjectProperties.FullPath;
				}
			}
			else
			{
				strFolder = ProjectProperties.FullPath;
			}

            mobjFolderBrowserDialog.SelectedPath = strFolder;
			// Cancel or an empty selection leaves the property as it was.
			if (mobjFolderBrowserDialog.ShowDialog() == DialogResult.OK && mobjFolderBrowserDialog.SelectedPath != string.Empty)
			{
				string strFilePath = GetRelativePath(mobjFolderBrowserDialog.SelectedPath);
				
				// The property is written only when the relative path differs from the one shown.
				if (strFilePath != mobjTextBoxConfigFilePath.Text)
				{
                    ConfigFilePath = strFilePath;
				}
			}
        }

        private void mobjButtonClear_Click(object sender, EventArgs e)
        {
            ConfigFilePath = string.Empty;
		}

		private string GetRelativePath(string strPath)
		{
			// For example, project "C:\Proj\" and selection "C:\Proj\Config" give "Config". URL
			// decoding turns escapes such as %20 back into spaces. A folder on another drive comes
			// back as an absolute file URI, not as a relative path.
			Uri objDirectory = new Uri(strPath);
            Uri objProjectFolder = new Uri(ProjectProperties.FullPath);
			Uri objRelUri = objProjectFolder.MakeRelativeUri(objDirectory);
			return HttpUtility.UrlDecode(objRelUri.ToString());
		}
        #region Properties

        private string ConfigFilePath
        {
            get
            {
                return ParentPropertyPage.GetPropertyString("ConfigFilePath");
            }
            set
            {
                mobjTextBoxConfigFilePath.Text = value;
                // Updating the box and the page property together keeps the display in step with
                // what is stored.
                ParentPropertyPage.SetPropertyString("ConfigFilePath", value);
            }
        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class's InitializeComponent, so only the base
            // disposal runs.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VWGLibraryGeneralPropertyPagePanel));
            this.mobjTextBoxConfigFilePath = new System.Windows.Forms.TextBox();
            this.mobjLabelConfigFilePath = new System.Windows.Forms.Label();
            this.mobjButtonBrowse = new System.Windows.Forms.Button();
            this.mobjFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.mobjButtonClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mobjImageList
            // 
            this.mobjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjImageList.ImageStream")));
            this.mobjImageList.Images.SetKeyName(0, "add");
            this.mobjImageList.Images.SetKeyName(1, "delete");
            this.mobjImageList.Images.SetKeyName(2, "edit");
            // 
            // mobjTextBoxConfigFilePath
            // 
            this.mobjTextBoxConfigFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.mobjTextBoxConfigFilePath.Location = new System.Drawing.Point(14, 37);
            this.mobjTextBoxConfigFilePath.Name = "mobjTextBoxConfigFilePath";
            this.mobjTextBoxConfigFilePath.ReadOnly = true;
            this.mobjTextBoxConfigFilePath.Size = new System.Drawing.Size(382, 20);
            this.mobjTextBoxConfigFilePath.TabIndex = 0;
            this.mobjTextBoxConfigFilePath.TabStop = false;
            // 
            // mobjLabelConfigFilePath
            // 
            this.mobjLabelConfigFilePath.AutoSize = true;
            this.mobjLabelConfigFilePath.Location = new System.Drawing.Point(11, 21);
            this.mobjLabelConfigFilePath.Name = "mobjLabelConfigFilePath";
            this.mobjLabelConfigFilePath.Size = new System.Drawing.Size(84, 13);
            this.mobjLabelConfigFilePath.TabIndex = 0;
            this.mobjLabelConfigFilePath.Text = "Config File Path:";
            // 
            // mobjButtonBrowse
            // 
            this.mobjButtonBrowse.Location = new System.Drawing.Point(402, 36);
            this.mobjButtonBrowse.Name = "mobjButtonBrowse";
            this.mobjButtonBrowse.Size = new System.Drawing.Size(42, 23);
            this.mobjButtonBrowse.TabIndex = 0;
            this.mobjButtonBrowse.Text = "Set";
            this.mobjButtonBrowse.UseVisualStyleBackColor = true;
            this.mobjButtonBrowse.Click += new System.EventHandler(this.mobjButtonBrowse_Click);
            // 
            // mobjFolderBrowserDialog
            // 
            this.mobjFolderBrowserDialog.Description = "Select config file location";
            this.mobjFolderBrowserDialog.ShowNewFolderButton = false;
            // 
            // mobjButtonClear
            // 
            this.mobjButtonClear.Location = new System.Drawing.Point(457, 36);
            this.mobjButtonClear.Name = "mobjButtonClear";
            this.mobjButtonClear.Size = new System.Drawing.Size(42, 23);
            this.mobjButtonClear.TabIndex = 1;
            this.mobjButtonClear.Text = "Clear";
            this.mobjButtonClear.UseVisualStyleBackColor = true;
            this.mobjButtonClear.Click += new System.EventHandler(this.mobjButtonClear_Click);
            // 
            // VWGLibraryGeneralPropertyPagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjButtonClear);
            this.Controls.Add(this.mobjButtonBrowse);
            this.Controls.Add(this.mobjLabelConfigFilePath);
            this.Controls.Add(this.mobjTextBoxConfigFilePath);
            this.Name = "VWGLibraryGeneralPropertyPagePanel";
            this.Size = new System.Drawing.Size(582, 352);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
