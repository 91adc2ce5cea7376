namespace Gizmox.VSIntegration.Dialogs
{
	partial class ChooseTypeSelectorControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ColumnHeader objItemNameColumn = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader objNamespaceColumn = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader objAssemblyColumn = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader objDirectoryColumn = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// ListControl
			// 
			this.ListControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            objItemNameColumn,
            objNamespaceColumn,
            objAssemblyColumn,
            objDirectoryColumn});
			this.ListControl.MultiSelect = false;
			// 
			// objItemNameColumn
			// 
			objItemNameColumn.Tag = "Name";
			objItemNameColumn.Text = "Name";
			objItemNameColumn.Width = 150;
			// 
			// objNamespaceColumn
			// 
			objNamespaceColumn.Tag = "Namespace";
			objNamespaceColumn.Text = "Namespace";
			objNamespaceColumn.Width = 150;
			// 
			// objAssemblyColumn
			// 
			objAssemblyColumn.Tag = "Assembly";
			objAssemblyColumn.Text = "Assembly Name";
			objAssemblyColumn.Width = 150;
			// 
			// objDirectoryColumn
			// 
			objDirectoryColumn.Tag = "Directory";
			objDirectoryColumn.Text = "Directory";
			// 
			// ChooseTypeSelectorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ChooseTypeSelectorControl";
			this.ResumeLayout(false);

		}

		#endregion
	}

}
