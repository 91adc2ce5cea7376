/*
 * Shows a one-column, single-select list with icons under a prompt that asks which package the
 * selected assemblies should move to, and returns the chosen row through SelectedObject. Each
 * row's icon is taken from its "Icon" member and looked up by key in mobjIconsList, which holds
 * project, package, primary package and assembly images, each with an alert variant. Nothing in
 * this class adds rows to the list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gizmox.VSIntegration.Controls;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
	public class ExistingPackagesDialog : PropertyPageDialogBase
	{
		#region Ctor & Methods

		public ExistingPackagesDialog() : base()
		{
			InitializeComponent();
		}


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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ColumnHeader objColumnHeader;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExistingPackagesDialog));
			this.PackagesListView = new ExtendedListView();
            this.mobjIconsList = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
            objColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
			// 
			// ContentPanel
			// 
			this.ContentPanel.Controls.Add(this.PackagesListView);
			this.ContentPanel.Controls.Add(this.label1);
			this.ContentPanel.Size = new System.Drawing.Size(358, 290);
			// 
            // objColumnHeader
            // 
            objColumnHeader.Tag = "Name";
            objColumnHeader.Text = "Name";
            objColumnHeader.Width = 350;
			// 
			// PackagesListView
			// 
			this.PackagesListView.AllowColumnReorder = true;
			this.PackagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            objColumnHeader});
			this.PackagesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PackagesListView.FullRowSelect = true;
			this.PackagesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.PackagesListView.ImageKeyMember = "Icon";
			this.PackagesListView.IndentMember = "";
			this.PackagesListView.Location = new System.Drawing.Point(0, 25);
			this.PackagesListView.MultiSelect = false;
			this.PackagesListView.Name = "PackagesListView";
			this.PackagesListView.Size = new System.Drawing.Size(358, 265);
			this.PackagesListView.SmallImageList = this.mobjIconsList;
			this.PackagesListView.TabIndex = 0;
			this.PackagesListView.Tag = "SilverlightPackages";
			this.PackagesListView.UseCompatibleStateImageBehavior = false;
			this.PackagesListView.UseVirtualList = false;
			this.PackagesListView.View = System.Windows.Forms.View.Details;
			// 
			// mobjIconsList
			// 
            this.mobjIconsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjIconsList.ImageStream")));
			this.mobjIconsList.TransparentColor = System.Drawing.Color.Transparent;
			this.mobjIconsList.Images.SetKeyName(0, "project");
			this.mobjIconsList.Images.SetKeyName(1, "project_with_alert");
			this.mobjIconsList.Images.SetKeyName(2, "package");
			this.mobjIconsList.Images.SetKeyName(3, "package_with_alert");
			this.mobjIconsList.Images.SetKeyName(4, "primary_package");
			this.mobjIconsList.Images.SetKeyName(5, "primary_package_with_alert");
			this.mobjIconsList.Images.SetKeyName(6, "assembly");
			this.mobjIconsList.Images.SetKeyName(7, "assembly_with_alert");
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(358, 25);
			this.label1.TabIndex = 1;
			this.label1.Text = "Click the package you want the selected assemblies to be moved to:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ExistingPackagesDialog
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(374, 344);
			this.Name = "ExistingPackagesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose Package";
			this.Controls.SetChildIndex(this.ContentPanel, 0);
			this.ContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

		#endregion

        #region Members

        private System.Windows.Forms.Label label1;
        private ExtendedListView PackagesListView;
        private ImageList mobjIconsList;
        private System.ComponentModel.IContainer components = null;

        #endregion
	
        #region Properties

        public object SelectedObject
        {
            get
            {
                // This returns null when nothing is selected, and also if more than one row were
                // selected, although MultiSelect is off.
                if (PackagesListView.SelectedObjects.Length == 1)
                {
                    return PackagesListView.SelectedObjects[0];
                }
                return null;
            }
        }
        #endregion
	}
}
