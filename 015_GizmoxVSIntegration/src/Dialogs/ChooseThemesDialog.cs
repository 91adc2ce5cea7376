/*
 * Shows a single-tab dialog for picking a theme. Available objects from the base dialog are handed
 * to a form selector. The dialog's result is the selector's selected objects, and double-clicking
 * an item submits the form. InitializeComponent runs in the constructor so the selector exists
 * before either override uses it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Gizmox.VSIntegration.Dialogs
{
    /// <summary>
    /// Represents a Themes choose dialog
    /// </summary>
    public class ChooseThemesDialog : ChooseDialogBase
    {
        private IContainer components = null;
        private TabControl mobjTabControl;
        /// <summary>
        /// Protected, so deriving classes can reach the themes tab page.
        /// </summary>
        protected TabPage mobjThemesForms;
        private ChooseFormSelectorControl ThemeSelector;

        /// <summary>
        /// Initializes a new instance of the ChooseThemesDialog class.
        /// </summary>
        public ChooseThemesDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when [available objects changed]. Used by deriving classes to take actions when list changes.
        /// </summary>
        /// <param name="arrOldObjects">The array old objects.</param>
        /// <param name="arrNewObjects">The ARR new objects.</param>
        protected override void OnAvailableObjectsChanged(object[] arrOldObjects, object[] arrNewObjects)
        {
            base.OnAvailableObjectsChanged(arrOldObjects, arrNewObjects);
            this.ThemeSelector.ListControl.Objects = arrNewObjects;
        }

        /// <summary>
        /// Gets an array of selected objects to be returned by this dialog.
        /// </summary>
        protected override object[] GetSelectedObjects()
        {
            // The selection is read from the list control at call time and is not cached by this
            // dialog.
            return this.ThemeSelector.ListControl.SelectedObjects;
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

        private void InitializeComponent()
        {
            this.mobjTabControl = new System.Windows.Forms.TabControl();
            this.mobjThemesForms = new System.Windows.Forms.TabPage();
            this.ThemeSelector = new Gizmox.VSIntegration.Dialogs.ChooseFormSelectorControl();
            this.ContentPanel.SuspendLayout();
            this.mobjTabControl.SuspendLayout();
            this.mobjThemesForms.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.mobjTabControl);
            // 
            // mobjTabControl
            // 
            this.mobjTabControl.Controls.Add(this.mobjThemesForms);
            this.mobjTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjTabControl.Location = new System.Drawing.Point(0, 0);
            this.mobjTabControl.Name = "mobjTabControl";
            this.mobjTabControl.SelectedIndex = 0;
            this.mobjTabControl.Size = new System.Drawing.Size(494, 332);
            this.mobjTabControl.TabIndex = 4;
            // 
            // mobjThemesForms
            // 
            this.mobjThemesForms.Controls.Add(this.ThemeSelector);
            this.mobjThemesForms.Location = new System.Drawing.Point(4, 22);
            this.mobjThemesForms.Name = "mobjThemesForms";
            this.mobjThemesForms.Padding = new System.Windows.Forms.Padding(13);
            this.mobjThemesForms.Size = new System.Drawing.Size(486, 306);
            this.mobjThemesForms.TabIndex = 0;
            this.mobjThemesForms.Text = "Themes";
            this.mobjThemesForms.UseVisualStyleBackColor = true;
            // 
            // ApplicationSelector
            // 
            this.ThemeSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ThemeSelector.LanguageMember = "AssemblyCulture";
            this.ThemeSelector.Location = new System.Drawing.Point(13, 13);
            this.ThemeSelector.Name = "ApplicationSelector";
            this.ThemeSelector.PictureMember = "ToolBoxPicture";
            this.ThemeSelector.Size = new System.Drawing.Size(460, 280);
            this.ThemeSelector.TabIndex = 0;
            this.ThemeSelector.TitleMember = "Name";
            this.ThemeSelector.VersionMember = "AssemblyVersion";
            this.ThemeSelector.ItemDoubleClick += new System.EventHandler(ThemeSelector_ItemDoubleClick);
            // 
            // ChooseThemesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 378);
            this.Name = "ChooseThemesDialog";
            this.Text = "ChooseThemesDialog";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            this.mobjTabControl.ResumeLayout(false);
            this.mobjThemesForms.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void ThemeSelector_ItemDoubleClick(object sender, EventArgs e)
        {
            // A double-click acts as a shortcut for submitting the dialog with the item just
            // clicked as the current selection.
            SubmitForm();
        }
    }
}
