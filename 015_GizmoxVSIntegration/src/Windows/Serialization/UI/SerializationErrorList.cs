/*
 * Shows the unfixed error, warning and message records of one serialization node in a filterable
 * list. SetNode rebuilds the list from the node's records. The three toolbar buttons act as
 * toggles: each click flips its checked state and calls SetNode again with the stored node. Button
 * captions count all unfixed records of each kind, while the list shows only the kinds whose
 * button is checked. Double-clicks on the list are re-raised as ListDoubleClick, and SelectedNode
 * maps the current selection back to its element node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;

namespace Gizmox.VSIntegration.Windows.Serialization.UI
{
    public class SerializationErrorList : UserControl
    {
        private System.Windows.Forms.ToolStripButton mobjErrorsButton;
        private System.Windows.Forms.ToolStripButton mobjWarningsButton;
        private System.Windows.Forms.ToolStripButton mobjMessagesButton;
        private SerializationList mobjSerializationList;
        private System.Windows.Forms.ToolStripLabel mobjStatusLabel;
        private System.ComponentModel.IContainer components = null;

        private Nodes.ElementNode mobjNode = null;

        public event EventHandler ListDoubleClick;

        public ImageList StateImageList
        {
            get { return mobjSerializationList.StateImageList; }
            set { mobjSerializationList.StateImageList = value; }
        }

        public ImageList SmallImageList
        {
            get { return mobjSerializationList.SmallImageList; }
            set { mobjSerializationList.SmallImageList = value; }
        }

        /// <summary>
        /// Uses only the first selected row, and returns null when nothing is selected or that
        /// row's Tag is not an ElementRecord.
        /// </summary>
        public ElementNode SelectedNode
        {
            get
            {
                if (mobjSerializationList.SelectedItems.Count > 0)
                {
                    if (mobjSerializationList.SelectedItems[0].Tag is ElementRecord objRecord)
                    {
                        return objRecord.ElementNode;
                    }
                }
                return null;
            }
        }
        public SerializationErrorList()
        {
            this.InitializeComponent();
        }

        private void OnSerializationListDoubleClick(object sender, EventArgs e)
        {
            // Re-raised with this control as sender and the list's original arguments; nothing
            // happens when no handler is attached.
            this.ListDoubleClick?.Invoke(this, e);
        }

        public void SetNode(Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementNode objNode)
        {
            mobjNode = objNode;
            mobjSerializationList.Items.Clear();
            mobjSerializationList.SuspendLayout();

            // Counters for errors (i), warnings (w) and messages (m); they restart at zero on
            // every call and stay zero when the node is null.
            int i = 0, w = 0, m = 0;
            if (objNode != null)
            {
                mobjStatusLabel.Text = string.Format("Selection: '{0}'", objNode.Name);
                int intCount = 1;
                foreach (Gizmox.VSIntegration.Windows.Serialization.Nodes.ElementRecord objException in objNode.Exceptions)
                {
                    // Fixed records are skipped entirely, so they are neither counted nor listed.
                    if (objException.IsFixed)
                    {
                        continue;
                    }
                    ListViewItem objItem = new ListViewItem(objException.Message);
                    if (objException is ElementErrorRecord)
                    {
                        // Each kind gets its own index into StateImageList (errors 2, warnings 1,
                        // messages 0). The count is taken before the filter check, so with 3
                        // errors and the errors button unchecked, the list shows none of them but
                        // the caption still reads "3 Errors".
                        objItem.StateImageIndex = 2;
                        i++;
                        if (!mobjErrorsButton.Checked)
                        {
                            continue;
                        }
                    }
                    else if (objException is ElementMessageRecord)
                    {
                        objItem.StateImageIndex = 0;
                        m++;
                        if (!mobjMessagesButton.Checked)
                        {
                            continue;
                        }
                    }
                    else if (objException is ElementWarningRecord)
                    {
                        objItem.StateImageIndex = 1;
                        w++;
                        if (!mobjWarningsButton.Checked)
                        {
                            continue;
                        }
                    }

                    // A record of none of the three kinds passes no filter check and is always
                    // listed, with no state image index assigned. The Tag keeps the record so
                    // SelectedNode can map a row back to its element node.
                    objItem.Tag = objException;
                    objItem.ImageKey = objException.ElementNode.Icon;
                    objItem.SubItems.Add(objException.TypeName);
                    objItem.SubItems.Add(objException.AssemblyName);
                    objItem.ToolTipText = objException.Message;

                    mobjSerializationList.Items.Add(objItem);
                    intCount++;
                }
            }
            else
            {
                // With a null node the list stays empty, the status text is cleared and all three
                // captions show 0.
                mobjStatusLabel.Text = "";
            }

            mobjErrorsButton.Text = string.Format("{0} Errors", i);
            mobjWarningsButton.Text = string.Format("{0} Warnings", w);
            mobjMessagesButton.Text = string.Format("{0} Messages", m);
            mobjSerializationList.ResumeLayout();
        }

        private void mobjErrorsButton_Click(object sender, EventArgs e)
        {
            mobjErrorsButton.Checked = !mobjErrorsButton.Checked;
            SetNode(mobjNode);
        }

        private void mobjWarningsButton_Click(object sender, EventArgs e)
        {
            mobjWarningsButton.Checked = !mobjWarningsButton.Checked;
            SetNode(mobjNode);
        }

        private void mobjMessagesButton_Click(object sender, EventArgs e)
        {
            mobjMessagesButton.Checked = !mobjMessagesButton.Checked;
            SetNode(mobjNode);
        }

        /// <summary>
        /// Opens the fix dialog over the current list and returns true only when it closes with
        /// DialogResult.Yes.
        /// </summary>
        internal bool Fix()
        {
            SerializationFixForm objForm = new SerializationFixForm(mobjSerializationList);
            return objForm.ShowDialog() == DialogResult.Yes;
        }

        internal void Print()
        {
            mobjSerializationList.PrintPreview();
        }

        /// <summary>
        /// Empties the rows only; the stored node, button captions and status text are left
        /// unchanged, so a later filter click repopulates from the stored node.
        /// </summary>
        internal void ClearAll()
        {
            mobjSerializationList.Items.Clear();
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
            System.Windows.Forms.ToolStrip toolStrip1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerializationErrorList));
            this.mobjErrorsButton = new System.Windows.Forms.ToolStripButton();
            this.mobjWarningsButton = new System.Windows.Forms.ToolStripButton();
            this.mobjMessagesButton = new System.Windows.Forms.ToolStripButton();
            this.mobjStatusLabel = new System.Windows.Forms.ToolStripLabel();
            this.mobjSerializationList = new SerializationList();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjErrorsButton,
            this.mobjWarningsButton,
            this.mobjMessagesButton,
            this.mobjStatusLabel});
            toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolStrip1.Size = new System.Drawing.Size(544, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // mobjErrorsButton
            // 
            this.mobjErrorsButton.Checked = true;
            this.mobjErrorsButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mobjErrorsButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjErrorsButton.Image")));
            this.mobjErrorsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mobjErrorsButton.Name = "mobjErrorsButton";
            this.mobjErrorsButton.Size = new System.Drawing.Size(65, 22);
            this.mobjErrorsButton.Text = "0 Errors";
            this.mobjErrorsButton.Click += new System.EventHandler(this.mobjErrorsButton_Click);
            // 
            // mobjWarningsButton
            // 
            this.mobjWarningsButton.Checked = true;
            this.mobjWarningsButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mobjWarningsButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjWarningsButton.Image")));
            this.mobjWarningsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mobjWarningsButton.Name = "mobjWarningsButton";
            this.mobjWarningsButton.Size = new System.Drawing.Size(81, 20);
            this.mobjWarningsButton.Text = "0 Warnings";
            this.mobjWarningsButton.Click += new System.EventHandler(this.mobjWarningsButton_Click);
            // 
            // mobjMessagesButton
            // 
            this.mobjMessagesButton.Checked = true;
            this.mobjMessagesButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mobjMessagesButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjMessagesButton.Image")));
            this.mobjMessagesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mobjMessagesButton.Name = "mobjMessagesButton";
            this.mobjMessagesButton.Size = new System.Drawing.Size(83, 20);
            this.mobjMessagesButton.Text = "0 Messages";
            this.mobjMessagesButton.Click += new System.EventHandler(this.mobjMessagesButton_Click);
            // 
            // mobjStatusLabel
            // 
            this.mobjStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.mobjStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mobjStatusLabel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 2);
            this.mobjStatusLabel.Name = "mobjStatusLabel";
            this.mobjStatusLabel.Size = new System.Drawing.Size(0, 0);
            // 
            // mobjSerializationList
            // 
            this.mobjSerializationList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mobjSerializationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjSerializationList.FitToPage = true;
            this.mobjSerializationList.FullRowSelect = true;
            this.mobjSerializationList.Location = new System.Drawing.Point(0, 25);
            this.mobjSerializationList.Name = "mobjSerializationList";
            this.mobjSerializationList.ShowItemToolTips = true;
            this.mobjSerializationList.Size = new System.Drawing.Size(544, 317);
            this.mobjSerializationList.TabIndex = 1;
            this.mobjSerializationList.Title = "";
            this.mobjSerializationList.UseCompatibleStateImageBehavior = false;
            this.mobjSerializationList.View = System.Windows.Forms.View.Details;
            this.mobjSerializationList.DoubleClick += new System.EventHandler(this.OnSerializationListDoubleClick);
            // 
            // SerializationErrorList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mobjSerializationList);
            this.Controls.Add(toolStrip1);
            this.Name = "SerializationErrorList";
            this.Size = new System.Drawing.Size(544, 342);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
