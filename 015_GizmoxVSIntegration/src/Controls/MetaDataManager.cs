/*
 * A WinForms user control that shows meta data entries in a list with Name, Content and Http-Equiv
 * columns, beside Add, Remove and Edit buttons. Load puts a caller's entries into the list, and
 * MetaDataEntries reads them back as a typed array. Each add, edit or removal builds a new object
 * array, assigns it to the list's Objects and then raises MetaDataChanged. Clicking Edit and
 * double-clicking a row share one path that opens MetaDataDialog. Selection changes decide which
 * buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gizmox.VSIntegration.PropertyPages.Dialogs;

namespace Gizmox.VSIntegration.Controls
{
    /// <summary>
    /// Class MetaDataManager
    /// </summary>
    public class MetaDataManager : UserControl
    {
        /// <summary>
        /// Property that gets the meta data entries.
        /// </summary>
        public ConfigMetaDataData[] MetaDataEntries
        {
            get
            {
                // The caller gets a new array, so replacing its elements does not change the
                // list's entries; the entries themselves are the same instances.
                // A list never loaded (an application without meta data) has no objects yet.
                object[] arrObjects = mobjListMetaData.Objects ?? new object[0];
                // Array.CopyTo checks each element's type, so every object in the list must be a
                // ConfigMetaDataData or this copy throws.
                ConfigMetaDataData[] arrConfigMetaDataData = new ConfigMetaDataData[arrObjects.Length];
                arrObjects.CopyTo(arrConfigMetaDataData, 0);
                return arrConfigMetaDataData;
            }
        }

        /// <summary>
        /// A <see cref="T:System.EventHandler"/> that stores the <see cref="MetaDataChanged"/> event handler.  
        /// </summary>
        private EventHandler mobjMetaDataChangedHandler;

        /// <summary>
        /// Event that occurs when the metadata entries have changed.
        /// </summary>
        public event EventHandler MetaDataChanged
        {
            // The accessors keep the subscribers in a private delegate field so that
            // OnMetaDataChanged can invoke them directly.
            add { mobjMetaDataChangedHandler = (EventHandler)Delegate.Combine(mobjMetaDataChangedHandler, value); }
            remove { mobjMetaDataChangedHandler = (EventHandler)Delegate.Remove(mobjMetaDataChangedHandler, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaDataManager"/> class.
        /// </summary>
        public MetaDataManager()
        {
            // The buttons start with Edit and Remove disabled until a selection change calls
            // InitializeButtons.
            InitializeComponent();
        }

        /// <summary>
        /// Loads the specified ConfigMetaDataData list.
        /// </summary>
        /// <param name="arrConfigMetaDataData">The ConfigMetaDataData list.</param>
        public void Load(ConfigMetaDataData[] arrConfigMetaDataData)
        {
            //Sets the data to the metadata manager
            mobjListMetaData.Objects = arrConfigMetaDataData;
        }

        /// <summary>
        /// Edits the selected meta data.
        /// </summary>
        private void EditSelectedMetaData()
        {
            // The same single-selection rule that enables the Edit button, checked here again
            // because a double-click reaches this method without the button.
            if (mobjListMetaData.SelectedObjects.Length == 1)
            {
                MetaDataDialog objMetaDataDialog = new MetaDataDialog();
                // The dialog gets a new ConfigMetaDataData built from the selected entry, not the
                // entry itself, and the list's array is only replaced when the dialog returns OK.
                ConfigMetaDataData objMetaData = new ConfigMetaDataData(mobjListMetaData.SelectedObjects[0] as ConfigMetaDataData);

                objMetaDataDialog.Load(objMetaData);

                //Show the dialog
                if (objMetaDataDialog.ShowDialog() == DialogResult.OK)
                {
                    // The array is cloned so that a new array, not the one the list already holds,
                    // is assigned back to Objects.
                    object[] arrMetaData = mobjListMetaData.Objects.Clone() as object[];

                    if (objMetaData != null)
                    {
                        // The edited instance takes the selected row's position; selecting the
                        // third row, for example, replaces index 2.
                        arrMetaData.SetValue(objMetaData, mobjListMetaData.SelectedIndices[0]);
                        mobjListMetaData.Objects = arrMetaData;
                        mobjListMetaData.Refresh();

                        OnMetaDataChanged();
                    }
                }
            }
        }

        private void mobjButtonMetaDataAdd_Click(object sender, EventArgs e)
        {
            MetaDataDialog objMetaDataDialog = new MetaDataDialog();
            // The new entry starts empty and is filled in by the dialog; on any result other than
            // OK it is dropped.
            ConfigMetaDataData objMetaData = new ConfigMetaDataData();

            objMetaDataDialog.Load(objMetaData);

            //Show the dialog
            if (objMetaDataDialog.ShowDialog() == DialogResult.OK)
            {
                if (objMetaData != null)
                {
                    // With no objects yet the count is 0; with 3 entries a 4-element array is
                    // built and the new entry goes at index 3, the end of the list.
                    int intObjectsCount = mobjListMetaData.Objects != null ? mobjListMetaData.Objects.Length : 0;
                    object[] arrMetaData = new object[intObjectsCount + 1];

                    if (mobjListMetaData.Objects != null)
                        mobjListMetaData.Objects.CopyTo(arrMetaData, 0);

                    arrMetaData.SetValue(objMetaData, intObjectsCount);
                    mobjListMetaData.Objects = arrMetaData;
                    mobjListMetaData.Refresh();

                    OnMetaDataChanged();
                }
            }
        }

        private void mobjButtonMetaDataDelete_Click(object sender, EventArgs e)
        {
            // Removal works on a copy of the objects, so the list only changes when the filtered
            // array is assigned back.
            List<object> colMetaData = new List<object>();

            colMetaData.AddRange(mobjListMetaData.Objects);

            foreach (object objMetaDataItem in mobjListMetaData.SelectedObjects)
            {
                // Remove takes out the first element equal to the selected object, one per
                // selected item.
                if (colMetaData.Contains(objMetaDataItem))
                    colMetaData.Remove(objMetaDataItem);
            }

            mobjListMetaData.Objects = colMetaData.ToArray();

            // Unlike add and edit, removal changes which rows can be selected, so the button
            // states are updated here.
            InitializeButtons();

            OnMetaDataChanged();
        }

        private void mobjButtonMetaDataEdit_Click(object sender, EventArgs e)
        {
            this.EditSelectedMetaData();
        }

        private void mobjListMetaData_DoubleClick(object sender, EventArgs e)
        {
            this.EditSelectedMetaData();
        }

        private void mobjListMetaData_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitializeButtons();
        }

        /// <summary>
        /// Initializes the enabled state of the buttons according to the state of the application.
        /// </summary>
        private void InitializeButtons()
        {
            // Edit needs exactly one selected row; Remove works on one or more.
            mobjButtonMetaDataEdit.Enabled = mobjListMetaData.SelectedIndices.Count == 1;
            mobjButtonMetaDataDelete.Enabled = mobjListMetaData.SelectedIndices.Count > 0;
        }

        private void OnMetaDataChanged()
        {
            // Without subscribers nothing happens; otherwise every handler gets this control as
            // sender and empty arguments.
            if (mobjMetaDataChangedHandler != null)
                mobjMetaDataChangedHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the child controls are
            // disposed by the base class.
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
            this.mobjPanelApplicationButtons = new System.Windows.Forms.Panel();
            this.mobjButtonMetaDataEdit = new System.Windows.Forms.Button();
            this.mobjButtonMetaDataDelete = new System.Windows.Forms.Button();
            this.mobjButtonMetaDataAdd = new System.Windows.Forms.Button();
            this.mobjListMetaData = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.mobjColumnName = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnContent = new System.Windows.Forms.ColumnHeader();
            this.mobjColumnHttpEquiv = new System.Windows.Forms.ColumnHeader();
            this.mobjPanelApplicationButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // mobjPanelApplicationButtons
            // 
            this.mobjPanelApplicationButtons.Controls.Add(this.mobjButtonMetaDataEdit);
            this.mobjPanelApplicationButtons.Controls.Add(this.mobjButtonMetaDataDelete);
            this.mobjPanelApplicationButtons.Controls.Add(this.mobjButtonMetaDataAdd);
            this.mobjPanelApplicationButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.mobjPanelApplicationButtons.Location = new System.Drawing.Point(370, 0);
            this.mobjPanelApplicationButtons.Name = "mobjPanelApplicationButtons";
            this.mobjPanelApplicationButtons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.mobjPanelApplicationButtons.Size = new System.Drawing.Size(61, 227);
            this.mobjPanelApplicationButtons.TabIndex = 14;
            // 
            // mobjButtonMetaDataEdit
            // 
            this.mobjButtonMetaDataEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonMetaDataEdit.Enabled = false;
            this.mobjButtonMetaDataEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjButtonMetaDataEdit.ImageKey = "edit";
            this.mobjButtonMetaDataEdit.Location = new System.Drawing.Point(3, 50);
            this.mobjButtonMetaDataEdit.Name = "mobjButtonMetaDataEdit";
            this.mobjButtonMetaDataEdit.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonMetaDataEdit.TabIndex = 2;
            this.mobjButtonMetaDataEdit.Text = "Edit";
            this.mobjButtonMetaDataEdit.UseVisualStyleBackColor = true;
            this.mobjButtonMetaDataEdit.Click += new System.EventHandler(this.mobjButtonMetaDataEdit_Click);
            // 
            // mobjButtonMetaDataDelete
            // 
            this.mobjButtonMetaDataDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonMetaDataDelete.Enabled = false;
            this.mobjButtonMetaDataDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjButtonMetaDataDelete.ImageKey = "delete";
            this.mobjButtonMetaDataDelete.Location = new System.Drawing.Point(3, 25);
            this.mobjButtonMetaDataDelete.Name = "mobjButtonMetaDataDelete";
            this.mobjButtonMetaDataDelete.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonMetaDataDelete.TabIndex = 1;
            this.mobjButtonMetaDataDelete.Text = "Remove";
            this.mobjButtonMetaDataDelete.UseVisualStyleBackColor = true;
            this.mobjButtonMetaDataDelete.Click += new System.EventHandler(this.mobjButtonMetaDataDelete_Click);
            // 
            // mobjButtonMetaDataAdd
            // 
            this.mobjButtonMetaDataAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjButtonMetaDataAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjButtonMetaDataAdd.ImageKey = "AddForm";
            this.mobjButtonMetaDataAdd.Location = new System.Drawing.Point(3, 0);
            this.mobjButtonMetaDataAdd.Name = "mobjButtonMetaDataAdd";
            this.mobjButtonMetaDataAdd.Size = new System.Drawing.Size(55, 25);
            this.mobjButtonMetaDataAdd.TabIndex = 0;
            this.mobjButtonMetaDataAdd.Text = "Add";
            this.mobjButtonMetaDataAdd.UseVisualStyleBackColor = true;
            this.mobjButtonMetaDataAdd.Click += new System.EventHandler(this.mobjButtonMetaDataAdd_Click);
            // 
            // mobjListMetaData
            // 
            this.mobjListMetaData.AllowColumnReorder = true;
            this.mobjListMetaData.CheckBoxBindingProperty = "";
            this.mobjListMetaData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.mobjColumnName,
            this.mobjColumnContent,
            this.mobjColumnHttpEquiv});
            this.mobjListMetaData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjListMetaData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjListMetaData.FullRowSelect = true;
            this.mobjListMetaData.HideSelection = false;
            this.mobjListMetaData.Location = new System.Drawing.Point(0, 0);
            this.mobjListMetaData.Name = "mobjListMetaData";
            this.mobjListMetaData.Size = new System.Drawing.Size(370, 227);
            this.mobjListMetaData.TabIndex = 15;
            this.mobjListMetaData.Tag = "";
            this.mobjListMetaData.UseCompatibleStateImageBehavior = false;
            this.mobjListMetaData.View = System.Windows.Forms.View.Details;
            this.mobjListMetaData.SelectedIndexChanged += new System.EventHandler(this.mobjListMetaData_SelectedIndexChanged);
            this.mobjListMetaData.DoubleClick += new System.EventHandler(this.mobjListMetaData_DoubleClick);
            // 
            // mobjColumnName
            // 
            this.mobjColumnName.Tag = "Name";
            this.mobjColumnName.Text = "Name";
            this.mobjColumnName.Width = 115;
            // 
            // mobjColumnContent
            // 
            this.mobjColumnContent.Tag = "Content";
            this.mobjColumnContent.Text = "Content";
            this.mobjColumnContent.Width = 115;
            // 
            // mobjColumnHttpEquiv
            // 
            this.mobjColumnHttpEquiv.Tag = "HttpEquiv";
            this.mobjColumnHttpEquiv.Text = "Http-Equiv";
            this.mobjColumnHttpEquiv.Width = 115;
            // 
            // MetaDataManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjListMetaData);
            this.Controls.Add(this.mobjPanelApplicationButtons);
            this.Name = "MetaDataManager";
            this.Size = new System.Drawing.Size(431, 227);
            this.mobjPanelApplicationButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private variables

        /// <summary>
        /// Fields created and wired up by InitializeComponent; the list view holds the entries, and
        /// the panel keeps the three buttons docked on the right.
        /// </summary>
        private System.Windows.Forms.Panel mobjPanelApplicationButtons;
        private System.Windows.Forms.Button mobjButtonMetaDataEdit;
        private System.Windows.Forms.Button mobjButtonMetaDataDelete;
        private System.Windows.Forms.Button mobjButtonMetaDataAdd;
        private ExtendedListView mobjListMetaData;
        private System.Windows.Forms.ColumnHeader mobjColumnName;
        private System.Windows.Forms.ColumnHeader mobjColumnContent;
        private System.Windows.Forms.ColumnHeader mobjColumnHttpEquiv;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
