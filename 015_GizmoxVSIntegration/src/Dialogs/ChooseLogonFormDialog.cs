using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Gizmox.VSIntegration;

namespace Gizmox.VSIntegration.Dialogs
{
	/// <summary>
	/// Same chooser as the applications dialog, with the tab caption and title changed for picking
	/// a logon form.
	/// </summary>
	public class ChooseLogonFormDialog : ChooseApplicationsDialog
	{
		#region Members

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
			// The base dialog's Dispose also runs and releases the controls built by the base
			// InitializeComponent.
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// mobjTabForms
			// 
			this.mobjTabForms.Text = "Logon Forms";
			// 
			// ChooseLogonFormDialog
			// 
			this.StartPosition = FormStartPosition.CenterScreen;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(561, 407);
			this.Name = "ChooseLogonFormDialog";
			this.Text = "Choose Logon Form";
			this.ResumeLayout(false);
		}


		#endregion

		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// The base constructor has already built the tab page, so this InitializeComponent only
		/// changes its text and the window settings.
		/// </summary>
		public ChooseLogonFormDialog()
		{
			InitializeComponent();
		}

		#endregion
	}
}
