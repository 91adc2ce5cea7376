/*
 * Binds child controls to properties of a parent property page, using each control's string Tag as
 * the property name. InitPage loads every tagged control from the parent page, then hooks
 * validation and write-back events, then applies the notification helper. LoadData, HookupEvents
 * and SaveControlData each walk the control tree recursively, so nested containers are covered.
 * SaveData pushes each control's current value through the same handler the change events use.
 * Dirtiness and validity are decided by the parent page.
 */
#region Code

#region Imports

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using Microsoft.VisualStudio.Editors.PropertyPages;

using Gizmox.VSIntegration.Controls;
using Gizmox.VSIntegration.PropertyPages.Dialogs;

#endregion

namespace Gizmox.VSIntegration.PropertyPages
{
	public class VWGPropertyPagePanelBase : PropPageUserControlBase
	{
		private IContainer components;
		/// <summary>
		/// Holds images keyed "add", "delete" and "edit" for derived panels.
		/// </summary>
		protected ImageList mobjImageList;
		/// <summary>
		/// Marks a control whose value the parent page rejects during validation.
		/// </summary>
		private ErrorProvider mobjErrorProvider;
		/// <summary>
		/// Source and target of every bound value; loading, saving and validation dereference it,
		/// so it must be set before any of them run.
		/// </summary>
		VWGPropertyPageBase parentPropertyPage;
		
		public VWGPropertyPagePanelBase(VWGPropertyPageBase parentPropertyPage) 
		{
			this.parentPropertyPage = parentPropertyPage;
			this.Font = VWGHelperMethods.GetDialogFont();
			InitializeComponent();
		}

		public VWGPropertyPagePanelBase() : 
			this(null) 
		{
			InitializeComponent();
		}

		internal VWGPropertyPageBase ParentPropertyPage
		{
			get { return parentPropertyPage; }
			set { parentPropertyPage = value; }
		}

		protected override void InitPage()
		{
			// Values are loaded before handlers are attached, so loading does not fire the change
			// handlers and write the values just read back to the page.
			base.InitPage();
			LoadData(this, null);
			// Register events for values changes
			HookupEvents(this, true);
			ApplyNotificationHelper();
		}

		protected virtual void ApplyNotificationHelper()
		{
			// apply notification helper
			VWGHelperMethods.ApplyNotificationHelper(this);
		}

		public void LoadData(string strFilter) 
		{
			LoadData(this, strFilter);
		}

		public void LoadData(PropertyPageDialogBase objDialog)
		{
			LoadData(objDialog, null);
		}

		/// <summary>
		/// Passing false attaches only Validating handlers, so dialog edits are not written back as
		/// they happen; SaveData pushes them in one pass.
		/// </summary>
		public void HookupEvents(PropertyPageDialogBase objDialog) 
		{
			HookupEvents(objDialog, false);
		}

		public void LoadData(PropertyPageDialogBase objDialog, string strFilter)
		{
			// The dialog is treated as a Control so the same tree walk serves both panels and
			// dialogs.
			LoadData((Control)objDialog, strFilter);
		}


		public void SaveData(PropertyPageDialogBase objDialog)
		{

			SaveControlData(objDialog);
			return;
		}

		#region SaveControlData

		/// <summary>
		/// Each control goes through the change handler, which writes only when its value differs
		/// from the page's; untagged controls are skipped by the handler, but their children are
		/// still visited.
		/// </summary>
		private void SaveControlData(Control objControl)
		{
			if (objControl != null)
			{
				HandleControlValueChanged(objControl, EventArgs.Empty);

				foreach (Control objChildControl in objControl.Controls)
				{
					SaveControlData(objChildControl);
				}
			}
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing) 
		{
			base.Dispose(disposing);
			// Clearing the field afterwards makes IsValidData report false for a disposed panel.
			if (parentPropertyPage != null) 
			{
				parentPropertyPage.Dispose();
				parentPropertyPage = null;
			}
		}

		#endregion

		#region ReloadData
		/// <summary>
		/// Reloads all data
		/// </summary>
		protected void ReloadData(string strFilter)
		{
			LoadData(this, strFilter);
		}

		#endregion

		#region  HandleControlValueChanged

		/// <summary>
		/// Called when a control value changed
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">the arguments</param>
		private void HandleControlValueChanged(object sender, EventArgs e)
		{
			Control objControl = sender as Control;
			if (objControl != null && objControl.Tag != null)
			{
				string strName = objControl.Tag.ToString();
				
				if (!string.IsNullOrEmpty(strName)) 
				{
					string strValue = null;
					TextBox objTextBox = objControl as TextBox;
					CheckBox objCheckBox = objControl as CheckBox;
					ComboBox objComboBox = objControl as ComboBox;

					// The stored string is the comparison baseline; for checkboxes it is replaced
					// below by a value built from the stored check state.
					string strLocalValue = ParentPropertyPage.GetPropertyString(strName);

					if (objCheckBox != null) 
					{
						// An indeterminate checkbox yields no value, so nothing is written for it.
						if  (objCheckBox.CheckState == CheckState.Indeterminate )
						{
							strValue = null;
						}
						else
						{
							strValue = objCheckBox.Checked.ToString(CultureInfo.InvariantCulture);
						}

						CheckState objCheckState = ParentPropertyPage.GetPropertyCheckState(strName);
						if (objCheckState == CheckState.Indeterminate)
						{
							strLocalValue = null;
						}
						else
						{
							// Example: a stored state of Checked gives "True", and a checkbox the
							// user cleared gives "False", so the two differ and "False" is
							// written.
							strLocalValue = (objCheckState == CheckState.Checked).ToString();
						}
					}
					else if (objComboBox != null) 
					{
				 		// The combo stores its selected position, not the item text; with nothing
				 		// selected this is "-1".
				 		strValue = objComboBox.SelectedIndex.ToString(CultureInfo.InvariantCulture);
					}
					else if (objTextBox != null) 
					{
						// The parent page normalizes the text for this property before it is
						// compared and stored.
						strValue = ParentPropertyPage.Normalize(strName, objControl.Text);
					}
					else 
					{	
						strValue = objControl.Text;
					}

					// check data and setup
					if (strValue != null && 
						!string.Equals(strValue, strLocalValue, StringComparison.Ordinal))
					{
						// Because the comparison is ordinal, a change in letter case alone still
						// counts as a change and is written.
						ParentPropertyPage.SetPropertyString(strName, strValue);
					}
				}
			}
		}
		#endregion

		#region HandleControlValidating
		/// <summary>
		/// Called when a control is validating
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">the arguments</param>
		private void HandleControlValidating(object sender, CancelEventArgs e)
		{
			mobjErrorProvider.Clear();
			Control objControl = sender as Control;

			if (objControl != null && 
				(objControl is TextBox || objControl is CheckBox))
			{
				string strName = objControl.Tag as string;

				if (!string.IsNullOrEmpty(strName)) 
				{
					string strValue = string.Empty;
					if (objControl is TextBox) 
					{
						strValue = ((TextBox)objControl).Text;
					}
					else if (objControl is CheckBox)
					{
						strValue = ((CheckBox)objControl).Checked.ToString(CultureInfo.InvariantCulture);
					}

					// check data and setup
					if (!ParentPropertyPage.IsValidPropertyValue(strName, strValue))
					{
						// Cancelling keeps focus in the control until its value passes the parent
						// page's check.
						e.Cancel = true;
						mobjErrorProvider.SetError(objControl, 
							"Value type does not match field.");
					}
				}
			}
		}
		#endregion

		#region HookupEvents

		/// <summary>
		///  Hookup some control events
		/// </summary>
		/// <param name="objControl">The control</param>
		/// <param name="blnHandleLostFocus">true if we should handle LostFocus event</param>
		private void HookupEvents(Control objControl, bool blnHandleLostFocus)
		{
			// Only controls with a non-empty string Tag get handlers, but all children are still
			// visited below.
			if (objControl.Tag is string && 
				!string.IsNullOrEmpty(Convert.ToString(objControl.Tag))) 
			{
				// Checkboxes and combo boxes get no Validating handler, because their values are
				// limited to check states and list positions.
				CheckBox objCheckBox = objControl as CheckBox;
				ComboBox objComboBox = objControl as ComboBox;

				// In case of combo and checkbox passes all
				if (objCheckBox == null && objComboBox == null) {
					// Validates data
					objControl.Validating += new CancelEventHandler(HandleControlValidating);
				}

				// With write-back enabled, checkboxes write on CheckedChanged, combos on
				// SelectedIndexChanged, and any other control when it loses focus.
				if (blnHandleLostFocus) {

					if (objCheckBox != null) 
					{
						objCheckBox.CheckedChanged += new EventHandler(HandleControlValueChanged);
					}
					else if (objComboBox != null) 
					{
						objComboBox.SelectedIndexChanged += new EventHandler(HandleControlValueChanged);
					}
					else 
					{
						// Checks for leaving the control
						objControl.LostFocus += new EventHandler(HandleControlValueChanged);
					}
				}
			}

			foreach (Control objChildControl in objControl.Controls)
			{
				HookupEvents(objChildControl, blnHandleLostFocus);
			}
		}

		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VWGPropertyPagePanelBase));
			this.mobjImageList = new System.Windows.Forms.ImageList(this.components);
			this.mobjErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mobjErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// mobjImageList
			// 
			this.mobjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjImageList.ImageStream")));
			this.mobjImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mobjImageList.Images.SetKeyName(0, "add");
			this.mobjImageList.Images.SetKeyName(1, "delete");
			this.mobjImageList.Images.SetKeyName(2, "edit");
			// 
			// mobjErrorProvider
			// 
			this.mobjErrorProvider.ContainerControl = this;
			// 
			// VWGPropertyPagePanelBase
			// 
			this.Name = "VWGPropertyPagePanelBase";
			((System.ComponentModel.ISupportInitialize)(this.mobjErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region LoadData
		private void LoadData(Control objControl, string strFilter)
		{
			string strName = objControl.Tag as string;

			if (!string.IsNullOrEmpty(strName)) 
			{
				// An empty filter loads every tagged control; otherwise only the control whose Tag
				// equals the filter, while the recursion still searches all children.
				if (string.IsNullOrEmpty(strFilter) || strFilter == strName)
				{
					CheckBox objCheckBox = objControl as CheckBox;
					if (objCheckBox != null) 
					{
						objCheckBox.CheckState = ParentPropertyPage.GetPropertyCheckState(strName);
					}
					else 
					{
						ExtendedListView objListView = objControl as ExtendedListView;
						if (objListView != null)
						{
							objListView.Objects = (object[])ParentPropertyPage.GetPropertyObject(strName);
							
						}
						else 
						{
							string strValue = (string)ParentPropertyPage.GetPropertyString(strName);
							ComboBox objComboBox = objControl as ComboBox;
							if (objComboBox != null)
							{
								int intIndex = -1;
								// Example: a stored "2" selects the third item when there are at
								// least three; "5" with three items, or a non-numeric string,
								// leaves the selection unchanged.
								if (int.TryParse(strValue, out intIndex))
								{
									if (intIndex >= 0 && intIndex < objComboBox.Items.Count) 
									{
										objComboBox.SelectedIndex = intIndex;
									}
								}
							}
							else 
							{
								DataGridView objGridView = objControl as DataGridView;
								if (objGridView != null)
								{
									// The grid edits the stored object through a binding source
									// that allows new rows.
									BindingSource objBindingSource =  new BindingSource();
									objBindingSource.DataSource = ParentPropertyPage.GetPropertyObject(strName);
									objBindingSource.AllowNew = true;
									objGridView.DataSource = objBindingSource;
								}
								else 
								{
									objControl.Text = strValue != null ? strValue : string.Empty;
								}
							}
						}
					}
				}
			}

			foreach (Control objChildControl in objControl.Controls)
			{
				LoadData(objChildControl, strFilter);
			}
		}
		#endregion

		internal void HookupEvents()
		{
			HookupEvents(this, true);
		}

		#region IsPageDirty
		/// <summary>
		/// Gets a value indicating whether the page is dirty or not.
		/// </summary>
		/// <returns>True if the page is dirty otherwise false.</returns>
		protected override bool IsPageDirty()
		{
			// A page with invalid data or no parent page never reports dirty; otherwise the parent
			// page decides, given the base class's own dirty state.
			return IsValidData ? ParentPropertyPage.GetIsPageDirty(base.IsPageDirty()) : false;
		}
		#endregion

		internal bool IsValidData
		{
			get
			{
				return parentPropertyPage != null ? 
					ParentPropertyPage.IsValidData : false; 
			}
		}
	}
}

#endregion
