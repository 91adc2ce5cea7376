/*
 * Shows each unfixed record from a SerializationList as a checkable task, lets the user filter,
 * group and select tasks, and applies the selected fixes when Ok is pressed. OnLoad wraps each
 * source list item in a new task item whose Tag is that source item, and the source item's Tag
 * holds the ElementRecord; every later method reaches the record through this two-level Tag chain.
 * Unfixable and non-UI task items are also kept in two side lists, so the filter checkboxes can
 * remove and re-add the same item objects. The form is the list's sorter, so re-added items go
 * back to their source order. The dialog result is Yes only when at least one ApplyFix call
 * reported a change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
	public class SerializationFixForm : Form, IComparer
	{
		/// <summary>
		/// Picks or creates the group for one record; a null result leaves that item's Group
		/// untouched.
		/// </summary>
		private delegate ListViewGroup GetGroupHandler(ElementRecord objRecord);

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label mobjInstructionsLabel;
		private System.Windows.Forms.Button mobjButtonCancel;
		private System.Windows.Forms.Button mobjButtonOk;
		private System.Windows.Forms.ListView mobjTaskList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.CheckBox mobjSelectAllCheckBox;
		private System.Windows.Forms.CheckBox mobjShowUnfixableCheckBox;
		private System.Windows.Forms.RadioButton mobjGroupByFix;
		private System.Windows.Forms.RadioButton mobjNoGrouping;
		private System.Windows.Forms.RadioButton mobjGroupByType;
		private System.Windows.Forms.Panel mobjPanelAdvanced;
		private System.Windows.Forms.Button mobjAvancedButton;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox mobjShowNonUIIssuesCheckBox;
		private System.Windows.Forms.Label mobjSumLabel;
		private System.Windows.Forms.Panel panel3;

		/// <summary>
		/// Stays null with the parameterless constructor, and OnLoad then leaves the task list
		/// empty.
		/// </summary>
		private SerializationList mobjSerializationList = null;
		/// <summary>
		/// Keeps references to these items while a filter has them out of the ListView, so they can
		/// be added back with their checked state intact.
		/// </summary>
		private List<ListViewItem> mobjUnfixableItems = new List<ListViewItem>();
		private List<ListViewItem> mobjNonUIItems = new List<ListViewItem>();

		public SerializationFixForm()
		{
			InitializeComponent();
		}

		public SerializationFixForm(SerializationList objSerializationList)
		{
			InitializeComponent();
			this.mobjSerializationList = objSerializationList; 
		}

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
			this.mobjInstructionsLabel = new System.Windows.Forms.Label();
			this.mobjButtonCancel = new System.Windows.Forms.Button();
			this.mobjButtonOk = new System.Windows.Forms.Button();
			this.mobjTaskList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.mobjSelectAllCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjShowUnfixableCheckBox = new System.Windows.Forms.CheckBox();
			this.mobjGroupByType = new System.Windows.Forms.RadioButton();
			this.mobjNoGrouping = new System.Windows.Forms.RadioButton();
			this.mobjGroupByFix = new System.Windows.Forms.RadioButton();
			this.mobjPanelAdvanced = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.mobjShowNonUIIssuesCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.mobjAvancedButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.mobjSumLabel = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.mobjPanelAdvanced.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// mobjInstructionsLabel
			// 
			this.mobjInstructionsLabel.AutoSize = true;
			this.mobjInstructionsLabel.Location = new System.Drawing.Point(8, 12);
			this.mobjInstructionsLabel.Name = "mobjInstructionsLabel";
			this.mobjInstructionsLabel.Size = new System.Drawing.Size(207, 13);
			this.mobjInstructionsLabel.TabIndex = 0;
			this.mobjInstructionsLabel.Text = "Choose the task you would like to perform:";
			// 
			// mobjButtonCancel
			// 
			this.mobjButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mobjButtonCancel.Location = new System.Drawing.Point(514, 22);
			this.mobjButtonCancel.Name = "mobjButtonCancel";
			this.mobjButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.mobjButtonCancel.TabIndex = 2;
			this.mobjButtonCancel.Text = "Cancel";
			this.mobjButtonCancel.UseVisualStyleBackColor = true;
			this.mobjButtonCancel.Click += new System.EventHandler(this.mobjButtonCancel_Click);
			// 
			// mobjButtonOk
			// 
			this.mobjButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjButtonOk.Location = new System.Drawing.Point(433, 22);
			this.mobjButtonOk.Name = "mobjButtonOk";
			this.mobjButtonOk.Size = new System.Drawing.Size(75, 23);
			this.mobjButtonOk.TabIndex = 3;
			this.mobjButtonOk.Text = "Ok";
			this.mobjButtonOk.UseVisualStyleBackColor = true;
			this.mobjButtonOk.Click += new System.EventHandler(this.mobjButtonOk_Click);
			// 
			// mobjTaskList
			// 
			this.mobjTaskList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mobjTaskList.CheckBoxes = true;
			this.mobjTaskList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.mobjTaskList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.mobjTaskList.Location = new System.Drawing.Point(8, 28);
			this.mobjTaskList.MultiSelect = false;
			this.mobjTaskList.Name = "mobjTaskList";
			this.mobjTaskList.Size = new System.Drawing.Size(581, 248);
			this.mobjTaskList.TabIndex = 4;
			this.mobjTaskList.UseCompatibleStateImageBehavior = false;
			this.mobjTaskList.View = System.Windows.Forms.View.Details;
			this.mobjTaskList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnTaskListItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Description";
			// 
			// mobjSelectAllCheckBox
			// 
			this.mobjSelectAllCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mobjSelectAllCheckBox.AutoSize = true;
			this.mobjSelectAllCheckBox.Checked = true;
			this.mobjSelectAllCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mobjSelectAllCheckBox.Location = new System.Drawing.Point(8, 280);
			this.mobjSelectAllCheckBox.Name = "mobjSelectAllCheckBox";
			this.mobjSelectAllCheckBox.Size = new System.Drawing.Size(120, 17);
			this.mobjSelectAllCheckBox.TabIndex = 5;
			this.mobjSelectAllCheckBox.Text = "Select / deselect all";
			this.mobjSelectAllCheckBox.UseVisualStyleBackColor = true;
			this.mobjSelectAllCheckBox.CheckedChanged += new System.EventHandler(this.OnSelectAllCheckBoxCheckedChanged);
			// 
			// mobjShowUnfixableCheckBox
			// 
			this.mobjShowUnfixableCheckBox.AutoSize = true;
			this.mobjShowUnfixableCheckBox.Checked = true;
			this.mobjShowUnfixableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mobjShowUnfixableCheckBox.Location = new System.Drawing.Point(6, 19);
			this.mobjShowUnfixableCheckBox.Name = "mobjShowUnfixableCheckBox";
			this.mobjShowUnfixableCheckBox.Size = new System.Drawing.Size(130, 17);
			this.mobjShowUnfixableCheckBox.TabIndex = 6;
			this.mobjShowUnfixableCheckBox.Text = "Show unfixable issues";
			this.mobjShowUnfixableCheckBox.UseVisualStyleBackColor = true;
			this.mobjShowUnfixableCheckBox.CheckedChanged += new System.EventHandler(this.OnShowUnfixableCheckBoxCheckedChanged);
			// 
			// mobjGroupByType
			// 
			this.mobjGroupByType.AutoSize = true;
			this.mobjGroupByType.Location = new System.Drawing.Point(6, 65);
			this.mobjGroupByType.Name = "mobjGroupByType";
			this.mobjGroupByType.Size = new System.Drawing.Size(49, 17);
			this.mobjGroupByType.TabIndex = 0;
			this.mobjGroupByType.Text = "Type";
			this.mobjGroupByType.UseVisualStyleBackColor = true;
			this.mobjGroupByType.CheckedChanged += new System.EventHandler(this.mobjGroupByType_CheckedChanged);
			// 
			// mobjNoGrouping
			// 
			this.mobjNoGrouping.AutoSize = true;
			this.mobjNoGrouping.Checked = true;
			this.mobjNoGrouping.Location = new System.Drawing.Point(6, 19);
			this.mobjNoGrouping.Name = "mobjNoGrouping";
			this.mobjNoGrouping.Size = new System.Drawing.Size(51, 17);
			this.mobjNoGrouping.TabIndex = 1;
			this.mobjNoGrouping.TabStop = true;
			this.mobjNoGrouping.Text = "None";
			this.mobjNoGrouping.UseVisualStyleBackColor = true;
			this.mobjNoGrouping.CheckedChanged += new System.EventHandler(this.mobjNoGrouping_CheckedChanged);
			// 
			// mobjGroupByFix
			// 
			this.mobjGroupByFix.AutoSize = true;
			this.mobjGroupByFix.Location = new System.Drawing.Point(6, 42);
			this.mobjGroupByFix.Name = "mobjGroupByFix";
			this.mobjGroupByFix.Size = new System.Drawing.Size(38, 17);
			this.mobjGroupByFix.TabIndex = 2;
			this.mobjGroupByFix.Text = "Fix";
			this.mobjGroupByFix.UseVisualStyleBackColor = true;
			this.mobjGroupByFix.CheckedChanged += new System.EventHandler(this.mobjGroupByFix_CheckedChanged);
			// 
			// mobjPanelAdvanced
			// 
			this.mobjPanelAdvanced.Controls.Add(this.groupBox2);
			this.mobjPanelAdvanced.Controls.Add(this.groupBox1);
			this.mobjPanelAdvanced.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mobjPanelAdvanced.Location = new System.Drawing.Point(0, 304);
			this.mobjPanelAdvanced.Name = "mobjPanelAdvanced";
			this.mobjPanelAdvanced.Size = new System.Drawing.Size(597, 101);
			this.mobjPanelAdvanced.TabIndex = 7;
			this.mobjPanelAdvanced.Visible = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.mobjShowNonUIIssuesCheckBox);
			this.groupBox2.Controls.Add(this.mobjShowUnfixableCheckBox);
			this.groupBox2.Location = new System.Drawing.Point(8, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(196, 94);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Filters";
			// 
			// mobjShowNonUIIssuesCheckBox
			// 
			this.mobjShowNonUIIssuesCheckBox.AutoSize = true;
			this.mobjShowNonUIIssuesCheckBox.Checked = true;
			this.mobjShowNonUIIssuesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mobjShowNonUIIssuesCheckBox.Location = new System.Drawing.Point(6, 43);
			this.mobjShowNonUIIssuesCheckBox.Name = "mobjShowNonUIIssuesCheckBox";
			this.mobjShowNonUIIssuesCheckBox.Size = new System.Drawing.Size(151, 17);
			this.mobjShowNonUIIssuesCheckBox.TabIndex = 7;
			this.mobjShowNonUIIssuesCheckBox.Text = "Show non UI related tasks";
			this.mobjShowNonUIIssuesCheckBox.UseVisualStyleBackColor = true;
			this.mobjShowNonUIIssuesCheckBox.CheckedChanged += new System.EventHandler(this.OnShowNonUIIssuesCheckBoxCheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.mobjGroupByFix);
			this.groupBox1.Controls.Add(this.mobjNoGrouping);
			this.groupBox1.Controls.Add(this.mobjGroupByType);
			this.groupBox1.Location = new System.Drawing.Point(210, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(379, 92);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Group By";
			// 
			// mobjAvancedButton
			// 
			this.mobjAvancedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mobjAvancedButton.Location = new System.Drawing.Point(8, 22);
			this.mobjAvancedButton.Name = "mobjAvancedButton";
			this.mobjAvancedButton.Size = new System.Drawing.Size(99, 23);
			this.mobjAvancedButton.TabIndex = 8;
			this.mobjAvancedButton.Text = "Show Advanced";
			this.mobjAvancedButton.UseVisualStyleBackColor = true;
			this.mobjAvancedButton.Click += new System.EventHandler(this.mobjAvancedButton_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.mobjInstructionsLabel);
			this.panel1.Controls.Add(this.mobjSelectAllCheckBox);
			this.panel1.Controls.Add(this.mobjTaskList);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(597, 304);
			this.panel1.TabIndex = 9;
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.Controls.Add(this.mobjSumLabel);
			this.panel3.Location = new System.Drawing.Point(181, 282);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(408, 22);
			this.panel3.TabIndex = 7;
			// 
			// mobjSumLabel
			// 
			this.mobjSumLabel.AutoSize = true;
			this.mobjSumLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.mobjSumLabel.Location = new System.Drawing.Point(305, 0);
			this.mobjSumLabel.Name = "mobjSumLabel";
			this.mobjSumLabel.Size = new System.Drawing.Size(103, 13);
			this.mobjSumLabel.TabIndex = 6;
			this.mobjSumLabel.Text = "[Selection Summary]";
			this.mobjSumLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.mobjButtonOk);
			this.panel2.Controls.Add(this.mobjButtonCancel);
			this.panel2.Controls.Add(this.mobjAvancedButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 405);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(597, 55);
			this.panel2.TabIndex = 10;
			// 
			// SerializationFixForm
			// 
			this.AcceptButton = this.mobjButtonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mobjButtonCancel;
			this.ClientSize = new System.Drawing.Size(597, 460);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.mobjPanelAdvanced);
			this.Controls.Add(this.panel2);
			this.Name = "SerializationFixForm";
			this.Text = "Serialization Explorer Fix Dialog";
			this.mobjPanelAdvanced.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (mobjSerializationList != null)
			{
				mobjTaskList.SuspendLayout();

				try
				{
					mobjTaskList.Items.Clear();
					mobjTaskList.ListViewItemSorter = this;
					mobjTaskList.SmallImageList = mobjSerializationList.StateImageList;

					ElementRecord objRecord;
					ListViewItem objListViewItem;

					foreach (ListViewItem objItem in  mobjSerializationList.Items)
					{
						objRecord = objItem.Tag as ElementRecord;
						if (objRecord != null)
						{
							// Only unfixed records become tasks, so records that are already fixed
							// never appear or count.
							if (objRecord.IsFixed == false) 
							{
								objListViewItem = new ListViewItem(objRecord.FixMessage);
								// Unfixable tasks start unchecked, and OnTaskListItemCheck keeps
								// them that way.
								objListViewItem.Checked = objRecord.IsFixable;
								objListViewItem.Tag = objItem;
								objListViewItem.ImageIndex = objItem.StateImageIndex;

								if (!objRecord.IsFixable) 
								{
                                    objListViewItem.ForeColor = System.Drawing.Color.Gray;
          
									// One item can be in both side lists when it is unfixable and
									// non-UI, so each filter checks ListView before adding or
									// removing it.
									mobjUnfixableItems.Add(objListViewItem);
								}
								if (objRecord.IsNonUIFix)
								{
									mobjNonUIItems.Add(objListViewItem);
								}
								mobjTaskList.Items.Add(objListViewItem);
							}
						}
					}

					// Runs after all items are added so the single column fits the longest
					// message.
					mobjTaskList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
					ApplyGrouping();
					RefreshSelectionSummary();
				}
				finally
				{
					mobjTaskList.ResumeLayout();
				}
			}		
		}


		/// <summary>
		/// Clears every group first, so "None" leaves items ungrouped and the other modes rebuild
		/// their groups from scratch.
		/// </summary>
		private void ApplyGrouping()
		{
			mobjTaskList.SuspendLayout();

			try
			{
				mobjTaskList.Groups.Clear();
	
				if (mobjNoGrouping.Checked) 
				{
					mobjTaskList.ShowGroups = false;
				}
				else 
				{
					mobjTaskList.ShowGroups = true;
				}

				if (mobjGroupByFix.Checked) 
				{
					ApplyGrouping(new GetGroupHandler(GetGroupForGroupByFix));
				}
				else if (mobjGroupByType.Checked) 
				{
					ApplyGrouping(new GetGroupHandler(GetGroupForGroupByType));
				}
			}
			finally
			{
				mobjTaskList.ResumeLayout();
			}
		}

		/// <summary>
		/// Counts only items now in the list, so checked tasks hidden by a filter are not included.
		/// </summary>
		private void RefreshSelectionSummary()
		{
			int intTaskCount = 0;
			foreach (ListViewItem objItem in  mobjTaskList.Items)
			{
				if (objItem.Checked)
				{
					intTaskCount++;
				}
			}
			mobjSumLabel.Text = string.Format("There are {0} tasks selected.", intTaskCount);
		}

		private void ApplyGrouping(GetGroupHandler objGetGroupHandler)
		{
			ElementRecord objRecord;
			ListViewGroup objListViewGroup;

			foreach (ListViewItem objItem in  mobjTaskList.Items)
			{
				objRecord = GetRecordFromItem(objItem);
				if (objRecord != null) 
				{
					objListViewGroup = objGetGroupHandler(objRecord);
					if (objListViewGroup != null) 
					{
						objItem.Group = objListViewGroup;
					}
				}
			}		
		}

		private ListViewGroup GetGroupForGroupByFix(ElementRecord objRecord)
		{
			ListViewGroup objListViewGroup = null;

			if (objRecord != null) 
			{
				// Keys on the record's runtime class. All records of one class share a group,
				// titled with the FixGroupingMessage of the first record met.
				Type objGroupTag = objRecord.GetType();
				objListViewGroup = GetGroupByTag(objGroupTag);
				if (objListViewGroup == null)
				{
					objListViewGroup = CreateGroupWithTag(objGroupTag, objRecord.FixGroupingMessage);
				}
			}

			return objListViewGroup;
		}

		private ListViewGroup GetGroupForGroupByType(ElementRecord objRecord)
		{
			ListViewGroup objListViewGroup = null;

			if (objRecord != null) 
			{
				// Keys on the element's type name, which also serves as the group title.
				string objGroupTag = objRecord.ElementNode.TypeName;
				objListViewGroup = GetGroupByTag(objGroupTag);
				if (objListViewGroup == null)
				{
					objListViewGroup = CreateGroupWithTag(objGroupTag, objGroupTag);

				}
			}

			return objListViewGroup;
		}

		private ListViewGroup CreateGroupWithTag(object objGroupTag, string strGroupText)
		{
			ListViewGroup objListViewGroup = new ListViewGroup(strGroupText);
			objListViewGroup.Tag = objGroupTag;
			mobjTaskList.Groups.Add(objListViewGroup);
			return objListViewGroup;
		}

		private ListViewGroup GetGroupByTag(object objTag) 
		{
			foreach (ListViewGroup objListViewGroup in  mobjTaskList.Groups) 
			{
				// The == on object operands compares references. For Type tags this matches any
				// record of the same class, because the runtime shares one Type object per class.
				if (objListViewGroup.Tag == objTag) 
				{
					return objListViewGroup;
				}
			}
	
			return null;
		}

		private void mobjButtonCancel_Click(object sender, EventArgs e)
		{
			// Sets No instead of the button's designer value of Cancel, so callers get No both for
			// Cancel and for an Ok that changed nothing.
			this.DialogResult = DialogResult.No;
			Close();
		}

		private void mobjButtonOk_Click(object sender, EventArgs e)
		{
			bool blnIsFixRequired = false;
			ListViewItem objListViewItem;
			ElementRecord objRecord;

			foreach (ListViewItem objItem in mobjTaskList.Items)
			{
				if (objItem.Checked)
				{
					objListViewItem = objItem.Tag as ListViewItem;
					if (objListViewItem != null)
					{
						objRecord = objListViewItem.Tag as ElementRecord;
						if (objRecord != null)
						{
							if (objRecord.IsFixable)
							{
								if (!objRecord.IsFixed)
								{
									// IsFixed is read before ApplyFix runs and is false here, so
									// the test passes exactly when ApplyFix returns true.
									if (objRecord.IsFixed != objRecord.ApplyFix())
									{
										blnIsFixRequired = true;
										// Gives the task and its source item the same image so the
										// source list shows the change after the dialog closes.
										objItem.ImageIndex = objListViewItem.StateImageIndex = 3;
									}
								}
							}
						}
					}
				}
			}

			if (blnIsFixRequired)
			{
				DialogResult = DialogResult.Yes;
			}
			else
			{
				DialogResult = DialogResult.No;
			}

			Close();
		}

		/// <summary>
		/// Follows the Tag chain from task item to source item to record. It returns null if either
		/// link is missing or has the wrong type.
		/// </summary>
		private ElementRecord GetRecordFromItem(ListViewItem objTaskItem)
		{
			ListViewItem objItem = objTaskItem.Tag as ListViewItem;
			if (objItem != null) 
			{
				return objItem.Tag as ElementRecord;
			}
				
			return null;
		}

		private void OnSelectAllCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			foreach (ListViewItem objItem in  mobjTaskList.Items)
			{
				// Each assignment raises ItemCheck, which turns unfixable tasks back to unchecked.
				// Items a filter has removed are not changed.
				objItem.Checked = mobjSelectAllCheckBox.Checked;
			}
			RefreshSelectionSummary();
		}

		private void OnShowNonUIIssuesCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			mobjTaskList.SuspendLayout();
			
			try
			{
				foreach (ListViewItem objItem in  mobjNonUIItems)
				{
					if (mobjShowNonUIIssuesCheckBox.Checked)
					{
						// A null ListView means the item is filtered out at the moment. The check
						// stops it being added twice.
						if (objItem.ListView == null) 
						{
							mobjTaskList.Items.Add(objItem);
						}
					}
					else
					{
						if (objItem.ListView != null) 
						{
							mobjTaskList.Items.Remove(objItem);
						}
					}
				}
				// Add appends to the end, so this Sort uses IComparer.Compare to put the items
				// back in source order.
				mobjTaskList.Sort();
			}
			finally
			{
				mobjTaskList.ResumeLayout();
			}
			RefreshSelectionSummary();
		}

		private void OnShowUnfixableCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			mobjTaskList.SuspendLayout();

			try
			{
				foreach (ListViewItem objItem in  mobjUnfixableItems)
				{
					if (mobjShowUnfixableCheckBox.Checked)
					{
						if (objItem.ListView == null) 
						{
							mobjTaskList.Items.Add(objItem);
						}
					}
					else
					{
						if (objItem.ListView != null) 
						{
							mobjTaskList.Items.Remove(objItem);
						}
					}
				}
				mobjTaskList.Sort();
			}
			finally
			{
				mobjTaskList.ResumeLayout();
			}
			RefreshSelectionSummary();
		}

		private void OnTaskListItemCheck(object sender, ItemCheckEventArgs e)
		{
			ListViewItem objListViewItem = mobjTaskList.Items[e.Index];
			if (objListViewItem != null)
			{
				ListViewItem objInnerListViewItem = objListViewItem.Tag as ListViewItem;
				if (objInnerListViewItem != null) 
				{
					ElementRecord objRecord = objInnerListViewItem.Tag as ElementRecord;
					if (objRecord != null)
					{
						// ItemCheck fires before the change and lets the handler replace NewValue.
						// This keeps unfixable tasks from being checked by click or by select-all.
						if (!objRecord.IsFixable && e.NewValue != CheckState.Unchecked)
						{
							e.NewValue = CheckState.Unchecked;
						}
					}
				
				}
			}
			// Checked still holds the old value during ItemCheck, so the count is posted to run
			// after the change. Without a handle, BeginInvoke cannot be used and the count runs
			// now, before the change.
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(RefreshSelectionSummary));
			}
			else
			{
				RefreshSelectionSummary();
			}
		}

		int IComparer.Compare(object x, object y)
		{
			ListViewItem objX = x as ListViewItem;
			ListViewItem objY = y as ListViewItem;
			if (objX != null && objY != null) 
			{
				ListViewItem objInnerX = objX.Tag as ListViewItem;
				ListViewItem objInnerY = objY.Tag as ListViewItem;
				if (objInnerX != null && objInnerY != null) 
				{
					// Sorts by the source item's position. For example, tasks wrapping source
					// items at indexes 5 and 2 sort with the second first. Pairs that cannot be
					// unwrapped compare equal.
					return objInnerX.Index.CompareTo(objInnerY.Index);
				}
			}
			return 0;
		}

		private void mobjGroupByFix_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires on the radio button being cleared as well as the one being set.
			// The check regroups only once per switch.
			if (mobjGroupByFix.Checked) 
			{
				ApplyGrouping();
			}
		}

		private void mobjGroupByType_CheckedChanged(object sender, EventArgs e)
		{
			if (mobjGroupByType.Checked) 
			{
				ApplyGrouping();
			}		
		}

		private void mobjNoGrouping_CheckedChanged(object sender, EventArgs e)
		{
			if (mobjNoGrouping.Checked) 
			{
				ApplyGrouping();
			}		
		}

		private void mobjAvancedButton_Click(object sender, EventArgs e)
		{
			// The toggle state is read from the button text, so this literal must match the
			// designer text and the text set below.
			if (mobjAvancedButton.Text == "Show Advanced") 
			{
				mobjAvancedButton.Text = "Hide Advanced";
				mobjPanelAdvanced.Visible = true;
			}
			else 
			{
				mobjAvancedButton.Text = "Show Advanced";
				mobjPanelAdvanced.Visible = false;
			}
		}
	}
}
