namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    partial class SilverlightPackagerDialog
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList mobjIconsList;
        private Controls.ExtendedListView mobjPackagesList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button mobjButtonRename;
        private System.Windows.Forms.Button mobjButtonAdd;
        private System.Windows.Forms.Button mobjButtonMove;
        private System.Windows.Forms.Button mobjButtonResolve;
        private Controls.AssemblyBrowseDialog mobjAssemblyBrowseDialog;
        private System.Windows.Forms.Button mobjButtonRemove;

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
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ColumnHeader colName;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SilverlightPackagerDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.mobjIconsList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.mobjButtonRemove = new System.Windows.Forms.Button();
            this.mobjButtonRename = new System.Windows.Forms.Button();
            this.mobjButtonAdd = new System.Windows.Forms.Button();
            this.mobjButtonMove = new System.Windows.Forms.Button();
            this.mobjButtonResolve = new System.Windows.Forms.Button();
            this.mobjPackagesList = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.mobjAssemblyBrowseDialog = new Gizmox.VSIntegration.Controls.AssemblyBrowseDialog();
            colName = new System.Windows.Forms.ColumnHeader();
            ContentPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            ContentPanel.Controls.Add(this.mobjPackagesList);
            ContentPanel.Controls.Add(this.panel1);
            ContentPanel.Controls.Add(this.label1);
            // 
            // colName
            // 
            colName.Tag = "Name";
            colName.Text = "";
            colName.Width = 510;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(382, 23);
            this.label1.TabIndex = 10;
            this.label1.Text = "Silverlight Client Packages:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjIconsList
            // 
            this.mobjIconsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjIconsList.ImageStream")));
            this.mobjIconsList.TransparentColor = System.Drawing.Color.Transparent;
            this.mobjIconsList.Images.SetKeyName(0, "project");
            this.mobjIconsList.Images.SetKeyName(1, "package");
            this.mobjIconsList.Images.SetKeyName(2, "primary_package");
            this.mobjIconsList.Images.SetKeyName(3, "assembly_with_alert");
            this.mobjIconsList.Images.SetKeyName(4, "assembly");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.mobjButtonRemove);
            this.panel1.Controls.Add(this.mobjButtonRename);
            this.panel1.Controls.Add(this.mobjButtonAdd);
            this.panel1.Controls.Add(this.mobjButtonMove);
            this.panel1.Controls.Add(this.mobjButtonResolve);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(298, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(84, 267);
            this.panel1.TabIndex = 13;
            // 
            // mobjButtonRemove
            // 
            this.mobjButtonRemove.Enabled = false;
            this.mobjButtonRemove.Location = new System.Drawing.Point(4, 27);
            this.mobjButtonRemove.Name = "mobjButtonRemove";
            this.mobjButtonRemove.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonRemove.TabIndex = 7;
            this.mobjButtonRemove.Text = "&Remove";
            this.mobjButtonRemove.UseVisualStyleBackColor = true;
            this.mobjButtonRemove.Click += new System.EventHandler(this.mobjButtonRemove_Click);
            // 
            // mobjButtonRename
            // 
            this.mobjButtonRename.Enabled = false;
            this.mobjButtonRename.Location = new System.Drawing.Point(5, 53);
            this.mobjButtonRename.Name = "mobjButtonRename";
            this.mobjButtonRename.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonRename.TabIndex = 6;
            this.mobjButtonRename.Text = "R&ename";
            this.mobjButtonRename.UseVisualStyleBackColor = true;
            this.mobjButtonRename.Click += new System.EventHandler(this.mobjButtonRename_Click);
            // 
            // mobjButtonAdd
            // 
            this.mobjButtonAdd.Enabled = false;
            this.mobjButtonAdd.Location = new System.Drawing.Point(5, 0);
            this.mobjButtonAdd.Name = "mobjButtonAdd";
            this.mobjButtonAdd.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonAdd.TabIndex = 5;
            this.mobjButtonAdd.Text = "&Add";
            this.mobjButtonAdd.UseVisualStyleBackColor = true;
            this.mobjButtonAdd.Click += new System.EventHandler(this.mobjButtonAdd_Click);
            // 
            // mobjButtonMove
            // 
            this.mobjButtonMove.Enabled = false;
            this.mobjButtonMove.Location = new System.Drawing.Point(5, 80);
            this.mobjButtonMove.Name = "mobjButtonMove";
            this.mobjButtonMove.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonMove.TabIndex = 4;
            this.mobjButtonMove.Text = "&Move";
            this.mobjButtonMove.UseVisualStyleBackColor = true;
            this.mobjButtonMove.Click += new System.EventHandler(this.mobjButtonMove_Click);
            // 
            // mobjButtonResolve
            // 
            this.mobjButtonResolve.Enabled = false;
            this.mobjButtonResolve.Location = new System.Drawing.Point(5, 107);
            this.mobjButtonResolve.Name = "mobjButtonResolve";
            this.mobjButtonResolve.Size = new System.Drawing.Size(75, 23);
            this.mobjButtonResolve.TabIndex = 3;
            this.mobjButtonResolve.Text = "Re&solve";
            this.mobjButtonResolve.UseVisualStyleBackColor = true;
            this.mobjButtonResolve.Click += new System.EventHandler(this.mobjButtonResolve_Click);
            // 
            // mobjPackagesList
            // 
            this.mobjPackagesList.AllowColumnReorder = true;
            this.mobjPackagesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            colName});
            this.mobjPackagesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjPackagesList.FullRowSelect = true;
            this.mobjPackagesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.mobjPackagesList.HideSelection = false;
            this.mobjPackagesList.ImageKeyMember = "Icon";
            this.mobjPackagesList.IndentMember = "Indent";
            this.mobjPackagesList.LabelEdit = true;
            this.mobjPackagesList.Location = new System.Drawing.Point(0, 23);
            this.mobjPackagesList.Name = "mobjPackagesList";
            this.mobjPackagesList.ShowItemToolTips = true;
            this.mobjPackagesList.Size = new System.Drawing.Size(298, 267);
            this.mobjPackagesList.SmallImageList = this.mobjIconsList;
            this.mobjPackagesList.TabIndex = 14;
            this.mobjPackagesList.Tag = "SilverlightElements";
            this.mobjPackagesList.UseCompatibleStateImageBehavior = false;
            this.mobjPackagesList.UseVirtualList = false;
            this.mobjPackagesList.View = System.Windows.Forms.View.Details;
            this.mobjPackagesList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.mobjPackagesList_AfterLabelEdit);
            this.mobjPackagesList.SelectedIndexChanged += new System.EventHandler(this.mobjPackagesList_SelectedIndexChanged);
            this.mobjPackagesList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.mobjPackagesList_BeforeLabelEdit);
            // 
            // mobjAssemblyBrowseDialog
            // 
            this.mobjAssemblyBrowseDialog.Multiselect = false;
            this.mobjAssemblyBrowseDialog.ResolveMode = true;
            // 
            // SilverlightPackagerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 344);
            this.Name = "SilverlightPackagerDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Silverlight Packager Dialog";
            this.Controls.SetChildIndex(ContentPanel, 0);
            ContentPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
