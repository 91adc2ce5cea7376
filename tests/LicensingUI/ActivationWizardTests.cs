/*
 * Drives the licence activation wizard as a real WinForms dialog. RunWizard writes the agreement
 * file path to the registry, opens the wizard for the design time type and passes the shown form
 * to a test delegate. Two helpers read the title label of the current step and the error that the
 * step's ErrorProvider holds for a control. The tests cover the agreement step, a missing
 * agreement file, and a made-up key on the offline and online steps; the last test checks that the
 * design time licence stays absent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Gizmox.WebGUI.Licensing;
using Gizmox.WebGUI.Licensing.UI;
using Microsoft.Win32;
using Xunit;

namespace Gizmox.Tests.LicensingUI
{
    /// <summary>
    /// The activation wizard as 015's activate command opens it (needs DISPLAY; CI starts Xvfb).
    /// </summary>
    [Collection("WinForms")]
    public class ActivationWizardTests
    {
        /// <summary>
        /// Points the registry at an agreement file, opens the wizard through ActivationHelper.Show()
        /// and drives it once it shows; the wizard is closed afterwards.
        /// </summary>
        private static void RunWizard(string strAgreementPath, Action<Form> objDrive)
        {
            // The value is written before the wizard opens, because the agreement step shows the
            // file this value points to; each run overwrites it.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Gizmox\Licenses\StudioPro", "Commercial", strAgreementPath);
            Ui.Run(delegate()
            {
                ActivationHelper objHelper = new ActivationHelper();
                // Only the design time type is added, so the wizard works on that one licence.
                objHelper.Types.Add(CommonLicenses.VWGDesingTimeType);
                objHelper.ActivationType = ActivationType.Activate;
                objHelper.Show();
            }, objForm => true, objDrive, 60000);
        }

        private static string Title(Form objForm)
        {
            return Ui.Find<Label>(objForm, "TitleText").Text;
        }

        /// <summary>
        /// The error the step's ErrorProvider shows beside a control.
        /// </summary>
        private static string Error(Form objForm, Control objControl)
        {
            // The Next button sits two levels below the step control, so its grandparent is the
            // step whose private ErrorProvider field is read by reflection.
            Control objStep = Ui.Find<Control>(objForm, "NextButton").Parent.Parent;
            ErrorProvider objProvider = (ErrorProvider)objStep.GetType().GetField("ErrorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objStep);
            return objProvider.GetError(objControl);
        }

        private static string WriteAgreement()
        {
            // A new GUID file name on each call keeps runs from sharing one agreement file.
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rtf");
            // A minimal RTF document, so the rich text box can load it and show the plain sentence
            // the test looks for.
            File.WriteAllText(strPath, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Test terms of use.\par}");
            return strPath;
        }

        [Fact]
        public void OpensOnAgreementAndNeedsIAgreeBeforeOfflineStep()
        {
            RunWizard(WriteAgreement(), delegate(Form objForm)
            {
                Assert.Equal("License Agreement", Title(objForm));
                Assert.Contains("Test terms of use.", Ui.Find<RichTextBox>(objForm, "LicenseRichText").Text);
                CheckBox objIAgree = Ui.Find<CheckBox>(objForm, "IAgreeCheckBox");
                Ui.Find<Button>(objForm, "NextButton").PerformClick();
                Assert.Equal("License Agreement", Title(objForm));
                Assert.Contains("I agree", Error(objForm, objIAgree));
                objIAgree.Checked = true;
                Ui.Find<Button>(objForm, "NextButton").PerformClick();
                Assert.Equal("Offline Activation", Title(objForm));
            });
        }

        [Fact]
        public void MissingAgreementFileIsReported()
        {
            // No file is created at this path, so the wizard shows its not-found text and keeps
            // Next disabled.
            RunWizard(Path.Combine(Path.GetTempPath(), "no-such-agreement.rtf"), delegate(Form objForm)
            {
                Assert.StartsWith("License file not found", Ui.Find<RichTextBox>(objForm, "LicenseRichText").Text);
                Assert.False(Ui.Find<Button>(objForm, "NextButton").Enabled);
            });
        }

        [Fact]
        public void MadeUpKeyIsRefusedOfflineAndOnline()
        {
            RunWizard(WriteAgreement(), delegate(Form objForm)
            {
                Ui.Find<CheckBox>(objForm, "IAgreeCheckBox").Checked = true;
                Ui.Find<Button>(objForm, "NextButton").PerformClick();
                TextBox objKey = Ui.Find<TextBox>(objForm, "LicenseKeyTextBox");
                // The text is shaped like a licence key but is not a valid one, so the error comes
                // from the activation attempt.
                objKey.Text = "<L><S>AAAA</S><D>BBBB</D></L>";
                Ui.Find<Button>(objForm, "NextButton").PerformClick();
                Assert.StartsWith("Activation failed.", Error(objForm, objKey));
                // A DialogResult of None means the wizard stays open after the refusal.
                Assert.Equal(DialogResult.None, objForm.DialogResult);
            });
            RunWizard(WriteAgreement(), delegate(Form objForm)
            {
                // Ticking online activation before Next sends the wizard to the online step
                // instead of the offline one.
                Ui.Find<CheckBox>(objForm, "OnlineActivationCheckBox").Checked = true;
                Ui.Find<CheckBox>(objForm, "IAgreeCheckBox").Checked = true;
                Ui.Find<Button>(objForm, "NextButton").PerformClick();
                Assert.Equal("Online Activation", Title(objForm));
                TextBox objCode = Ui.Find<TextBox>(objForm, "LicenseCodeTextBox");
                // A random GUID is a code the activation server does not know, so the server
                // refuses it.
                objCode.Text = Guid.NewGuid().ToString();
                Ui.Find<Button>(objForm, "NextButton").PerformClick();
                Assert.StartsWith("The activation server refused", Error(objForm, objCode));
            });
            // Checked after both runs, so neither refused attempt may leave the design time
            // licence present.
            Assert.Equal(LicenseStatus.Absent, CommonLicenses.VWGDesingTimeLicense.Status);
        }
    }
}
