namespace Gizmox.VSIntegration.Dialogs
{
    public partial class ChooseObjectSelectorControlBase
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ListControl = new Gizmox.VSIntegration.Controls.ExtendedListView();
            this.HelperControl = new ChooseObjectSelectorHelperControl();
            this.SuspendLayout();
            // 
            // ListControl
            // 
            this.ListControl.AllowColumnReorder = true;
            this.ListControl.CheckBoxes = true;
            this.ListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListControl.Location = new System.Drawing.Point(0, 0);
            this.ListControl.Name = "ListControl";
            this.ListControl.Size = new System.Drawing.Size(545, 260);
            this.ListControl.TabIndex = 3;
            this.ListControl.UseCompatibleStateImageBehavior = false;
            this.ListControl.View = System.Windows.Forms.View.Details;
            this.ListControl.SelectedIndexChanged += new System.EventHandler(this.ListControl_SelectedIndexChanged);
            this.ListControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListControl_MouseDoubleClick);
            // 
            // HelperControl
            // 
            this.HelperControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.HelperControl.Location = new System.Drawing.Point(0, 260);
            this.HelperControl.Name = "HelperControl";
            this.HelperControl.Picture = null;
            this.HelperControl.Size = new System.Drawing.Size(545, 100);
            this.HelperControl.TabIndex = 4;
            this.HelperControl.FilterChanged += new System.EventHandler(this.HelperControl_FilterChanged);
            this.HelperControl.AssemblySelected += new System.EventHandler(this.HelperControl_AssemblySelected);
            // 
            // ChooseObjectSelectorControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ListControl);
            this.Controls.Add(this.HelperControl);
            this.Name = "ChooseObjectSelectorControlBase";
            this.Size = new System.Drawing.Size(545, 360);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
