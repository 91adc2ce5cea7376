/*
 * Lets the user pick a single type from a list and, on OK, generates a new class file based on
 * that type and adds it to the current Visual Studio project or project item. Available objects
 * pushed in by the base class are shown in the type selector. Choosing a type suggests a class
 * name, and OK or a double-click submits. OnClosing then reads the captured selection, fills a
 * template and saves it to a temporary directory. The saved file is then copied into the project.
 * If any step throws, the message is shown and closing is cancelled so the user can retry.
 */
namespace Gizmox.VSIntegration.Dialogs
{
	using Gizmox.WebGUI.Templates.Engine;
	using Gizmox.WebGUI.Templates.Engine.Generators;
    using Gizmox.WebGUI.Templates.Engine.Resolvers;
    using System.Windows.Forms;
    using Gizmox.WebGUI.Templates;
	using EnvDTE;
    using System;
    using System.IO;
    using System.ComponentModel;

    public class InheritanceDialog : ChooseDialogBase		
	{
		private ChooseTypeSelectorControl TypeSelector;
		protected Label mobjLabelDescription;
		protected Label mobjLabelName;
		private System.Windows.Forms.TextBox mobjTextName;
		public InheritanceDialog()
		{
			InitializeComponent();
			// Check boxes and multi-selection are turned off, so SelectedObject is the one chosen
			// type.
			this.TypeSelector.ListControl.CheckBoxes = false;
			this.TypeSelector.ListControl.MultiSelect = false;
		}
		protected override void OnAvailableObjectsChanged(object[] arrOldObjects, object[] arrNewObjects) {
			base.OnAvailableObjectsChanged(arrOldObjects, arrNewObjects);
			this.TypeSelector.ListControl.Objects = arrNewObjects;
		}
		protected override object[] GetSelectedObjects()
		{
			return this.TypeSelector.ListControl.SelectedObjects;
		}
		
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			
			if (this.DialogResult ==DialogResult.OK ) 
            {
                try
                {
                    this.GetSelectedObjects();
                    // SelectedObject reads the array stored by SubmitForm. A selection that is not
                    // ConfigTypeData skips generation and the dialog closes normally.
                    ConfigTypeData objType = this.SelectedObject as ConfigTypeData;
                    if (objType != null)
                    {
                        object objProjectItem = VWGHelperMethods.GetCurrentProjectItem();
                        if (objProjectItem != null)
                        {
                            Project objProject = null;
                            ProjectItem objProjectItem1 = null;
                            ProjectItems objProjectItems = null;
                            string strProjectItemPath = null;
                            string strCodeExtension = null;
                            string strDefaultNamespace = null;
                            objProjectItem1 = objProjectItem as ProjectItem;
                            // For a project item, the new file goes into the item's child items,
                            // and the namespace comes from the item's DefaultNamespace property.
                            if (objProjectItem1 != null)
                            {
                                strProjectItemPath = objProjectItem1.get_FileNames(0);
                                objProjectItems = objProjectItem1.ProjectItems;
                                objProject = objProjectItem1.ContainingProject;
                                strDefaultNamespace = (string)objProjectItem1.Properties.Item("DefaultNamespace").Value;
                            }
                            // If the current item was not a ProjectItem, it is tried as a Project,
                            // using the project's own items and DefaultNamespace. If neither cast
                            // succeeds, nothing is generated.
                            if (objProject == null)
                            {
                                objProject = objProjectItem as EnvDTE.Project;
                                if (objProject != null)
                                {
                                    strProjectItemPath = System.IO.Path.GetDirectoryName(objProject.FileName);
                                    objProjectItems = objProject.ProjectItems;
                                    strDefaultNamespace = (string)objProject.Properties.Item("DefaultNamespace").Value;
                                }
                            }
                            if (objProjectItems != null)
                            {
                                // Any project file not ending in "csproj" is treated as VB; for
                                // example, "App.vbproj" gives "vb".
                                strCodeExtension = objProject.FileName.EndsWith("csproj") ? "cs" : "vb";
                                ClassTemplate objTemplate; TempDirectoryGenerator objTempDir = new TempDirectoryGenerator();
                                RegisteredDirectoryResolver objTemplateResolver = new RegisteredDirectoryResolver("SOFTWARE\\Gizmox\\Templates\\4.0");
                                // CreateTemplate is virtual. The base version returns an
                                // InheritedTemplate, so the checks below decide which
                                // type-specific fields apply to the template actually returned.
                                objTemplate = this.CreateTemplate();
                                InheritedTemplate objInheritedTemplate = objTemplate as InheritedTemplate;
                                if(objInheritedTemplate != null ) 
                                {
                                    // The chosen type becomes the base class of the generated
                                    // class.
                                    objInheritedTemplate.BaseClass = objType.Name;
                                    objInheritedTemplate.BaseNamespace = objType.Namespace;
                                }
                                WrapperTemplate objWrapperTemplate = objTemplate as WrapperTemplate;
                                if (objWrapperTemplate != null)
                                {
                                    ConfigControlData objControlData = objType as ConfigControlData;
                                    // Only control data carries an inner type; for other types the
                                    // wrapped control type is left unset.
                                    if (objControlData != null)
                                    {
                                        objWrapperTemplate.WrappedControlType = objControlData.InnerType;
                                    }
                                }
                                objTemplate.Namespace = strDefaultNamespace;
                                // The class name is whatever the text box holds, which may be the
                                // "My" suggestion or the user's own text.
                                objTemplate.Name = this.mobjTextName.Text;
                                objTemplate.Language = strCodeExtension;
                                objTemplate.Save(objTempDir, objTemplateResolver);
                                // The file is first saved into the temporary directory and then
                                // copied from there into the project items.
                                objProjectItems.AddFromFileCopy(Path.Combine(objTempDir.TempDir, objTemplate.FileName));
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                    MessageBox.Show(E.Message);
                    // Cancelling the close keeps the dialog open with its current selection and
                    // name, so the user can correct them and press OK again.
                    e.Cancel = true;
                }
		    }
		}
		protected virtual ClassTemplate CreateTemplate() 
		{
            return new InheritedTemplate();
		}
		private void TypeSelector_SelectionChanged(object sender, EventArgs e) {
			object[] objItems= this.TypeSelector.ListControl.SelectedObjects;
			// An empty selection leaves the name box unchanged.
			if (objItems.Length > 0) {
				ConfigTypeData objType = objItems[0] as ConfigTypeData;
				
				if (objType != null) {
					// The suggested name overwrites anything already typed; for example, a type
					// named Button gives "MyButton".
					this.mobjTextName.Text = string.Format("My{0}", objType.Name);
				}
			}
		}
		
		
        
		// System.Windows.Forms.Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;
		
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.mobjLabelDescription = new System.Windows.Forms.Label();
            this.TypeSelector = new ChooseTypeSelectorControl();
            this.mobjTextName = new System.Windows.Forms.TextBox();
            this.mobjLabelName = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.TypeSelector);
            this.ContentPanel.Controls.Add(this.mobjLabelName);
            this.ContentPanel.Controls.Add(this.mobjTextName);
            this.ContentPanel.Controls.Add(this.mobjLabelDescription);
            this.ContentPanel.Size = new System.Drawing.Size(580, 355);
            // 
            // mobjLabelDescription
            // 
            this.mobjLabelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.mobjLabelDescription.Location = new System.Drawing.Point(0, 0);
            this.mobjLabelDescription.Name = "mobjLabelDescription";
            this.mobjLabelDescription.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.mobjLabelDescription.Size = new System.Drawing.Size(580, 31);
            this.mobjLabelDescription.TabIndex = 0;
            this.mobjLabelDescription.Text = "[Description here]";
            // 
            // TypeSelector
            // 
            this.TypeSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TypeSelector.Location = new System.Drawing.Point(0, 31);
            this.TypeSelector.Name = "TypeSelector";
            this.TypeSelector.Size = new System.Drawing.Size(580, 282);
            this.TypeSelector.TabIndex = 1;
            this.TypeSelector.SelectionChanged += new System.EventHandler(this.TypeSelector_SelectionChanged);
            this.TypeSelector.TitleMember = "Name";
            this.TypeSelector.VersionMember = "AssemblyVersion";
            this.TypeSelector.PictureMember = "ToolBoxPicture";
            this.TypeSelector.LanguageMember = "AssemblyCulture";
            this.TypeSelector.ItemDoubleClick += new System.EventHandler(this.TypeSelector_ItemDoubleClick);
            // 
            // mobjTextName
            // 
            this.mobjTextName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mobjTextName.Location = new System.Drawing.Point(0, 335);
            this.mobjTextName.Name = "mobjTextName";
            this.mobjTextName.Size = new System.Drawing.Size(580, 20);
            this.mobjTextName.TabIndex = 2;
            // 
            // mobjLabelName
            // 
            this.mobjLabelName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mobjLabelName.Location = new System.Drawing.Point(0, 313);
            this.mobjLabelName.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.mobjLabelName.Name = "mobjLabelName";
            this.mobjLabelName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.mobjLabelName.Size = new System.Drawing.Size(580, 22);
            this.mobjLabelName.TabIndex = 3;
            this.mobjLabelName.Text = "[Name]";
            this.mobjLabelName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // InheritanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 401);
            this.Name = "InheritanceDialog";
            this.Text = "InheritanceDialog";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// A double-click submits just like OK, so it triggers the same generation in OnClosing.
        /// </summary>
        private void TypeSelector_ItemDoubleClick(object sender, EventArgs e)
        {
            this.SubmitForm();
        }
	}
}
