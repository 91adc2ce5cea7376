/*
 * A window that displays a serialization report file in an embedded browser and manages the folder
 * holding it. The constructor navigates to the given report path. Save zips every file directly in
 * the report's folder, and closing the form deletes that whole folder, so saving has to happen
 * before close.
 */
using Microsoft.VisualStudio.Zip;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
    public class SerializationReportForm : Form
    {
        private System.Windows.Forms.Button mobjSaveButton;
        private System.Windows.Forms.Button mobjCloseButton;
        private System.Windows.Forms.Button mobjPrintButton;
        private System.Windows.Forms.WebBrowser mobjBrowser;
        private System.Windows.Forms.SaveFileDialog mobjSaveDialog;
        private string mstrReport = null;
        private System.ComponentModel.IContainer components = null;

        public SerializationReportForm()
        {
            this.InitializeComponent();
        }

        public SerializationReportForm(string strReport)
        {
            this.InitializeComponent();
            mstrReport = strReport;
            mobjBrowser.Navigate(String.Format("file://{0}", strReport));
        }

        private void mobjPrintButton_Click(object sender, EventArgs e)
        {
            mobjBrowser.Print();
        }

        private void mobjSaveButton_Click(object sender, EventArgs e)
        {
            if (mobjSaveDialog.ShowDialog() == DialogResult.OK)
            {
                string strDirectory = Path.GetDirectoryName(mstrReport);
                List<string> lstFiles = new List<string>();
                // Only files directly in the report's folder are gathered, not subfolders, and
                // each is reduced to its bare name relative to that folder.
                foreach (string strFile in Directory.GetFiles(strDirectory))
                {
                    lstFiles.Add(Path.GetFileName(strFile));
                }
                ZipFileCompressor objCompressor = new ZipFileCompressor(mobjSaveDialog.FileName, Path.GetDirectoryName(mstrReport), lstFiles.ToArray(), true, true);

            }
        }

        private void mobjCloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Deletion is recursive. A failure, including when the form was built without a report
            // path, is shown in a message box, and the status text is reset either way.
            try
            {
                SerializationWindow.SetStatus("Deleting temporary serialization report files...");
                Directory.Delete(Path.GetDirectoryName(mstrReport), true);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
            finally
            {
                SerializationWindow.SetStatus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mobjSaveButton = new System.Windows.Forms.Button();
            this.mobjCloseButton = new System.Windows.Forms.Button();
            this.mobjPrintButton = new System.Windows.Forms.Button();
            this.mobjBrowser = new System.Windows.Forms.WebBrowser();
            this.mobjSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // mobjSaveButton
            // 
            this.mobjSaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjSaveButton.Location = new System.Drawing.Point(408, 443);
            this.mobjSaveButton.Name = "mobjSaveButton";
            this.mobjSaveButton.Size = new System.Drawing.Size(75, 23);
            this.mobjSaveButton.TabIndex = 0;
            this.mobjSaveButton.Text = "Save";
            this.mobjSaveButton.UseVisualStyleBackColor = true;
            this.mobjSaveButton.Click += new System.EventHandler(this.mobjSaveButton_Click);
            // 
            // mobjCloseButton
            // 
            this.mobjCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjCloseButton.Location = new System.Drawing.Point(489, 443);
            this.mobjCloseButton.Name = "mobjCloseButton";
            this.mobjCloseButton.Size = new System.Drawing.Size(75, 23);
            this.mobjCloseButton.TabIndex = 1;
            this.mobjCloseButton.Text = "Close";
            this.mobjCloseButton.UseVisualStyleBackColor = true;
            this.mobjCloseButton.Click += new System.EventHandler(this.mobjCloseButton_Click);
            // 
            // mobjPrintButton
            // 
            this.mobjPrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjPrintButton.Location = new System.Drawing.Point(327, 443);
            this.mobjPrintButton.Name = "mobjPrintButton";
            this.mobjPrintButton.Size = new System.Drawing.Size(75, 23);
            this.mobjPrintButton.TabIndex = 2;
            this.mobjPrintButton.Text = "Print";
            this.mobjPrintButton.UseVisualStyleBackColor = true;
            this.mobjPrintButton.Click += new System.EventHandler(this.mobjPrintButton_Click);
            // 
            // mobjBrowser
            // 
            this.mobjBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjBrowser.Location = new System.Drawing.Point(12, 12);
            this.mobjBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.mobjBrowser.Name = "mobjBrowser";
            this.mobjBrowser.Size = new System.Drawing.Size(552, 425);
            this.mobjBrowser.TabIndex = 3;
            // 
            // mobjSaveDialog
            // 
            this.mobjSaveDialog.DefaultExt = "zip";
            this.mobjSaveDialog.Title = "Choose location to save report";
            // 
            // SerializationReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 478);
            this.Controls.Add(this.mobjBrowser);
            this.Controls.Add(this.mobjPrintButton);
            this.Controls.Add(this.mobjCloseButton);
            this.Controls.Add(this.mobjSaveButton);
            this.Name = "SerializationReportForm";
            this.Text = "Serialization Explorer Report";
            this.ResumeLayout(false);

        }
    }
}
