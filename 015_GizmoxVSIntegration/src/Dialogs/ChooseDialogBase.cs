/*
 * Base dialog for choosing objects: callers assign the available objects, or checked objects, and
 * each assignment calls a virtual hook with the old and new arrays so subclasses can refresh their
 * controls. On OK, SubmitForm takes the checked and selected objects through virtual getters,
 * stores them, sets DialogResult to OK and closes; Cancel only sets DialogResult to Cancel and
 * closes. Results are then read from CheckedObjects, SelectedObjects or SelectedObject.
 */
namespace Gizmox.VSIntegration.Dialogs
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
	public class ChooseDialogBase : Form
	{
		protected ImageList DialogImages;
		/// <summary>
		/// Docked to fill the space above the bottom button strip; subclasses add their own
		/// controls here.
		/// </summary>
		protected Panel ContentPanel;
		private object[] mobjAvailableObjects = null;
		private object[] mobjCheckedObjects = null;
		private object[] mobjSelectedObjects = null;
		
		public ChooseDialogBase()
		{
			InitializeComponent();
			
		}

		public object[] AvailableObjects 
		{
			
			get {
				return this.mobjAvailableObjects;
			}
			set {
				object[] objOld = this.mobjAvailableObjects;
				this.mobjAvailableObjects = value;
				// The hook runs after the field is updated, so reading AvailableObjects inside it
				// already returns the new array.
				this.OnAvailableObjectsChanged(objOld, this.mobjAvailableObjects);
			}
		}

		public object[] CheckedObjects 
		{
			get 
			{
				return this.mobjCheckedObjects;
			}
			set 
			{
				object[] objOld = this.mobjCheckedObjects;
				this.mobjCheckedObjects = value;
				
				this.OnCheckedObjectsChanged(objOld, this.mobjCheckedObjects);
				
			}
		}

		/// <summary>
		/// Empty by default; subclasses override to show the new checked set.
		/// </summary>
		protected virtual void OnCheckedObjectsChanged(object[] objOldObects, object[] mobjCheckedObjects)
		{
		}
		
		protected virtual void OnAvailableObjectsChanged(object[] arrOldObjects, object[] arrNewObjects)
		{
		}

		private void mobjButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void mobjButtonOK_Click(object sender, System.EventArgs e)
		{
			this.SubmitForm();
		}

		protected void SubmitForm() {
			// The choice is taken before DialogResult is set: setting it may close the dialog at
			// once, and the closing handlers read the choice.
			this.mobjCheckedObjects = this.GetCheckedObjects();
			// These lines write the fields directly rather than through the CheckedObjects setter,
			// so OnCheckedObjectsChanged does not run on submit.
			this.mobjSelectedObjects = this.GetSelectedObjects();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// The base version returns the stored array, so without an override, submitting leaves the
		/// checked objects as they were.
		/// </summary>
		protected virtual object[] GetCheckedObjects() {
			return this.mobjCheckedObjects;
		}
		
		protected virtual object[] GetSelectedObjects() {
			return this.mobjSelectedObjects;
		}
		public object[] SelectedObjects {
			get {
				return this.mobjSelectedObjects;
			}
		}
		
		/// <summary>
		/// Returns null when nothing has been selected, whether the array is null or empty;
		/// otherwise returns the first element.
		/// </summary>
		public object SelectedObject {
			get {
				if (this.mobjSelectedObjects != null) {
					if (this.mobjSelectedObjects.Length > 0) {
						return this.mobjSelectedObjects[0];
					}
				}
				return null;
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
            this.components = new System.ComponentModel.Container();
            this.DialogImages = new System.Windows.Forms.ImageList(this.components);
            this.ContentPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Button buttonOK = new Button();
            System.Windows.Forms.Button buttonCancel = new Button();
            System.Windows.Forms.Button buttonReset = new Button();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonOK);
            panel1.Controls.Add(buttonCancel);
            panel1.Controls.Add(buttonReset);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(7, 339);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(494, 32);
            panel1.TabIndex = 1;
            // 
            // buttonOK
            // 
            buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            buttonOK.Location = new System.Drawing.Point(335, 9);
            buttonOK.Name = "mobjButtonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(this.mobjButtonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(416, 9);
            buttonCancel.Name = "mobjButtonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(this.mobjButtonCancel_Click);
            // 
            // buttonReset
            // 
            buttonReset.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            buttonReset.Location = new System.Drawing.Point(254, 9);
            buttonReset.Name = "mobjButtonReset";
            buttonReset.Size = new System.Drawing.Size(75, 23);
            buttonReset.TabIndex = 0;
            buttonReset.Text = "&Reset";
            buttonReset.UseVisualStyleBackColor = true;
            buttonReset.Visible = false;
            // 
            // DialogImages
            // 
            this.DialogImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.DialogImages.ImageSize = new System.Drawing.Size(16, 16);
            this.DialogImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(7, 7);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(494, 332);
            this.ContentPanel.TabIndex = 2;
            // 
            // ChooseDialogBase
            // 
            this.AcceptButton = buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = buttonCancel;
            this.ClientSize = new System.Drawing.Size(508, 378);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(panel1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseDialogBase";
            this.Padding = new System.Windows.Forms.Padding(7);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DialogBase";
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
