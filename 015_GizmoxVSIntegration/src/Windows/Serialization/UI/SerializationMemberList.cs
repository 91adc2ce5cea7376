/*
 * Shows the members of one element node in a tree, with a toolbar that switches between a Members
 * view and a Types view. LoadNode stores the node and its two filter flags. Every reload, whether
 * from LoadNode or a toolbar click, passes that same node and flags, with the view taken from
 * whichever button is checked. Selection and double-click on the tree are raised again as this
 * control's own events, with itself as sender.
 */
#region Code

#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;

using Gizmox.VSIntegration;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;


#endregion

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
	public class SerializationMemberList : UserControl
	{
		/// <summary>
		/// Kept so toolbar clicks can reload the same node; it is null after ClearAll.
		/// </summary>
		ElementNode mobjCurrentNode = null;
		/// <summary>
		/// These filter flags are fixed by the last LoadNode call and reused on every view switch.
		/// </summary>
		bool mblnShowUIOnly = false;
		bool mblnShowNonSerializableOnly = false;
		private System.ComponentModel.IContainer components = null;
		
		#region Events

		public event EventHandler AfterSelect;

		public event EventHandler MembersDoubleClick;
		
		#endregion

		#region CTOR
		public SerializationMemberList()
		{
			InitializeComponent();
		}

		#endregion

		#region Methods

		internal void ClearAll() 
		{
			mobjCurrentNode = null;
			this.mobjSerializationMembers.ClearAll();
		}

		/// <summary>
		/// Replaces the node and both flags, then reloads at once in the current view.
		/// </summary>
		internal void LoadNode(ElementNode objNode, bool blnUIOnly, bool blnNonSerializedOnly) 
		{
			mobjCurrentNode = objNode;
			this.mblnShowUIOnly = blnUIOnly;
			this.mblnShowNonSerializableOnly = blnNonSerializedOnly;
			Reload();
		}

		void Reload() 
		{
			this.mobjSerializationMembers.Load(mobjCurrentNode, GetCurrentView(), this.mblnShowUIOnly, this.mblnShowNonSerializableOnly);
		}

		#endregion

		#region Private Methods

		SerializationMembersView GetCurrentView() 
		{
			// Members starts checked, so Fields is the default view; if neither button is checked,
			// the view is Unkown.
			if (this.mobjMembersButton.Checked) 
			{
				return SerializationMembersView.Fields;
			}
			else if (this.mobjTypesButton.Checked) 
			{
				return SerializationMembersView.Types;
			}
			return SerializationMembersView.Unkown;
		}
		#endregion

		#region Properties
		internal SerializationNode SelectedNode
		{
			// Null when nothing is selected or when the selected tree node is not a
			// SerializationNode.
			get { return this.mobjSerializationMembers.SelectedNode as SerializationNode; }
		}

		#endregion

		#region RefreshStates
		internal void RefreshStates() 
		{
			mobjSerializationMembers.RefreshStates();
		}
		#endregion

		#region Event handlers

		#region mobjFieldsButton_Click
		/// <summary>
		/// Called when the fields button is clicked.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The arguments.</param>
		private void mobjFieldsButton_Click(object sender, System.EventArgs e)
		{
			// The two buttons act as a pair of exclusive choices: each click checks one and clears
			// the other before reloading.
			this.mobjMembersButton.Checked = true;
			this.mobjTypesButton.Checked = false;
			Reload();
		}
		#endregion

		#region mobjTypesButton_Click
		/// <summary>
		/// Called when the types button is clicked.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The arguments.</param>
		private void mobjTypesButton_Click(object sender, System.EventArgs e)
		{
			this.mobjMembersButton.Checked = false;
			this.mobjTypesButton.Checked = true;
			Reload();
		}
		#endregion

		/// <summary>
		/// Passes through to the inner tree, so callers can set its images without reaching into
		/// it.
		/// </summary>
		public ImageList StateImageList
		{
			get { return this.mobjSerializationMembers.StateImageList; }
			set { this.mobjSerializationMembers.StateImageList = value; }
		}

		public ImageList ImageList
		{
			get { return this.mobjSerializationMembers.ImageList; }
			set { this.mobjSerializationMembers.ImageList = value; }
		}

		#region OnSerializationMembersAfterSelect
		private void OnSerializationMembersAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.AfterSelect != null) 
			{
				// Subscribers see this control as the sender, not the inner tree, and get no tree
				// node arguments; the selected item is available through SelectedNode.
				AfterSelect(this, EventArgs.Empty);
			}
		}

		#endregion

		#region OnSerializationMembersDoubleClick
		private void OnSerializationMembersDoubleClick(object sender, EventArgs e)
		{
			if (this.MembersDoubleClick != null) 
			{
				MembersDoubleClick(this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerializationMemberList));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.mobjMembersButton = new System.Windows.Forms.ToolStripButton();
			this.mobjTypesButton = new System.Windows.Forms.ToolStripButton();
			this.mobjSerializationMembers = new Gizmox.VSIntegration.Windows.Serialization.UI.SerializationMembers();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjMembersButton,
            this.mobjTypesButton});
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(360, 23);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// mobjMembersButton
			// 
			this.mobjMembersButton.Checked = true;
			this.mobjMembersButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mobjMembersButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjMembersButton.Image")));
			this.mobjMembersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mobjMembersButton.Name = "mobjMembersButton";
			this.mobjMembersButton.Size = new System.Drawing.Size(70, 20);
			this.mobjMembersButton.Text = "Members";
			this.mobjMembersButton.Click += new System.EventHandler(this.mobjFieldsButton_Click);
			// 
			// mobjTypesButton
			// 
			this.mobjTypesButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjTypesButton.Image")));
			this.mobjTypesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mobjTypesButton.Name = "mobjTypesButton";
			this.mobjTypesButton.Size = new System.Drawing.Size(56, 20);
			this.mobjTypesButton.Text = "Types";
			this.mobjTypesButton.Click += new System.EventHandler(this.mobjTypesButton_Click);
			// 
			// mobjSerializationMembers
			// 
			this.mobjSerializationMembers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mobjSerializationMembers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjSerializationMembers.HideSelection = false;
			this.mobjSerializationMembers.Location = new System.Drawing.Point(0, 23);
			this.mobjSerializationMembers.Name = "mobjSerializationMembers";
			this.mobjSerializationMembers.Size = new System.Drawing.Size(360, 127);
			this.mobjSerializationMembers.TabIndex = 2;
			this.mobjSerializationMembers.DoubleClick += new System.EventHandler(this.OnSerializationMembersDoubleClick);
			this.mobjSerializationMembers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSerializationMembersAfterSelect);
			// 
			// SerializationMemberList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mobjSerializationMembers);
			this.Controls.Add(this.toolStrip1);
			this.Name = "SerializationMemberList";
			this.Size = new System.Drawing.Size(360, 150);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton mobjMembersButton;
		private System.Windows.Forms.ToolStripButton mobjTypesButton;
		private SerializationMembers mobjSerializationMembers;
	}
}

#endregion
