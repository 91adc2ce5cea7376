/*
 * A dialog that edits one meta data entry's name, content and http-equiv values. Load copies the
 * entry's values into three text boxes and keeps the entry. Save writes the boxes back into that
 * same object, so edits reach whoever passed it in.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    public class MetaDataDialog : PropertyPageDialogBase
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set only by Load; Save writes straight into this object rather than into a copy.
        /// </summary>
        private ConfigMetaDataData mobjConfigMetaDataData = null;
        private System.Windows.Forms.TextBox mobjContentTextBox;
        private System.Windows.Forms.Label mobjContentLabel;
        private System.Windows.Forms.TextBox mobjNameTextBox;
        private System.Windows.Forms.Label mobjNameLabel;
        private System.Windows.Forms.TextBox mobjHttpEquivTextBox;
        private System.Windows.Forms.Label mobjHttpEquivLabel;

        public MetaDataDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null argument is ignored, leaving any previously loaded entry and the box contents as
        /// they were.
        /// </summary>
        public void Load(ConfigMetaDataData objConfigMetaDataData)
        {
            if (objConfigMetaDataData != null)
            {
                mobjConfigMetaDataData = objConfigMetaDataData;
                mobjNameTextBox.Text = mobjConfigMetaDataData.Name;
                mobjContentTextBox.Text = mobjConfigMetaDataData.Content;
                mobjHttpEquivTextBox.Text = mobjConfigMetaDataData.HttpEquiv;
            }
        }

        /// <summary>
        /// The base save runs first; when no entry has been loaded, nothing is written back.
        /// </summary>
        protected override void Save()
        {
            base.Save();
            if (mobjConfigMetaDataData != null)
            {
                mobjConfigMetaDataData.Name = mobjNameTextBox.Text;
                mobjConfigMetaDataData.Content = mobjContentTextBox.Text;
                mobjConfigMetaDataData.HttpEquiv = mobjHttpEquivTextBox.Text;
            }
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
            this.mobjNameLabel = new System.Windows.Forms.Label();
            this.mobjNameTextBox = new System.Windows.Forms.TextBox();
            this.mobjContentTextBox = new System.Windows.Forms.TextBox();
            this.mobjContentLabel = new System.Windows.Forms.Label();
            this.mobjHttpEquivTextBox = new System.Windows.Forms.TextBox();
            this.mobjHttpEquivLabel = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.mobjHttpEquivTextBox);
            this.ContentPanel.Controls.Add(this.mobjHttpEquivLabel);
            this.ContentPanel.Controls.Add(this.mobjContentTextBox);
            this.ContentPanel.Controls.Add(this.mobjContentLabel);
            this.ContentPanel.Controls.Add(this.mobjNameTextBox);
            this.ContentPanel.Controls.Add(this.mobjNameLabel);
            this.ContentPanel.Size = new System.Drawing.Size(392, 82);
            this.ContentPanel.TabIndex = 0;
            // 
            // mobjNameLabel
            // 
            this.mobjNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjNameLabel.Location = new System.Drawing.Point(3, 3);
            this.mobjNameLabel.Name = "mobjNameLabel";
            this.mobjNameLabel.Size = new System.Drawing.Size(130, 20);
            this.mobjNameLabel.TabIndex = 2;
            this.mobjNameLabel.Text = "Meta data name:";
            this.mobjNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjNameTextBox
            // 
            this.mobjNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjNameTextBox.Location = new System.Drawing.Point(139, 3);
            this.mobjNameTextBox.Name = "mobjNameTextBox";
            this.mobjNameTextBox.Size = new System.Drawing.Size(253, 20);
            this.mobjNameTextBox.TabIndex = 0;
            // 
            // mobjContentTextBox
            // 
            this.mobjContentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjContentTextBox.Location = new System.Drawing.Point(139, 29);
            this.mobjContentTextBox.Name = "mobjContentTextBox";
            this.mobjContentTextBox.Size = new System.Drawing.Size(253, 20);
            this.mobjContentTextBox.TabIndex = 1;
            // 
            // mobjContentLabel
            // 
            this.mobjContentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjContentLabel.Location = new System.Drawing.Point(3, 29);
            this.mobjContentLabel.Name = "mobjContentLabel";
            this.mobjContentLabel.Size = new System.Drawing.Size(130, 20);
            this.mobjContentLabel.TabIndex = 3;
            this.mobjContentLabel.Text = "Meta data content:";
            this.mobjContentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobjHttpEquivTextBox
            // 
            this.mobjHttpEquivTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mobjHttpEquivTextBox.Location = new System.Drawing.Point(138, 55);
            this.mobjHttpEquivTextBox.Name = "mobjHttpEquivTextBox";
            this.mobjHttpEquivTextBox.Size = new System.Drawing.Size(253, 20);
            this.mobjHttpEquivTextBox.TabIndex = 4;
            // 
            // mobjHttpEquivLabel
            // 
            this.mobjHttpEquivLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mobjHttpEquivLabel.Location = new System.Drawing.Point(2, 55);
            this.mobjHttpEquivLabel.Name = "mobjHttpEquivLabel";
            this.mobjHttpEquivLabel.Size = new System.Drawing.Size(130, 20);
            this.mobjHttpEquivLabel.TabIndex = 5;
            this.mobjHttpEquivLabel.Text = "Meta data http-equiv:";
            this.mobjHttpEquivLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MetaDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 136);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MetaDataDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Meta Data Editor";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
