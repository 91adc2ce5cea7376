namespace Gizmox.VSIntegration.Dialogs
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Open form selection control
    /// </summary>
    public class ChooseFormSelectorControl : ChooseTypeSelectorControl
    {
        /// <summary>
        /// Holds components created by the designer, if any; it is disposed together with the
        /// control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChooseFormSelectorControl"/> class.
        /// </summary>
        public ChooseFormSelectorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ListControl.CheckBoxes = false;
            this.ListControl.MultiSelect = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Name = "ChooseFormSelectorControl";
            this.ResumeLayout(false);
        }
    }
}
