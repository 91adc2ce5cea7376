/*
 * A user control that lets a host filter a list and pick an assembly file, and shows a title,
 * language, version and picture. Typing in the filter raises FilterChanged, and Clear empties the
 * text, which raises it again through the same handler. Browse raises AssemblySelected only after
 * the file dialog returns OK.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using VSShell = Microsoft.VisualStudio.Shell;
using VSShellInterop = Microsoft.VisualStudio.Shell.Interop;
using OLE = Microsoft.VisualStudio.OLE.Interop;

#endregion

namespace Gizmox.VSIntegration.Dialogs
{
	public partial class ChooseObjectSelectorHelperControl : UserControl
	{
		#region Ctor
		public ChooseObjectSelectorHelperControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Events
		public event EventHandler FilterChanged;
		public event EventHandler AssemblySelected;
		#endregion

		#region Handlers
		
		private void mobjTextFilter_TextChanged(object sender, EventArgs e)
		{
			// Clear is enabled only while the filter holds text.
			this.mobjButtonClear.Enabled = !string.IsNullOrEmpty(this.mobjTextFilter.Text);
			if (FilterChanged != null)
			{
				FilterChanged(this, EventArgs.Empty);
			}
		}

		private void mobjButtonClear_Click(object sender, EventArgs e)
		{
			// Setting the text fires TextChanged, which disables Clear and raises FilterChanged,
			// so no event is raised directly here.
			this.mobjTextFilter.Text = "";
		}

		private void mobjButtonBrowse_Click(object sender, EventArgs e)
		{
			// Cancelling the dialog raises nothing and leaves SelectedAssembly unchanged.
			if (this.mobjOpenAssemblyDialog.ShowDialog() == DialogResult.OK)
			{
				if (AssemblySelected != null)
				{
					AssemblySelected(this, EventArgs.Empty);
				}
			}
		}
		#endregion

		#region Propertys
		public string Filter
		{
			get { return mobjTextFilter.Text; }
		}
		public string SelectedAssembly
		{
			// Until a file is chosen, this returns the dialog's initial FileName set in
			// InitializeComponent.
			get { return mobjOpenAssemblyDialog.FileName; }
		}
		public string Title
		{
			get { return mobjGroupInfo.Text; }
			set { mobjGroupInfo.Text = value; }
		}
		public string Language
		{
			get { return mobjLabelLanguageInfo.Text; }
			set { mobjLabelLanguageInfo.Text = value; }
		}
		public string Version
		{
			get { return mobjLabelVersionInfo.Text; }
			set { mobjLabelVersionInfo.Text = value; }
		}
		public Image Picture
		{
			get { return mobjPictureInfo.Image; }
			set { mobjPictureInfo.Image = value; }
		} 
		#endregion
	}
}
