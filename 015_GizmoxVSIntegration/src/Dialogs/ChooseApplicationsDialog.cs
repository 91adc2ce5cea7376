/*
 * A selection dialog that shows a list of objects on a single "Forms" tab. When the base class
 * changes the available objects, the new array goes into the selector's list. The selected objects
 * are read back from that list, and double-clicking an item submits the dialog.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using Gizmox.VSIntegration;

namespace Gizmox.VSIntegration.Dialogs
{
	public class ChooseApplicationsDialog : ChooseDialogBase
	{
		#region Members

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only for an explicit dispose call and only if it
			// was created.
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
			this.mobjTabControl = new System.Windows.Forms.TabControl();
			this.mobjTabForms = new System.Windows.Forms.TabPage();
			this.ApplicationSelector = new ChooseFormSelectorControl();
			this.ContentPanel.SuspendLayout();
			this.mobjTabControl.SuspendLayout();
			this.mobjTabForms.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContentPanel
			// 
			this.ContentPanel.Controls.Add(this.mobjTabControl);
			this.ContentPanel.Size = new System.Drawing.Size(547, 361);
			// 
			// mobjTabControl
			// 
			this.mobjTabControl.Controls.Add(this.mobjTabForms);
			this.mobjTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjTabControl.Location = new System.Drawing.Point(0, 0);
			this.mobjTabControl.Name = "mobjTabControl";
			this.mobjTabControl.SelectedIndex = 0;
			this.mobjTabControl.Size = new System.Drawing.Size(547, 361);
			this.mobjTabControl.TabIndex = 3;
			// 
			// mobjTabForms
			// 
			this.mobjTabForms.Controls.Add(this.ApplicationSelector);
			this.mobjTabForms.Location = new System.Drawing.Point(4, 22);
			this.mobjTabForms.Name = "mobjTabForms";
			this.mobjTabForms.Padding = new System.Windows.Forms.Padding(13);
			this.mobjTabForms.Size = new System.Drawing.Size(539, 335);
			this.mobjTabForms.TabIndex = 0;
			this.mobjTabForms.Text = "Forms";
			this.mobjTabForms.UseVisualStyleBackColor = true;
			// 
			// ApplicationSelector
			// 
			this.ApplicationSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ApplicationSelector.Location = new System.Drawing.Point(13, 13);
			this.ApplicationSelector.Name = "ApplicationSelector";
			this.ApplicationSelector.Size = new System.Drawing.Size(513, 309);
			this.ApplicationSelector.TabIndex = 0;
			this.ApplicationSelector.TitleMember = "Name";
			this.ApplicationSelector.VersionMember = "AssemblyVersion";
			this.ApplicationSelector.PictureMember = "ToolBoxPicture";
			this.ApplicationSelector.LanguageMember = "AssemblyCulture";
			this.ApplicationSelector.ItemDoubleClick +=
				new System.EventHandler(this.ApplicationSelector_ItemDoubleClick);
			// 
			// ChooseApplicationsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(561, 407);
			this.Name = "ChooseApplicationsDialog";
			this.Text = "Choose Applications";
			this.Controls.SetChildIndex(this.ContentPanel, 0);
			this.ContentPanel.ResumeLayout(false);
			this.mobjTabControl.ResumeLayout(false);
			this.mobjTabForms.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		#endregion

		#endregion

		#region Constructors

		public ChooseApplicationsDialog()
		{
			InitializeComponent();
		}

		#endregion
		#region Methods

		protected override void OnAvailableObjectsChanged(object[] arrOldObjects, object[] arrNewObjects)
		{
			// The base handler runs first and the list is refreshed afterwards, so the list always
			// shows the new array.
			base.OnAvailableObjectsChanged(arrOldObjects, arrNewObjects);

			this.ApplicationSelector.ListControl.Objects = arrNewObjects;
		}

		/// <summary>
		/// The base class calls this to collect the result, and the list's current selection is
		/// returned unchanged.
		/// </summary>
		protected override object[] GetSelectedObjects()
		{
			return this.ApplicationSelector.ListControl.SelectedObjects;
		}

		#endregion
		#region Delegates

		private void ApplicationSelector_ItemDoubleClick(object sender, EventArgs e)
		{
			// A double-click acts like confirming the dialog, so the clicked item is accepted
			// without pressing a button.
			SubmitForm();
		}
		
		#endregion

		#region Vars

		private System.Windows.Forms.TabControl mobjTabControl;
		private ChooseFormSelectorControl ApplicationSelector;
		protected System.Windows.Forms.TabPage mobjTabForms;
		private System.ComponentModel.IContainer components = null;
		#endregion
	}
}
