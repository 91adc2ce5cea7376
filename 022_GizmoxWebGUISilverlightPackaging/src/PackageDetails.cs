/*
 * A fixed-size dialog that shows a package's name in an editable text box and its type as a
 * read-only label. The name is written back to the package only when OK is pressed. The
 * constructor that takes a package stores it, marks it NonPrimary if its name is empty, and then
 * fills the controls; each button sets DialogResult and closes.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Gizmox.WebGUI.Silverlight.Packaging.Configuration;

#endregion

namespace Gizmox.WebGUI.Silverlight.Packaging

{
  /// <summary>
  /// This is a display of the package details, so some info will not be editable.
  /// Package name however will be updatable.
  /// </summary>
  public class PackageDetails : Form
  {
    #region Fields

    private IContainer components;
    private TextBox mobjPakcageName;
    private Label mobjPackageNameLabel;
    private Label mobjPackageTypeLabel;
    private Label mobjPackageTypeLabelValue;
    private Button mobjCancelButton;
    private Button mobjOKButton;
    private Package mobjPackage;

    #endregion

    #region Ctor

    public PackageDetails()
    {
      InitializeComponent();
    }

    public PackageDetails(Package objPackage) : this()
    {
      Package = objPackage;


      //A package without a name is a wrapper package, so it is not a primary one.
      if (objPackage.Name == String.Empty)
        objPackage.Type = PackageType.NonPrimary;

      // This runs after the type change above, so an unnamed package shows NonPrimary.
      InitPackageDetails();
    }

    private void InitPackageDetails()
    {
      mobjPakcageName.Text = Package.Name;
      mobjPackageTypeLabelValue.Text = Package.Type.ToString();
    }


    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.mobjPakcageName = new TextBox();
      this.mobjPackageNameLabel = new Label();
      this.mobjPackageTypeLabel = new Label();
      this.mobjPackageTypeLabelValue = new Label();
      this.mobjCancelButton = new Button();
      this.mobjOKButton = new Button();
      this.SuspendLayout();
      // 
      // mobjPakcageName
      // 
      this.mobjPakcageName.Location = new Point(12, 24);
      this.mobjPakcageName.Name = "mobjPakcageName";
      this.mobjPakcageName.Size = new Size(268, 20);
      this.mobjPakcageName.TabIndex = 0;
      // 
      // mobjPackageNameLabel
      // 
      this.mobjPackageNameLabel.AutoSize = true;
      this.mobjPackageNameLabel.Location = new Point(13, 5);
      this.mobjPackageNameLabel.Name = "mobjPackageNameLabel";
      this.mobjPackageNameLabel.Size = new Size(84, 13);
      this.mobjPackageNameLabel.TabIndex = 1;
      this.mobjPackageNameLabel.Text = "Package Name:";
      // 
      // mobjPackageTypeLabel
      // 
      this.mobjPackageTypeLabel.AutoSize = true;
      this.mobjPackageTypeLabel.Location = new Point(12, 63);
      this.mobjPackageTypeLabel.Name = "mobjPackageTypeLabel";
      this.mobjPackageTypeLabel.Size = new Size(80, 13);
      this.mobjPackageTypeLabel.TabIndex = 2;
      this.mobjPackageTypeLabel.Text = "Package Type:";
      // 
      // mobjPackageTypeLabelValue
      // 
      this.mobjPackageTypeLabelValue.Location = new Point(99, 63);
      this.mobjPackageTypeLabelValue.Name = "mobjPackageTypeLabelValue";
      this.mobjPackageTypeLabelValue.Size = new Size(100, 13);
      this.mobjPackageTypeLabelValue.TabIndex = 3;
      // 
      // mobjCancelButton
      // 
      this.mobjCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.mobjCancelButton.Location = new Point(204, 104);
      this.mobjCancelButton.Name = "mobjCancelButton";
      this.mobjCancelButton.Size = new Size(75, 23);
      this.mobjCancelButton.TabIndex = 2;
      this.mobjCancelButton.Text = "Cancel";
      this.mobjCancelButton.UseVisualStyleBackColor = true;
      this.mobjCancelButton.Click += new EventHandler(this.mobjCancelButton_Click);
      // 
      // mobjOKButton
      // 
      this.mobjOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.mobjOKButton.Location = new Point(124, 104);
      this.mobjOKButton.Name = "mobjOKButton";
      this.mobjOKButton.Size = new Size(75, 23);
      this.mobjOKButton.TabIndex = 1;
      this.mobjOKButton.Text = "OK";
      this.mobjOKButton.UseVisualStyleBackColor = true;
      this.mobjOKButton.Click += new EventHandler(this.mobjOKButton_Click);
      // 
      // PackageDetails
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(292, 139);
      this.Controls.Add(this.mobjOKButton);
      this.Controls.Add(this.mobjCancelButton);
      this.Controls.Add(this.mobjPackageTypeLabelValue);
      this.Controls.Add(this.mobjPackageTypeLabel);
      this.Controls.Add(this.mobjPackageNameLabel);
      this.Controls.Add(this.mobjPakcageName);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = "PackageDetails";
      this.Text = "Package Details";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #region Events

    private void mobjOKButton_Click(object sender, EventArgs e)
    {
      // The text is copied as is, so clearing the box gives the package an empty name.
      mobjPackage.Name = mobjPakcageName.Text;
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void mobjCancelButton_Click(object sender, EventArgs e)
    {
      // Cancel keeps the old name, but the constructor may already have changed Type.
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    #endregion

    #region Properties

    public Package Package
    {
      get { return mobjPackage; }
      set { mobjPackage = value; }
    }

    #endregion
  }
}
