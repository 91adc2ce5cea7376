/*
 * Edits one include entry in a small dialog: Load copies the entry's three values into a text box
 * and two drop-down lists, and Save writes them back to the same entry object. Rows are placed by
 * hand at fixed offsets.
 */
using System.Windows.Forms;

namespace Gizmox.VSIntegration.PropertyPages.Dialogs
{
    /// <summary>
    /// Edits an include: its source, how the source is found and what it includes.
    /// </summary>
    public class IncludeDialog : PropertyPageDialogBase
    {
        private ConfigIncludeData mobjIncludeData = null;
        private TextBox mobjSourceTextBox;
        private ComboBox mobjSourceTypeComboBox;
        private ComboBox mobjIncludeTypeComboBox;

        public IncludeDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null entry leaves the controls at their defaults, and Save then writes nothing back.
        /// </summary>
        public void Load(VWGPropertyPagePanelBase objPanel, ConfigIncludeData objIncludeData)
        {
            base.Load(objPanel);
            mobjIncludeData = objIncludeData;
            if (objIncludeData != null)
            {
                mobjSourceTextBox.Text = objIncludeData.Source;
                mobjSourceTypeComboBox.Text = objIncludeData.SourceType;
                mobjIncludeTypeComboBox.Text = objIncludeData.IncludeType;
            }
        }

        protected override void Save()
        {
            base.Save();
            if (mobjIncludeData != null)
            {
                // These set only the entry's properties; its XML attributes change when the
                // entry's own Save(XmlElement) runs.
                mobjIncludeData.Source = mobjSourceTextBox.Text;
                mobjIncludeData.SourceType = mobjSourceTypeComboBox.Text;
                mobjIncludeData.IncludeType = mobjIncludeTypeComboBox.Text;
            }
        }

        private void InitializeComponent()
        {
            this.mobjSourceTextBox = new TextBox();
            this.mobjSourceTypeComboBox = new ComboBox();
            this.mobjIncludeTypeComboBox = new ComboBox();
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            AddRow("Source:", this.mobjSourceTextBox, 10);
            this.mobjSourceTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mobjSourceTypeComboBox.Items.AddRange(new object[] { "Url", "Resource" });
            AddRow("Source type:", this.mobjSourceTypeComboBox, 40);
            this.mobjIncludeTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mobjIncludeTypeComboBox.Items.AddRange(new object[] { "Script", "Style" });
            AddRow("Include type:", this.mobjIncludeTypeComboBox, 70);
            this.ClientSize = new System.Drawing.Size(330, 170);
            this.Name = "IncludeDialog";
            this.Text = "Include";
            this.ContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The label sits 3 pixels lower than the control so the texts line up; callers space rows
        /// 30 pixels apart (10, 40, 70).
        /// </summary>
        private void AddRow(string strLabel, Control objControl, int intTop)
        {
            Label objLabel = new Label();
            objLabel.Text = strLabel;
            objLabel.SetBounds(10, intTop + 3, 80, 20);
            objControl.SetBounds(95, intTop, 220, 20);
            this.ContentPanel.Controls.Add(objLabel);
            this.ContentPanel.Controls.Add(objControl);
        }
    }
}
