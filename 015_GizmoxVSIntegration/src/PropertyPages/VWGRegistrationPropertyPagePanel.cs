/*
 * A WinForms property-page panel that edits applications, controls, themes and includes, plus
 * application metadata, all stored on the parent property page under string keys. Most edit
 * handlers follow one cycle: read the current array with GetPropertyObject, build a changed copy
 * or change objects in place, write it back with SetPropertyObject, then call ReloadData with the
 * same key so the matching list shows the stored state. Selection handlers switch the buttons on
 * and off: Edit needs exactly one selected row, Remove needs at least one. Add dialogs offer only
 * the candidates not already in a list, and the merged result is given unique codes or names
 * before it is stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Gizmox.VSIntegration.Controls;
using Gizmox.VSIntegration.Dialogs;
using Microsoft.VisualStudio.Shell;

namespace Gizmox.VSIntegration.PropertyPages
{
	/// <summary>
	/// Relies on its base class for ParentPropertyPage, ReloadData, mobjImageList and the InitPage
	/// and IsPageDirty hooks that it overrides.
	/// </summary>
	public class VWGRegistrationPropertyPagePanel : VWGPropertyPagePanelBase
	{
		protected const string mcntBrowseItem = "Browse...";

		private System.Windows.Forms.TableLayoutPanel mobjMainTable;
		private System.Windows.Forms.Label mobjLabelApplications;
		private System.Windows.Forms.Label mobjLabelControls;
        /// <summary>
        /// Its Objects and SelectedObjects return the data objects behind the rows, and the
        /// handlers below add to or remove from these arrays.
        /// </summary>
        private ExtendedListView mobjListApplications;
        private ExtendedListView mobjListControls;
		private System.Windows.Forms.ColumnHeader mobjColumnApplicationCode;
		private System.Windows.Forms.ColumnHeader mobjColumnApplicationType;
		private System.Windows.Forms.ColumnHeader mobjColumnControlName;
		private System.Windows.Forms.ColumnHeader mobjColumnControlNamespace;
		private System.Windows.Forms.ColumnHeader mobjColumnControlAssembly;
		private System.Windows.Forms.Button mobjButtonApplicationAdd;
		private System.Windows.Forms.ColumnHeader mobjColumnApplicationAuthentication;
		private System.Windows.Forms.Panel mobjPanelApplicationButtons;
		private System.Windows.Forms.Panel mobjPanelControls;
		private System.Windows.Forms.Button mobjButtonControlsDelete;
		private System.Windows.Forms.Button mobjButtonControlsAdd;
		private System.Windows.Forms.Label mobjLabelThemes;
		private System.Windows.Forms.Button mobjButtonApplicationDelete;
		private System.Windows.Forms.Button mobjButtonApplicationEdit;
        private AssemblyBrowseDialog mobjSilverlightThemeBrowseDialog;
        private AssemblyBrowseDialog mobjStandardThemeBrowseDialog;
        /// <summary>
        /// Shows check boxes bound to each theme's Selected property. mobjListThemes_ItemChecked
        /// allows at most one theme to stay selected.
        /// </summary>
        private ExtendedListView mobjListThemes;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Panel mobjPanelThemes;
        private Button mobjButtonThemesRename;
        private Button mobjButtonThemesDelete;
        private Button mobjButtonThemeAdd;
        private ColumnHeader mobjColumnApplicationStateless;
        private ColumnHeader mobjColumnApplicationForceSSL;
        /// <summary>
        /// Filled in InitPage from the "ApplicationsMetaData" property. Its MetaDataChanged event
        /// writes the entries back.
        /// </summary>
        private MetaDataManager mobjMetaDataManager;
        private Label mobjApplicationsMetaDataLabel;
        private Label mobjLabelIncludes;
        private ExtendedListView mobjListIncludes;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Panel mobjPanelIncludes;
        private Button mobjButtonIncludesEdit;
        private Button mobjButtonIncludesDelete;
        private Button mobjButtonIncludesAdd;
        private ColumnHeader columnHeader5;
	

        /// <summary>
        /// Disposes the designer container only when called with disposing true, and only if it was
        /// created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VWGRegistrationPropertyPagePanel));
            this.mobjMainTable = new System.Windows.Forms.TableLayoutPanel();
            this.mobjListIncludes = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.mobjLabelApplications = new System.Windows.Forms.Label();
            this.mobjListApplications = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.mobjColumnApplicationCode = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnApplicationType = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnApplicationAuthentication = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnApplicationStateless = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnApplicationForceSSL = new System.Windows.Forms.ColumnHeader();
            this.mobjListControls = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.mobjColumnControlName = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnControlNamespace = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnControlAssembly = new System.Windows.Forms.ColumnHeader();
            this.mobjPanelApplicationButtons = new System.Windows.Forms.Panel();
            this.mobjButtonApplicationEdit = new System.Windows.Forms.Button();
            this.mobjButtonApplicationDelete = new System.Windows.Forms.Button();
            this.mobjButtonApplicationAdd = new System.Windows.Forms.Button();
            this.mobjPanelControls = new System.Windows.Forms.Panel();
            this.mobjButtonControlsDelete = new System.Windows.Forms.Button();
            this.mobjButtonControlsAdd = new System.Windows.Forms.Button();
            this.mobjLabelThemes = new System.Windows.Forms.Label();
            this.mobjLabelControls = new System.Windows.Forms.Label();
            this.mobjListThemes = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.mobjPanelThemes = new System.Windows.Forms.Panel();
            this.mobjButtonThemesRename = new System.Windows.Forms.Button();
            this.mobjButtonThemesDelete = new System.Windows.Forms.Button();
            this.mobjButtonThemeAdd = new System.Windows.Forms.Button();
            this.mobjMetaDataManager = new Gizmox.VSIntegration.Controls.MetaDataManager();
            this.mobjApplicationsMetaDataLabel = new System.Windows.Forms.Label();
            this.mobjLabelIncludes = new System.Windows.Forms.Label();
            this.mobjPanelIncludes = new System.Windows.Forms.Panel();
            this.mobjButtonIncludesEdit = new System.Windows.Forms.Button();
            this.mobjButtonIncludesDelete = new System.Windows.Forms.Button();
            this.mobjButtonIncludesAdd = new System.Windows.Forms.Button();
            this.mobjSilverlightThemeBrowseDialog = new Gizmox.VSIntegration.Controls.AssemblyBrowseDialog();
            this.mobjStandardThemeBrowseDialog = new Gizmox.VSIntegration.Controls.AssemblyBrowseDialog();
            this.mobjMainTable.SuspendLayout();
            this.mobjPanelApplicationButtons.SuspendLayout();
            this.mobjPanelControls.SuspendLayout();
            this.mobjPanelThemes.SuspendLayout();
            this.mobjPanelIncludes.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjImageList
            // 
            this.mobjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjImageList.ImageStream")));
            this.mobjImageList.Images.SetKeyName(0, "delete");
            this.mobjImageList.Images.SetKeyName(1, "edit");
            this.mobjImageList.Images.SetKeyName(2, "AddForm");
            this.mobjImageList.Images.SetKeyName(3, "AddControl");
            // 
            // mobjMainTable
            // 
            this.mobjMainTable.ColumnCount = 2;
            this.mobjMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 564F));
            this.mobjMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 326F));
            this.mobjMainTable.Controls.Add(this.mobjListIncludes, 0, 9);
            this.mobjMainTable.Controls.Add(this.mobjLabelApplications, 0, 0);
            this.mobjMainTable.Controls.Add(this.mobjListApplications, 0, 1);
            this.mobjMainTable.Controls.Add(this.mobjListControls, 0, 5);
            this.mobjMainTable.Controls.Add(this.mobjPanelApplicationButtons, 1, 1);
            this.mobjMainTable.Controls.Add(this.mobjPanelControls, 1, 5);
            this.mobjMainTable.Controls.Add(this.mobjLabelThemes, 0, 6);
            this.mobjMainTable.Controls.Add(this.mobjLabelControls, 0, 4);
            this.mobjMainTable.Controls.Add(this.mobjListThemes, 0, 7);
            this.mobjMainTable.Controls.Add(this.mobjPanelThemes, 1, 7);
            this.mobjMainTable.Controls.Add(this.mobjMetaDataManager, 0, 3);
            this.mobjMainTable.Controls.Add(this.mobjApplicationsMetaDataLabel, 0, 2);
            this.mobjMainTable.Controls.Add(this.mobjLabelIncludes, 0, 8);
            this.mobjMainTable.Controls.Add(this.mobjPanelIncludes, 1, 9);
            this.mobjMainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjMainTable.Location = new System.Drawing.Point(0, 0);
            this.mobjMainTable.Name = "mobjMainTable";
            this.mobjMainTable.RowCount = 11;
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mobjMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mobjMainTable.Size = new System.Drawing.Size(890, 683);
            this.mobjMainTable.TabIndex = 0;
            // 
            // mobjListIncludes
            // 
            this.mobjListIncludes.AllowColumnReorder = true;
            this.mobjListIncludes.CheckBoxBindingProperty = "Selected";
            this.mobjListIncludes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.mobjListIncludes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjListIncludes.FullRowSelect = true;
            this.mobjListIncludes.HideSelection = false;
            this.mobjListIncludes.Location = new System.Drawing.Point(3, 473);
            this.mobjListIncludes.MultiSelect = false;
            this.mobjListIncludes.Name = "mobjListIncludes";
            this.mobjListIncludes.Size = new System.Drawing.Size(558, 94);
            this.mobjListIncludes.TabIndex = 17;
            this.mobjListIncludes.Tag = "Includes";
            this.mobjListIncludes.UseCompatibleStateImageBehavior = false;
            this.mobjListIncludes.View = System.Windows.Forms.View.Details;
            this.mobjListIncludes.SelectedIndexChanged += new System.EventHandler(this.mobjListIncludes_SelectedIndexChanged);
            this.mobjListIncludes.DoubleClick += new System.EventHandler(this.mobjListIncludes_DoubleClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Tag = "Source";
            this.columnHeader3.Text = "Source";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Tag = "SourceType";
            this.columnHeader4.Text = "SourceType";
            this.columnHeader4.Width = 209;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Tag = "IncludeType";
            this.columnHeader5.Text = "IncludeType";
            this.columnHeader5.Width = 184;
            // 
            // mobjLabelApplications
            // 
            this.mobjLabelApplications.AutoSize = true;
            this.mobjLabelApplications.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjLabelApplications.Location = new System.Drawing.Point(3, 0);
            this.mobjLabelApplications.Name = "mobjLabelApplications";
            this.mobjLabelApplications.Size = new System.Drawing.Size(67, 13);
            this.mobjLabelApplications.TabIndex = 0;
            this.mobjLabelApplications.Text = "Applications:";
            this.mobjLabelApplications.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjListApplications
            // 
            this.mobjListApplications.AllowColumnReorder = true;
            this.mobjListApplications.CheckBoxBindingProperty = "";
            this.mobjListApplications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.mobjColumnApplicationCode,
            this.mobjColumnApplicationType,
            this.mobjColumnApplicationAuthentication,
            this.mobjColumnApplicationStateless,
            this.mobjColumnApplicationForceSSL});
            this.mobjListApplications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjListApplications.FullRowSelect = true;
            this.mobjListApplications.HideSelection = false;
            this.mobjListApplications.Location = new System.Drawing.Point(3, 21);
            this.mobjListApplications.MultiSelect = false;
            this.mobjListApplications.Name = "mobjListApplications";
            this.mobjListApplications.Size = new System.Drawing.Size(558, 94);
            this.mobjListApplications.TabIndex = 0;
            this.mobjListApplications.Tag = "Applications";
            this.mobjListApplications.UseCompatibleStateImageBehavior = false;
            this.mobjListApplications.View = System.Windows.Forms.View.Details;
            this.mobjListApplications.SelectedIndexChanged += new System.EventHandler(this.mobjListApplications_SelectedIndexChanged);
            this.mobjListApplications.DoubleClick += new System.EventHandler(this.mobjListApplications_DoubleClick);
            // 
            // mobjColumnApplicationCode
            // 
            this.mobjColumnApplicationCode.Tag = "Code";
            this.mobjColumnApplicationCode.Text = "Code";
            this.mobjColumnApplicationCode.Width = 104;
            // 
            // mobjColumnApplicationType
            // 
            this.mobjColumnApplicationType.Tag = "Type";
            this.mobjColumnApplicationType.Text = "Type";
            this.mobjColumnApplicationType.Width = 150;
            // 
            // mobjColumnApplicationAuthentication
            // 
            this.mobjColumnApplicationAuthentication.Tag = "Authentication";
            this.mobjColumnApplicationAuthentication.Text = "Authentication";
            this.mobjColumnApplicationAuthentication.Width = 115;
            // 
            // mobjColumnApplicationStateless
            // 
            this.mobjColumnApplicationStateless.Tag = "Stateless";
            this.mobjColumnApplicationStateless.Text = "Stateless";
            this.mobjColumnApplicationStateless.Width = 90;
            // 
            // mobjColumnApplicationForceSSL
            // 
            this.mobjColumnApplicationForceSSL.Tag = "ForceSSL";
            this.mobjColumnApplicationForceSSL.Text = "ForceSSL";
            this.mobjColumnApplicationForceSSL.Width = 95;
            // 
            // mobjListControls
            // 
            this.mobjListControls.AllowColumnReorder = true;
            this.mobjListControls.CheckBoxBindingProperty = "";
            this.mobjListControls.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.mobjColumnControlName,
            this.mobjColumnControlNamespace,
            this.mobjColumnControlAssembly});
            this.mobjListControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjListControls.FullRowSelect = true;
            this.mobjListControls.HideSelection = false;
            this.mobjListControls.Location = new System.Drawing.Point(3, 237);
            this.mobjListControls.MultiSelect = false;
            this.mobjListControls.Name = "mobjListControls";
            this.mobjListControls.Size = new System.Drawing.Size(558, 94);
            this.mobjListControls.TabIndex = 1;
            this.mobjListControls.Tag = "Controls";
            this.mobjListControls.UseCompatibleStateImageBehavior = false;
            this.mobjListControls.View = System.Windows.Forms.View.Details;
            this.mobjListControls.SelectedIndexChanged += new System.EventHandler(this.mobjListControls_SelectedIndexChanged);
            // 
            // mobjColumnControlName
            // 
            this.mobjColumnControlName.Tag = "Name";
            this.mobjColumnControlName.Text = "Name";
            this.mobjColumnControlName.Width = 150;
            // 
            // mobjColumnControlNamespace
            // 
            this.mobjColumnControlNamespace.Tag = "Namespace";
            this.mobjColumnControlNamespace.Text = "Namespace";
            this.mobjColumnControlNamespace.Width = 200;
            // 
            // mobjColumnControlAssembly
            // 
            this.mobjColumnControlAssembly.Tag = "Assembly";
            this.mobjColumnControlAssembly.Text = "Assembly";
            this.mobjColumnControlAssembly.Width = 200;
            // 
            // mobjPanelApplicationButtons
            // 
            this.mobjPanelApplicationButtons.Controls.Add(this.mobjButtonApplicationEdit);
            this.mobjPanelApplicationButtons.Controls.Add(this.mobjButtonApplicationDelete);
            this.mobjPanelApplicationButtons.Controls.Add(this.mobjButtonApplicationAdd);
            this.mobjPanelApplicationButtons.Location = new System.Drawing.Point(567, 21);
            this.mobjPanelApplicationButtons.Name = "mobjPanelApplicationButtons";
            this.mobjPanelApplicationButtons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.mobjPanelApplicationButtons.Size = new System.Drawing.Size(61, 94);
            this.mobjPanelApplicationButtons.TabIndex = 7;
            // 
            // mobjButtonApplicationEdit
            // 
            this.mobjButtonApplicationEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonApplicationEdit.Enabled = false;
            this.mobjButtonApplicationEdit.ImageKey = "(none)";
            this.mobjButtonApplicationEdit.ImageList = this.mobjImageList;
            this.mobjButtonApplicationEdit.Location = new System.Drawing.Point(3, 50);
            this.mobjButtonApplicationEdit.Name = "mobjButtonApplicationEdit";
            this.mobjButtonApplicationEdit.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonApplicationEdit.TabIndex = 2;
            this.mobjButtonApplicationEdit.Text = "Edit";
            this.mobjButtonApplicationEdit.UseVisualStyleBackColor = true;
            this.mobjButtonApplicationEdit.Click += new System.EventHandler(this.mobjButtonApplicationEdit_Click);
            // 
            // mobjButtonApplicationDelete
            // 
            this.mobjButtonApplicationDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonApplicationDelete.Enabled = false;
            this.mobjButtonApplicationDelete.ImageKey = "(none)";
            this.mobjButtonApplicationDelete.ImageList = this.mobjImageList;
            this.mobjButtonApplicationDelete.Location = new System.Drawing.Point(3, 25);
            this.mobjButtonApplicationDelete.Name = "mobjButtonApplicationDelete";
            this.mobjButtonApplicationDelete.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonApplicationDelete.TabIndex = 1;
            this.mobjButtonApplicationDelete.Text = "Remove";
            this.mobjButtonApplicationDelete.UseVisualStyleBackColor = true;
            this.mobjButtonApplicationDelete.Click += new System.EventHandler(this.mobjButtonApplicationDelete_Click);
            // 
            // mobjButtonApplicationAdd
            // 
            this.mobjButtonApplicationAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonApplicationAdd.ImageKey = "(none)";
            this.mobjButtonApplicationAdd.ImageList = this.mobjImageList;
            this.mobjButtonApplicationAdd.Location = new System.Drawing.Point(3, 0);
            this.mobjButtonApplicationAdd.Name = "mobjButtonApplicationAdd";
            this.mobjButtonApplicationAdd.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonApplicationAdd.TabIndex = 0;
            this.mobjButtonApplicationAdd.Text = "Add";
            this.mobjButtonApplicationAdd.UseVisualStyleBackColor = true;
            this.mobjButtonApplicationAdd.Click += new System.EventHandler(this.mobjButtonApplicationAdd_Click);
            // 
            // mobjPanelControls
            // 
            this.mobjPanelControls.Controls.Add(this.mobjButtonControlsDelete);
            this.mobjPanelControls.Controls.Add(this.mobjButtonControlsAdd);
            this.mobjPanelControls.Location = new System.Drawing.Point(567, 237);
            this.mobjPanelControls.Name = "mobjPanelControls";
            this.mobjPanelControls.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.mobjPanelControls.Size = new System.Drawing.Size(61, 94);
            this.mobjPanelControls.TabIndex = 9;
            // 
            // mobjButtonControlsDelete
            // 
            this.mobjButtonControlsDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonControlsDelete.Enabled = false;
            this.mobjButtonControlsDelete.ImageKey = "(none)";
            this.mobjButtonControlsDelete.ImageList = this.mobjImageList;
            this.mobjButtonControlsDelete.Location = new System.Drawing.Point(3, 25);
            this.mobjButtonControlsDelete.Name = "mobjButtonControlsDelete";
            this.mobjButtonControlsDelete.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonControlsDelete.TabIndex = 1;
            this.mobjButtonControlsDelete.Text = "Remove";
            this.mobjButtonControlsDelete.UseVisualStyleBackColor = true;
            this.mobjButtonControlsDelete.Click += new System.EventHandler(this.mobjButtonControlsDelete_Click);
            // 
            // mobjButtonControlsAdd
            // 
            this.mobjButtonControlsAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonControlsAdd.ImageKey = "(none)";
            this.mobjButtonControlsAdd.ImageList = this.mobjImageList;
            this.mobjButtonControlsAdd.Location = new System.Drawing.Point(3, 0);
            this.mobjButtonControlsAdd.Name = "mobjButtonControlsAdd";
            this.mobjButtonControlsAdd.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonControlsAdd.TabIndex = 0;
            this.mobjButtonControlsAdd.Text = "Add";
            this.mobjButtonControlsAdd.UseVisualStyleBackColor = true;
            this.mobjButtonControlsAdd.Click += new System.EventHandler(this.mobjButtonControlsAdd_Click);
            // 
            // mobjLabelThemes
            // 
            this.mobjLabelThemes.AutoSize = true;
            this.mobjLabelThemes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjLabelThemes.Location = new System.Drawing.Point(3, 334);
            this.mobjLabelThemes.Name = "mobjLabelThemes";
            this.mobjLabelThemes.Size = new System.Drawing.Size(48, 13);
            this.mobjLabelThemes.TabIndex = 10;
            this.mobjLabelThemes.Text = "Themes:";
            this.mobjLabelThemes.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // mobjLabelControls
            // 
            this.mobjLabelControls.AutoSize = true;
            this.mobjLabelControls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjLabelControls.Location = new System.Drawing.Point(3, 216);
            this.mobjLabelControls.Name = "mobjLabelControls";
            this.mobjLabelControls.Size = new System.Drawing.Size(48, 13);
            this.mobjLabelControls.TabIndex = 1;
            this.mobjLabelControls.Text = "Controls:";
            this.mobjLabelControls.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjListThemes
            // 
            this.mobjListThemes.AllowColumnReorder = true;
            this.mobjListThemes.CheckBoxBindingProperty = "Selected";
            this.mobjListThemes.CheckBoxes = true;
            this.mobjListThemes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.mobjListThemes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjListThemes.FullRowSelect = true;
            this.mobjListThemes.HideSelection = false;
            this.mobjListThemes.LabelEdit = true;
            this.mobjListThemes.Location = new System.Drawing.Point(3, 355);
            this.mobjListThemes.MultiSelect = false;
            this.mobjListThemes.Name = "mobjListThemes";
            this.mobjListThemes.Size = new System.Drawing.Size(558, 94);
            this.mobjListThemes.TabIndex = 2;
            this.mobjListThemes.Tag = "Themes";
            this.mobjListThemes.UseCompatibleStateImageBehavior = false;
            this.mobjListThemes.View = System.Windows.Forms.View.Details;
            this.mobjListThemes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.mobjListThemes_ItemChecked);
            this.mobjListThemes.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.mobjListThemes_AfterLabelEdit);
            this.mobjListThemes.SelectedIndexChanged += new System.EventHandler(this.mobjListThemes_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Tag = "Name";
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Tag = "Type";
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 336;
            // 
            // mobjPanelThemes
            // 
            this.mobjPanelThemes.Controls.Add(this.mobjButtonThemesRename);
            this.mobjPanelThemes.Controls.Add(this.mobjButtonThemesDelete);
            this.mobjPanelThemes.Controls.Add(this.mobjButtonThemeAdd);
            this.mobjPanelThemes.Location = new System.Drawing.Point(567, 355);
            this.mobjPanelThemes.Name = "mobjPanelThemes";
            this.mobjPanelThemes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.mobjPanelThemes.Size = new System.Drawing.Size(61, 94);
            this.mobjPanelThemes.TabIndex = 12;
            // 
            // mobjButtonThemesRename
            // 
            this.mobjButtonThemesRename.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonThemesRename.Enabled = false;
            this.mobjButtonThemesRename.ImageKey = "(none)";
            this.mobjButtonThemesRename.ImageList = this.mobjImageList;
            this.mobjButtonThemesRename.Location = new System.Drawing.Point(3, 50);
            this.mobjButtonThemesRename.Name = "mobjButtonThemesRename";
            this.mobjButtonThemesRename.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonThemesRename.TabIndex = 2;
            this.mobjButtonThemesRename.Text = "Edit";
            this.mobjButtonThemesRename.UseVisualStyleBackColor = true;
            this.mobjButtonThemesRename.Click += new System.EventHandler(this.mobjButtonThemesRename_Click);
            // 
            // mobjButtonThemesDelete
            // 
            this.mobjButtonThemesDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonThemesDelete.Enabled = false;
            this.mobjButtonThemesDelete.ImageKey = "(none)";
            this.mobjButtonThemesDelete.ImageList = this.mobjImageList;
            this.mobjButtonThemesDelete.Location = new System.Drawing.Point(3, 25);
            this.mobjButtonThemesDelete.Name = "mobjButtonThemesDelete";
            this.mobjButtonThemesDelete.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonThemesDelete.TabIndex = 1;
            this.mobjButtonThemesDelete.Text = "Remove";
            this.mobjButtonThemesDelete.UseVisualStyleBackColor = true;
            this.mobjButtonThemesDelete.Click += new System.EventHandler(this.mobjButtonThemesDelete_Click);
            // 
            // mobjButtonThemeAdd
            // 
            this.mobjButtonThemeAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonThemeAdd.ImageKey = "(none)";
            this.mobjButtonThemeAdd.ImageList = this.mobjImageList;
            this.mobjButtonThemeAdd.Location = new System.Drawing.Point(3, 0);
            this.mobjButtonThemeAdd.Name = "mobjButtonThemeAdd";
            this.mobjButtonThemeAdd.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonThemeAdd.TabIndex = 0;
            this.mobjButtonThemeAdd.Text = "Add";
            this.mobjButtonThemeAdd.UseVisualStyleBackColor = true;
            this.mobjButtonThemeAdd.Click += new System.EventHandler(this.mobjButtonThemeAdd_Click);
            // 
            // mobjMetaDataManager
            // 
            this.mobjMainTable.SetColumnSpan(this.mobjMetaDataManager, 2);
            this.mobjMetaDataManager.Location = new System.Drawing.Point(3, 139);
            this.mobjMetaDataManager.Name = "mobjMetaDataManager";
            this.mobjMetaDataManager.Size = new System.Drawing.Size(625, 74);
            this.mobjMetaDataManager.TabIndex = 13;
            this.mobjMetaDataManager.MetaDataChanged += new System.EventHandler(this.mobjMetaDataManager_MetaDataChanged);
            // 
            // mobjApplicationsMetaDataLabel
            // 
            this.mobjApplicationsMetaDataLabel.AutoSize = true;
            this.mobjApplicationsMetaDataLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjApplicationsMetaDataLabel.Location = new System.Drawing.Point(3, 118);
            this.mobjApplicationsMetaDataLabel.Name = "mobjApplicationsMetaDataLabel";
            this.mobjApplicationsMetaDataLabel.Size = new System.Drawing.Size(117, 13);
            this.mobjApplicationsMetaDataLabel.TabIndex = 14;
            this.mobjApplicationsMetaDataLabel.Text = "Applications meta data:";
            this.mobjApplicationsMetaDataLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjLabelIncludes
            // 
            this.mobjLabelIncludes.AutoSize = true;
            this.mobjLabelIncludes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjLabelIncludes.Location = new System.Drawing.Point(3, 452);
            this.mobjLabelIncludes.Name = "mobjLabelIncludes";
            this.mobjLabelIncludes.Size = new System.Drawing.Size(50, 13);
            this.mobjLabelIncludes.TabIndex = 15;
            this.mobjLabelIncludes.Text = "Includes:";
            this.mobjLabelIncludes.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // mobjPanelIncludes
            // 
            this.mobjPanelIncludes.Controls.Add(this.mobjButtonIncludesEdit);
            this.mobjPanelIncludes.Controls.Add(this.mobjButtonIncludesDelete);
            this.mobjPanelIncludes.Controls.Add(this.mobjButtonIncludesAdd);
            this.mobjPanelIncludes.Location = new System.Drawing.Point(567, 473);
            this.mobjPanelIncludes.Name = "mobjPanelIncludes";
            this.mobjPanelIncludes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.mobjPanelIncludes.Size = new System.Drawing.Size(61, 94);
            this.mobjPanelIncludes.TabIndex = 16;
            // 
            // mobjButtonIncludesEdit
            // 
            this.mobjButtonIncludesEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonIncludesEdit.Enabled = false;
            this.mobjButtonIncludesEdit.ImageKey = "(none)";
            this.mobjButtonIncludesEdit.ImageList = this.mobjImageList;
            this.mobjButtonIncludesEdit.Location = new System.Drawing.Point(3, 50);
            this.mobjButtonIncludesEdit.Name = "mobjButtonIncludesEdit";
            this.mobjButtonIncludesEdit.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonIncludesEdit.TabIndex = 2;
            this.mobjButtonIncludesEdit.Text = "Edit";
            this.mobjButtonIncludesEdit.UseVisualStyleBackColor = true;
            this.mobjButtonIncludesEdit.Click += new System.EventHandler(this.mobjButtonIncludesEdit_Click);
            // 
            // mobjButtonIncludesDelete
            // 
            this.mobjButtonIncludesDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonIncludesDelete.Enabled = false;
            this.mobjButtonIncludesDelete.ImageKey = "(none)";
            this.mobjButtonIncludesDelete.ImageList = this.mobjImageList;
            this.mobjButtonIncludesDelete.Location = new System.Drawing.Point(3, 25);
            this.mobjButtonIncludesDelete.Name = "mobjButtonIncludesDelete";
            this.mobjButtonIncludesDelete.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonIncludesDelete.TabIndex = 1;
            this.mobjButtonIncludesDelete.Text = "Remove";
            this.mobjButtonIncludesDelete.UseVisualStyleBackColor = true;
            this.mobjButtonIncludesDelete.Click += new System.EventHandler(this.mobjButtonIncludesDelete_Click);
            // 
            // mobjButtonIncludesAdd
            // 
            this.mobjButtonIncludesAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonIncludesAdd.ImageKey = "(none)";
            this.mobjButtonIncludesAdd.ImageList = this.mobjImageList;
            this.mobjButtonIncludesAdd.Location = new System.Drawing.Point(3, 0);
            this.mobjButtonIncludesAdd.Name = "mobjButtonIncludesAdd";
            this.mobjButtonIncludesAdd.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonIncludesAdd.TabIndex = 0;
            this.mobjButtonIncludesAdd.Text = "Add";
            this.mobjButtonIncludesAdd.UseVisualStyleBackColor = true;
            this.mobjButtonIncludesAdd.Click += new System.EventHandler(this.mobjButtonIncludesAdd_Click);
            // 
            // mobjSilverlightThemeBrowseDialog
            // 
            this.mobjSilverlightThemeBrowseDialog.AssemblyType = Gizmox.VSIntegration.Controls.AssemblyBrowseType.SilverlightTheme;
            this.mobjSilverlightThemeBrowseDialog.Multiselect = false;
            this.mobjSilverlightThemeBrowseDialog.Title = "Select a Silverlight Theme";
            // 
            // mobjStandardThemeBrowseDialog
            // 
            this.mobjStandardThemeBrowseDialog.Multiselect = false;
            this.mobjStandardThemeBrowseDialog.Title = "Select a Standard (DHTML) Theme";
            // 
            // VWGRegistrationPropertyPagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjMainTable);
            this.Name = "VWGRegistrationPropertyPagePanel";
            this.Size = new System.Drawing.Size(890, 683);
            this.mobjMainTable.ResumeLayout(false);
            this.mobjMainTable.PerformLayout();
            this.mobjPanelApplicationButtons.ResumeLayout(false);
            this.mobjPanelControls.ResumeLayout(false);
            this.mobjPanelThemes.ResumeLayout(false);
            this.mobjPanelIncludes.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Passes the owning page to the base class, which the handlers reach later through
		/// ParentPropertyPage.
		/// </summary>
		public VWGRegistrationPropertyPagePanel(VWGPropertyPageBase page) : base(page)
		{
			InitializeComponent();
		}

        /// <summary>
        /// Runs the base setup first, then loads the metadata editor. If the property is missing or
        /// is not an object[], the editor is left unloaded.
        /// </summary>
        protected override void InitPage()
        {
            base.InitPage();
            object[] metaData = ParentPropertyPage.GetPropertyObject("ApplicationsMetaData") as object[];
            if (metaData != null)
            {
                // Copies into a typed array because Load takes ConfigMetaDataData[]. Array.CopyTo
                // throws InvalidCastException if any element is of another type.
                ConfigMetaDataData[] metaDatas = new ConfigMetaDataData[metaData.Length];
                metaData.CopyTo(metaDatas, 0);
                mobjMetaDataManager.Load(metaDatas);
            }
        }

		/// <summary>
		/// Builds the controls without handing a page to the base class.
		/// </summary>
		public VWGRegistrationPropertyPagePanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The parent page decides dirtiness and receives this panel's own base result as input.
		/// </summary>
		protected override bool IsPageDirty()
		{
			return ParentPropertyPage.GetIsPageDirty(base.IsPageDirty());
		}

		/// <summary>
		/// Offers only the available applications not already listed, then appends the chosen ones
		/// to the stored list.
		/// </summary>
		private void mobjButtonApplicationAdd_Click(object sender, System.EventArgs e)
		{
			ChooseApplicationsDialog objChooseApplicationsDialog = new ChooseApplicationsDialog();

			ArrayList arrAvailableApplications = new ArrayList();

			foreach(ConfigApplicationData objAvailabelApplication in (ParentPropertyPage.GetPropertyObject("AvailableApplications") as object[]))
			{
				bool blnObjectExists = false;
				// Matching uses Equals, so whether an application counts as already listed depends
				// on how ConfigApplicationData defines equality.
				foreach(ConfigApplicationData objApplication in this.mobjListApplications.Objects)
				{
					if (objApplication.Equals(objAvailabelApplication)) 
					{
						blnObjectExists = true;
						break;
					}
				}

				if (!blnObjectExists)
				{
					arrAvailableApplications.Add(objAvailabelApplication);
				}
			}

			objChooseApplicationsDialog.AvailableObjects = arrAvailableApplications.ToArray();
			// Nothing is stored when the dialog is cancelled or confirmed with no selection.
			if ((objChooseApplicationsDialog.ShowDialog(this) == DialogResult.OK) &&
				(objChooseApplicationsDialog.SelectedObjects.Length > 0))
			{
				List<object> applications = new List<object>();
				applications.AddRange(ParentPropertyPage.GetPropertyObject("Applications") as object[]);
				applications.AddRange(objChooseApplicationsDialog.SelectedObjects);
                ArrayList arrCodes = new ArrayList();
                // Walks existing applications first, then new ones, so an earlier code stays
                // unchanged and a later duplicate is renamed in place. Example: stored codes Main
                // and Main1 plus a chosen Main gives the new one Main2.
                foreach (ConfigApplicationData objApp in applications)
                {
                    if (arrCodes.Contains(objApp.Code))
                    {
                        objApp.Code = GetUniqueName(arrCodes, objApp.Code);
                    }
                    arrCodes.Add(objApp.Code);
                }
				ParentPropertyPage.SetPropertyObject("Applications", applications.ToArray());
				ReloadData("Applications");
			}
		}

        /// <summary>
        /// Appends a counter starting at 1 until the result is absent from arrList. It never
        /// returns strName itself and does not add the result to arrList, which the callers do.
        /// </summary>
        private string GetUniqueName(ArrayList arrList, string strName)
        {
            int intI = 1;
            string strRet = string.Empty; 
            // Example: strName "Blue" with "Blue1" already in the list tries "Blue1", then returns
            // "Blue2".
            while (arrList.Contains(strRet = string.Format("{0}{1}", strName, intI.ToString())))
            {
                intI++;
            }
            return strRet;
        }

		/// <summary>
		/// Starts from the stored array and removes each selected object. List.Remove removes only
		/// the first match found by Equals.
		/// </summary>
		private void mobjButtonApplicationDelete_Click(object sender, System.EventArgs e)
		{
			List<object> applications = new List<object>();
			applications.AddRange(ParentPropertyPage.GetPropertyObject("Applications") as object[]);

			foreach (object objApplication in this.mobjListApplications.SelectedObjects)
			{
				if (applications.Contains(objApplication))
				{
					applications.Remove(objApplication);
				}
			}
			ParentPropertyPage.SetPropertyObject("Applications", applications.ToArray());
			ReloadData("Applications");
		}

		/// <summary>
		/// The dialog gets every available control with the registered ones pre-checked. On OK the
		/// checked set replaces "Controls" entirely, so unchecking a control removes it.
		/// </summary>
		private void mobjButtonControlsAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				ChooseControlsDialog objChooseControlsDialog = new ChooseControlsDialog();
				// A direct cast: a value that is not an object[] throws, and the catch below shows
				// the message.
				objChooseControlsDialog.AvailableObjects    = (object[]) ParentPropertyPage.GetPropertyObject("AvailableControls");    // Get the available controls.
				objChooseControlsDialog.CheckedObjects      = (object[]) ParentPropertyPage.GetPropertyObject("Controls");              // Get the selected controls.

				if (objChooseControlsDialog.ShowDialog(this) == DialogResult.OK)
				{
					ParentPropertyPage.SetPropertyObject("Controls", objChooseControlsDialog.CheckedObjects);   // Set the selected controls.
					ReloadData("Controls");
				}
			}
			catch (Exception ex)
			{
				// Any failure, from the casts, the dialog or the store, is reported in a message
				// box and the stored list is left as it was.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same removal pattern as the applications list, applied to the "Controls" key.
		/// </summary>
		private void mobjButtonControlsDelete_Click(object sender, System.EventArgs e)
		{
            List<object> controls = new List<object>();
			controls.AddRange(ParentPropertyPage.GetPropertyObject("Controls") as object[]);

			foreach (object objControl in this.mobjListControls.SelectedObjects)
			{
				if (controls.Contains(objControl))
				{
					controls.Remove(objControl);
				}
			}

			ParentPropertyPage.SetPropertyObject("Controls", controls.ToArray());
			ReloadData("Controls");
		}

		/// <summary>
		/// Edit works on a single application, so it is enabled only when exactly one row is
		/// selected.
		/// </summary>
		private void mobjListApplications_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.mobjButtonApplicationEdit.Enabled = (this.mobjListApplications.SelectedIndices.Count == 1);
			this.mobjButtonApplicationDelete.Enabled = (this.mobjListApplications.SelectedIndices.Count > 0);
		}

		private void mobjListControls_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.mobjButtonControlsDelete.Enabled = (this.mobjListControls.SelectedIndices.Count > 0);
		}

		#region Themes

		/// <summary>
		/// e.Label is null when the user leaves the edit without changing the text, so nothing
		/// happens in that case.
		/// </summary>
		private void mobjListThemes_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			if ((e.Label != null) &&
				(this.mobjListThemes.Objects != null) &&
				(this.mobjListThemes.SelectedObjects != null) &&
				(this.mobjListThemes.SelectedObjects.Length == 1))
			{
				object[] themes = this.mobjListThemes.Objects;
				ConfigThemeData theme = this.mobjListThemes.SelectedObjects[0] as ConfigThemeData;

				if (theme != null)
				{
					bool blnRename = true;
					#region Label Edit
					if (e.Label == string.Empty)
					{
						blnRename = false;
						VWGHelperMethods.ShowErrorMessageBox("Empty theme name is not legal.");
					}
					else
					{
						// The loop also compares against the theme being renamed. A new name that
						// differs from the old one only in letter case is therefore rejected as a
						// duplicate.
						foreach (ConfigThemeData themeExists in themes)
						{
							if (themeExists.Name.Equals(e.Label, StringComparison.CurrentCultureIgnoreCase))
							{
								blnRename = false;
                                // The error message quotes the theme's current name, not the name
                                // that was rejected.
                                VWGHelperMethods.ShowErrorMessageBox("Cannot rename '{0}': A theme with the name you specified already exists. Specify a different theme name.",
									theme.Name);
								break;
							}
						}
					}
					#endregion

					if (blnRename)
					{
						// Renames the object in place, then stores the whole current array so the
						// new name is kept.
						theme.Name = e.Label;
						ParentPropertyPage.SetPropertyObject("Themes", themes);
						ReloadData("Themes");
					}
					else
					{
						// Cancelling the edit puts the old text back in the list row.
						e.CancelEdit = true;
					}
				}
			}
		}
		
		private void mobjListThemes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.mobjButtonThemesRename.Enabled = (this.mobjListThemes.SelectedIndices.Count == 1);
			this.mobjButtonThemesDelete.Enabled = (this.mobjListThemes.SelectedIndices.Count > 0);
		}

		/// <summary>
		/// Acts like a radio group. Checking theme B while A is checked sets B.Selected true and
		/// A.Selected false. Unchecking a theme leaves no theme selected.
		/// </summary>
		private void mobjListThemes_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			ConfigThemeData objControl = e.Item.Tag as ConfigThemeData;
			if (objControl != null)
			{
				objControl.Selected = e.Item.Checked;
				object[] arrThemes = this.mobjListThemes.Objects;
				if (objControl.Selected)
				{
					foreach (ConfigThemeData objTheme in arrThemes)
					{
						if (objTheme != objControl)
						{
							objTheme.Selected = false;
						}
					}
				}

				ParentPropertyPage.SetPropertyObject("Themes", arrThemes);
				ReloadData("Themes");
				// Repaints the list so the cleared check boxes of the other themes show at once.
				this.mobjListThemes.Invalidate();
			}
		}

		/// <summary>
		/// Same filter, merge and dedupe flow as adding applications, keyed on theme Name.
		/// ArrayList.Contains compares exactly, so here "Blue" and "blue" both stay.
		/// </summary>
		private void mobjButtonThemeAdd_Click(object sender, System.EventArgs e)
		{
			ChooseThemesDialog objChooseThemesDialog = new ChooseThemesDialog();

			ArrayList arrAvailableThemes = new ArrayList();

			foreach (ConfigThemeData objAvailabelTheme in (ParentPropertyPage.GetPropertyObject("AvailableThemes") as object[]))
			{
				bool blnObjectExists = false;
				foreach (ConfigThemeData objTheme in this.mobjListThemes.Objects)
				{
					if (objTheme.Equals(objAvailabelTheme))
					{
						blnObjectExists = true;
						break;
					}
				}

				if (!blnObjectExists)
				{
					arrAvailableThemes.Add(objAvailabelTheme);
				}
			}

			objChooseThemesDialog.AvailableObjects = arrAvailableThemes.ToArray();
			if ((objChooseThemesDialog.ShowDialog(this) == DialogResult.OK) &&
				(objChooseThemesDialog.SelectedObjects.Length > 0))
			{
				List<object> themes = new List<object>();
				themes.AddRange(ParentPropertyPage.GetPropertyObject("Themes") as object[]);
				themes.AddRange(objChooseThemesDialog.SelectedObjects);
                ArrayList arrNames = new ArrayList();
                foreach (ConfigThemeData objTheme in themes)
                {
                    if (arrNames.Contains(objTheme.Name))
                    {
                        objTheme.Name = GetUniqueName(arrNames, objTheme.Name);
                    }
                    arrNames.Add(objTheme.Name);
                }
				ParentPropertyPage.SetPropertyObject("Themes", themes.ToArray());
				ReloadData("Themes");
			}
		}

		/// <summary>
		/// Builds the remaining set from the list's own Objects, not from the stored property, then
		/// stores it.
		/// </summary>
		private void mobjButtonThemesDelete_Click(object sender, System.EventArgs e)
		{
			List<object> themes = new List<object>(this.mobjListThemes.Objects);

            foreach (object objTheme in this.mobjListThemes.SelectedObjects)
			{
				if (themes.Contains(objTheme))
				{
					themes.Remove(objTheme);
				}
			}

			ParentPropertyPage.SetPropertyObject("Themes", themes.ToArray());
			ReloadData("Themes");
		}

		/// <summary>
		/// Only starts in-place editing. Validation and storing happen in
		/// mobjListThemes_AfterLabelEdit.
		/// </summary>
		private void mobjButtonThemesRename_Click(object sender, System.EventArgs e)
		{
			if (this.mobjListThemes.SelectedIndices.Count == 1)
			{
				mobjListThemes.Items[this.mobjListThemes.SelectedIndices[0]].BeginEdit();
			}
		}

		#endregion

		#region Applications

		private void mobjButtonApplicationEdit_Click(object sender, EventArgs e)
		{
			EditSelectedApplication();
		}
		
		/// <summary>
		/// The dialog edits the selected ConfigApplicationData object directly.
		/// </summary>
		private void EditSelectedApplication()
		{
			if (this.mobjListApplications.SelectedObjects.Length == 1)
			{
				PropertyPages.Dialogs.ApplicationAdvancedDialog objApplicationAdvancedDialog = new PropertyPages.Dialogs.ApplicationAdvancedDialog();
				objApplicationAdvancedDialog.Load(this, this.mobjListApplications.SelectedObjects[0] as ConfigApplicationData);
				// The dialog result is not checked. The list's objects, including any changes made
				// in the dialog, are stored and reloaded however the dialog closes.
				objApplicationAdvancedDialog.ShowDialog();
				ParentPropertyPage.SetPropertyObject("Applications", mobjListApplications.Objects);
				ReloadData("Applications");
				this.mobjListApplications.Refresh();
			}
		}

		private void mobjListApplications_DoubleClick(object sender, EventArgs e)
		{
			EditSelectedApplication();
		}

		#endregion

		/// <summary>
		/// Stores the editor's entries on each change. When the entries are null, the stored
		/// metadata is left as it was.
		/// </summary>
		private void mobjMetaDataManager_MetaDataChanged(object sender, EventArgs e)
		{
			if (mobjMetaDataManager.MetaDataEntries != null)
			{
				ParentPropertyPage.SetPropertyObject("ApplicationsMetaData", mobjMetaDataManager.MetaDataEntries);
				ReloadData("ApplicationsMetaData");
			}
		}

        #region Includes

        private void mobjListIncludes_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.mobjButtonIncludesEdit.Enabled = (this.mobjListIncludes.SelectedIndices.Count == 1);
            this.mobjButtonIncludesDelete.Enabled = (this.mobjListIncludes.SelectedIndices.Count > 0);
        }

        private void mobjListIncludes_DoubleClick(object sender, EventArgs e)
        {
            EditSelectedInclude();
        }

        /// <summary>
        /// Unlike the application edit, this stores the list only when the dialog returns OK.
        /// </summary>
        private void EditSelectedInclude()
        {
            if (this.mobjListIncludes.SelectedObjects.Length == 1)
            {
                PropertyPages.Dialogs.IncludeDialog objApplicationAdvancedDialog = new PropertyPages.Dialogs.IncludeDialog();
                objApplicationAdvancedDialog.Load(this, this.mobjListIncludes.SelectedObjects[0] as ConfigIncludeData);
                if (objApplicationAdvancedDialog.ShowDialog() == DialogResult.OK)
                {
                    ParentPropertyPage.SetPropertyObject("Includes", mobjListIncludes.Objects);
                    ReloadData("Includes");
                    this.mobjListIncludes.Refresh();
                }
            }
        }

        private void mobjButtonIncludesEdit_Click(object sender, EventArgs e)
        {
            EditSelectedInclude();
        }

        /// <summary>
        /// Same in-list removal pattern as themes, applied to the "Includes" key.
        /// </summary>
        private void mobjButtonIncludesDelete_Click(object sender, EventArgs e)
        {
            List<object> includes = new List<object>(this.mobjListIncludes.Objects);

            foreach (object objInclude in this.mobjListIncludes.SelectedObjects)
            {
                if (includes.Contains(objInclude))
                {
                    includes.Remove(objInclude);
                }
            }

            ParentPropertyPage.SetPropertyObject("Includes", includes.ToArray());
            ReloadData("Includes");
        }

        /// <summary>
        /// A new empty ConfigIncludeData is filled by the dialog and appended only on OK. On cancel
        /// it is dropped and the stored list is unchanged.
        /// </summary>
        private void mobjButtonIncludesAdd_Click(object sender, EventArgs e)
        {
            PropertyPages.Dialogs.IncludeDialog objApplicationAdvancedDialog = new PropertyPages.Dialogs.IncludeDialog();
            ConfigIncludeData objInclude = new ConfigIncludeData();
            objApplicationAdvancedDialog.Load(this, objInclude);
            if (objApplicationAdvancedDialog.ShowDialog() == DialogResult.OK)
            {
                List<object> objIncludeList = new List<object>(ParentPropertyPage.GetPropertyObject("Includes") as object[]);
                objIncludeList.Add(objInclude);
                ParentPropertyPage.SetPropertyObject("Includes", objIncludeList.ToArray());
                ReloadData("Includes");
                this.mobjListIncludes.Refresh(); 
            }
        }

        #endregion
	}
}
