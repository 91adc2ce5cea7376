using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Controls
{
    /// <summary>
    /// A check box heading a group of settings: the check box, followed by a line to the right
    /// edge. The check box carries the CheckBoxTag, so a property page binds it like any tagged
    /// check box.
    /// </summary>
    public class ExtendedCheckBox : UserControl
    {
        #region Members

        private CheckBox mobjCheckBox;
        private Label mobjLine;

        #endregion

        #region C'Tor

        public ExtendedCheckBox()
        {
            mobjCheckBox = new CheckBox();
            mobjCheckBox.AutoSize = true;
            mobjCheckBox.Dock = DockStyle.Left;
            mobjLine = new Label();
            mobjLine.BorderStyle = BorderStyle.Fixed3D;
            mobjLine.Height = 2;
            mobjLine.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(mobjLine);
            this.Controls.Add(mobjCheckBox);
        }

        #endregion

        #region Properties

        /// <summary>The tag (bound property name) of the check box.</summary>
        [DefaultValue("")]
        public string CheckBoxTag
        {
            get { return mobjCheckBox.Tag as string; }
            set { mobjCheckBox.Tag = value; }
        }

        /// <summary>The check box text.</summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return mobjCheckBox.Text; }
            set { mobjCheckBox.Text = value; }
        }

        #endregion

        #region Methods

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            mobjLine.SetBounds(mobjCheckBox.Right + 4, this.Height / 2, System.Math.Max(0, this.Width - mobjCheckBox.Right - 4), 2);
        }

        #endregion
    }
}
