using System;
using System.Drawing;
using System.Windows.Forms;
namespace Gizmox.VSIntegration.Dialogs
{
	partial class ChooseObjectSelectorHelperControl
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
			this.mobjLabelVersionInfo = new System.Windows.Forms.Label();
			this.mobjLabelLanguageInfo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.mobjPictureInfo = new System.Windows.Forms.PictureBox();
			this.mobjTextFilter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mobjGroupInfo = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.mobjButtonBrowse = new System.Windows.Forms.Button();
			this.mobjButtonClear = new System.Windows.Forms.Button();
			this.mobjOpenAssemblyDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.mobjPictureInfo)).BeginInit();
			this.mobjGroupInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// mobjLabelVersionInfo
			// 
			this.mobjLabelVersionInfo.Location = new System.Drawing.Point(144, 44);
			this.mobjLabelVersionInfo.Name = "mobjLabelVersionInfo";
			this.mobjLabelVersionInfo.Size = new System.Drawing.Size(281, 13);
			this.mobjLabelVersionInfo.TabIndex = 4;
			// 
			// mobjLabelLanguageInfo
			// 
			this.mobjLabelLanguageInfo.Location = new System.Drawing.Point(144, 20);
			this.mobjLabelLanguageInfo.Name = "mobjLabelLanguageInfo";
			this.mobjLabelLanguageInfo.Size = new System.Drawing.Size(281, 13);
			this.mobjLabelLanguageInfo.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(60, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(58, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Language:";
			// 
			// mobjPictureInfo
			// 
			this.mobjPictureInfo.Location = new System.Drawing.Point(13, 31);
			this.mobjPictureInfo.Name = "mobjPictureInfo";
			this.mobjPictureInfo.Size = new System.Drawing.Size(16, 16);
			this.mobjPictureInfo.TabIndex = 0;
			this.mobjPictureInfo.TabStop = false;
			// 
			// mobjTextFilter
			// 
			this.mobjTextFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjTextFilter.Location = new System.Drawing.Point(39, 7);
			this.mobjTextFilter.Name = "mobjTextFilter";
			this.mobjTextFilter.Size = new System.Drawing.Size(395, 20);
			this.mobjTextFilter.TabIndex = 9;
			this.mobjTextFilter.TextChanged += new System.EventHandler(this.mobjTextFilter_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(1, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "Filter:";
			// 
			// mobjGroupInfo
			// 
			this.mobjGroupInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjGroupInfo.Controls.Add(this.mobjLabelVersionInfo);
			this.mobjGroupInfo.Controls.Add(this.mobjLabelLanguageInfo);
			this.mobjGroupInfo.Controls.Add(this.label3);
			this.mobjGroupInfo.Controls.Add(this.label2);
			this.mobjGroupInfo.Controls.Add(this.mobjPictureInfo);
			this.mobjGroupInfo.Location = new System.Drawing.Point(3, 33);
			this.mobjGroupInfo.Name = "mobjGroupInfo";
			this.mobjGroupInfo.Size = new System.Drawing.Size(431, 63);
			this.mobjGroupInfo.TabIndex = 7;
			this.mobjGroupInfo.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(63, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(45, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Version:";
			// 
			// mobjButtonBrowse
			// 
			this.mobjButtonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjButtonBrowse.Enabled = false;
			this.mobjButtonBrowse.Location = new System.Drawing.Point(441, 39);
			this.mobjButtonBrowse.Name = "mobjButtonBrowse";
			this.mobjButtonBrowse.Size = new System.Drawing.Size(75, 23);
			this.mobjButtonBrowse.TabIndex = 6;
			this.mobjButtonBrowse.Text = "&Browse...";
			this.mobjButtonBrowse.UseVisualStyleBackColor = true;
			this.mobjButtonBrowse.Click += new System.EventHandler(this.mobjButtonBrowse_Click);
			// 
			// mobjButtonClear
			// 
			this.mobjButtonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjButtonClear.Enabled = false;
			this.mobjButtonClear.Location = new System.Drawing.Point(440, 5);
			this.mobjButtonClear.Name = "mobjButtonClear";
			this.mobjButtonClear.Size = new System.Drawing.Size(75, 23);
			this.mobjButtonClear.TabIndex = 5;
			this.mobjButtonClear.Text = "&Clear";
			this.mobjButtonClear.UseVisualStyleBackColor = true;
			this.mobjButtonClear.Click += new System.EventHandler(this.mobjButtonClear_Click);
			// 
			// mobjOpenAssemblyDialog
			// 
			this.mobjOpenAssemblyDialog.FileName = "openFileDialog1";
			this.mobjOpenAssemblyDialog.Filter = "Assembly|*.dll";
			// 
			// ChooseObjectSelectorHelperControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mobjTextFilter);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mobjGroupInfo);
			this.Controls.Add(this.mobjButtonBrowse);
			this.Controls.Add(this.mobjButtonClear);
			this.Name = "ChooseObjectSelectorHelperControl";
			this.Size = new System.Drawing.Size(515, 100);
			((System.ComponentModel.ISupportInitialize)(this.mobjPictureInfo)).EndInit();
			this.mobjGroupInfo.ResumeLayout(false);
			this.mobjGroupInfo.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private Label mobjLabelVersionInfo;
		private Label mobjLabelLanguageInfo;
		private Label label2;
		private PictureBox mobjPictureInfo;
		private TextBox mobjTextFilter;
		private Label label1;
		private GroupBox mobjGroupInfo;
		private Label label3;
		private Button mobjButtonBrowse;
		private Button mobjButtonClear;
		private OpenFileDialog mobjOpenAssemblyDialog;
	}
}
