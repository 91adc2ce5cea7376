namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    partial class PropertyPageDialogBase
    {
        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }//if
            base.Dispose(disposing);
        }//method

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.mobjButtonOK = new System.Windows.Forms.Button();
            this.mobjButtonCancel = new System.Windows.Forms.Button();
            this.ContentPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel objButtonsPanel = new System.Windows.Forms.Panel();
            objButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // objButtonsPanel
            // 
            objButtonsPanel.Controls.Add(this.mobjButtonOK);
            objButtonsPanel.Controls.Add(this.mobjButtonCancel);
            objButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            objButtonsPanel.Location = new System.Drawing.Point(8, 298);
            objButtonsPanel.Name = "panel1";
            objButtonsPanel.Size = new System.Drawing.Size(382, 38);
            objButtonsPanel.TabIndex = 0;
            // 
            // mobjButtonOK
            // 
            this.mobjButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjButtonOK.Location = new System.Drawing.Point(226, 15);
            this.mobjButtonOK.Name = "mobjButtonOK";
            this.mobjButtonOK.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonOK.TabIndex = 0;
            this.mobjButtonOK.Text = "OK";
            this.mobjButtonOK.UseVisualStyleBackColor = true;
            this.mobjButtonOK.Click += new System.EventHandler(this.mobjButtonOK_Click);
            // 
            // mobjButtonCancel
            // 
            this.mobjButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mobjButtonCancel.Location = new System.Drawing.Point(307, 15);
            this.mobjButtonCancel.Name = "mobjButtonCancel";
            this.mobjButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonCancel.TabIndex = 1;
            this.mobjButtonCancel.Text = "Cancel";
            this.mobjButtonCancel.UseVisualStyleBackColor = true;
            this.mobjButtonCancel.Click += new System.EventHandler(this.mobjButtonCancel_Click);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(8, 8);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(382, 290);
            this.ContentPanel.TabIndex = 1;
            // 
            // PropertyPageDialogBase
            // 
            this.AcceptButton = this.mobjButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mobjButtonCancel;
            this.ClientSize = new System.Drawing.Size(398, 344);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(objButtonsPanel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyPageDialogBase";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Property Page Dialog";
            objButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }//method

        #endregion

        private System.Windows.Forms.Button mobjButtonOK;
        private System.Windows.Forms.Button mobjButtonCancel;

        /// <summary>
        ///   The panel hosting the dialog content.
        /// </summary>
        protected System.Windows.Forms.Panel ContentPanel;
    }//class
}//namespace
