/*
 * Exercises the Visual Studio package's configuration, dialog, code generation, post-build and
 * serialization features against a SampleProject, mostly by checking its Config text and the files
 * in its Folder. Each dialog test passes three delegates: one that builds and shows the dialog, a
 * type test for the form, and one that sets controls found by field name and presses OK. The
 * Named, Select and Ok helpers locate list entries by their Name property and click the OK button.
 * Property pages are attached to a project through a private field. IDE services are replaced, for
 * the length of one dialog, by EnvDTE objects built from member-name handler maps. Post-build
 * tests collect errors with TraceCapture and open the produced .xap archives with SharpZipLib.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Gizmox.VSIntegration;
using Gizmox.VSIntegration.Build;
using Gizmox.VSIntegration.Controls;
using Gizmox.VSIntegration.Dialogs;
using Gizmox.VSIntegration.Projects;
using Gizmox.VSIntegration.PropertyPages;
using Gizmox.VSIntegration.PropertyPages.Dialogs;
using Gizmox.VSIntegration.Windows.Serialization;
using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using Gizmox.VSIntegration.Windows.Serialization.UI;
using Microsoft.Win32;
using Xunit;

namespace Gizmox.Tests.VSIntegration
{
    /// <summary>Collects the lines written to the trace (where the package logs without Visual Studio).</summary>
    internal class TraceCapture : System.Diagnostics.TraceListener
    {
        /// <summary>
        /// Only messages sent through WriteLine(message, category) are stored; the plain Write and
        /// WriteLine overloads drop their text, so the post-build assertions can only match
        /// messages that were sent with a category.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        public override void Write(string message) { }
        public override void WriteLine(string message) { }
        public override void WriteLine(string message, string category) { Lines.Add(message); }
    }

    /// <summary>
    /// The Visual Studio package's jobs on a sample web project (dialogs need DISPLAY; CI starts Xvfb).
    /// </summary>
    [Collection("WinForms")]
    public class VSIntegrationTests
    {
        /// <summary>
        /// Reads each object's public Name property by reflection, because the list holds several
        /// config data types. It returns every match so callers can insist on exactly one. An
        /// object with no Name property makes GetProperty return null, and the GetValue call then
        /// throws.
        /// </summary>
        private static object[] Named(ExtendedListView objList, string strName)
        {
            return objList.Objects.Where(objObject => (string)objObject.GetType().GetProperty("Name").GetValue(objObject) == strName).ToArray();
        }

        /// <summary>
        /// Requires exactly one object with that name. The object's position in the Objects array
        /// is then used as the row index to select.
        /// </summary>
        private static void Select(ExtendedListView objList, string strName)
        {
            Assert.Single(Named(objList, strName));
            objList.SelectedIndices.Add(Array.IndexOf(objList.Objects, Named(objList, strName)[0]));
        }

        /// <summary>
        /// Clicks the button held in the form's mobjButtonOK field, so the dialog's OK handling
        /// runs as it would after a user's click.
        /// </summary>
        private static void Ok(Form objForm)
        {
            Ui.Find<Button>(objForm, "mobjButtonOK").PerformClick();
        }

        /// <summary>
        /// Creates the page with its parameterless constructor. It then sets the base class's
        /// private mobjCurrentProject field by reflection, which attaches the page to the sample
        /// project without a hosting IDE. Every property page test depends on that field name.
        /// </summary>
        private static T OpenPage<T>(SampleProject objProject) where T : VWGPropertyPageBase, new()
        {
            T objPage = new T();
            typeof(VWGPropertyPageBase).GetField("mobjCurrentProject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objPage, objProject);
            return objPage;
        }

        [Fact]
        public void ConfigDataSavesAChangedApplicationAndTheme()
        {
            SampleProject objProject = new SampleProject();
            using (ConfigData objConfig = new ConfigData(objProject))
            {
                Assert.True(objConfig.IsValid);
                // The main form's application is expected first in the array, with code MainForm
                // and the name of its form class.
                object[] arrApplications = objConfig.Applications;
                ConfigApplicationData objMain = (ConfigApplicationData)arrApplications[0];
                Assert.Equal("MainForm", objMain.Code);
                Assert.Equal("SampleMainForm", objMain.Name);
                objMain.Code = "Start";
                // Edits are made on the returned array's elements and the array is assigned back;
                // the same happens for Themes below. Both happen before Update writes the
                // configuration.
                objConfig.Applications = arrApplications;
                object[] arrThemes = objConfig.Themes;
                foreach (ConfigThemeData objTheme in arrThemes)
                {
                    // This leaves exactly one theme selected, Vista. The read-back check below
                    // uses Single, which needs exactly one selected theme.
                    objTheme.Selected = objTheme.Name == "Vista";
                }
                objConfig.Themes = arrThemes;
                objConfig.Update();
            }
            // The saved XML holds the new Code next to the form's assembly-qualified type. The
            // selected theme becomes the Selected attribute of Themes.
            Assert.Contains("<Application Code=\"Start\" Type=\"Gizmox.Tests.VSIntegration.SampleMainForm, Gizmox.Tests\"", objProject.Config);
            Assert.Contains("<Themes Selected=\"Vista\">", objProject.Config);
            // A second ConfigData built on the same project reads the saved text back, proving
            // that Update persisted the edits rather than only keeping them in memory.
            using (ConfigData objConfig = new ConfigData(objProject))
            {
                Assert.Equal("Start", ((ConfigApplicationData)objConfig.Applications[0]).Code);
                Assert.True(objConfig.Themes.Cast<ConfigThemeData>().Single(objTheme => objTheme.Selected).Name == "Vista");
                // The sample project's configuration reads as having both the standard and the
                // Silverlight modes enabled.
                Assert.True(objConfig.StandardEnabled && objConfig.SilverlightEnabled);
            }
        }

        [Fact]
        public void ChooseDialogsListTheProjectsEntriesAndReturnTheChoice()
        {
            // Each choose dialog gets its candidates from ConfigData, and one entry is selected by
            // name. The choice is read from SelectedObject after the dialog closes. The dialog
            // variable is assigned inside the show delegate so that it can be reached afterwards.
            SampleProject objProject = new SampleProject();
            using (ConfigData objConfig = new ConfigData(objProject))
            {
                ChooseApplicationsDialog objApplications = null;
                Ui.Run(delegate { objApplications = new ChooseApplicationsDialog(); objApplications.AvailableObjects = objConfig.AvailableApplications; objApplications.ShowDialog(); },
                    objForm => objForm is ChooseApplicationsDialog,
                    delegate (Form objForm) { Select(Ui.Find<ExtendedListView>(objForm, "ListControl"), "SampleMainForm"); Ui.Shot(objForm, "choose-applications"); Ok(objForm); });
                Assert.Equal("SampleMainForm", ((ConfigApplicationData)objApplications.SelectedObject).Name);

                ChooseLogonFormDialog objLogon = null;
                Ui.Run(delegate { objLogon = new ChooseLogonFormDialog(); objLogon.AvailableObjects = objConfig.AvailableLogonApplications; objLogon.ShowDialog(); },
                    objForm => objForm is ChooseLogonFormDialog,
                    delegate (Form objForm)
                    {
                        // The logon list holds a single candidate, the sample logon form.
                        Assert.Single(Ui.Find<ExtendedListView>(objForm, "ListControl").Objects);
                        Select(Ui.Find<ExtendedListView>(objForm, "ListControl"), "SampleLogonForm");
                        Ok(objForm);
                    });
                Assert.Equal("SampleLogonForm", ((ConfigApplicationData)objLogon.SelectedObject).Name);

                ChooseThemesDialog objThemes = null;
                Ui.Run(delegate { objThemes = new ChooseThemesDialog(); objThemes.AvailableObjects = objConfig.Themes; objThemes.ShowDialog(); },
                    objForm => objForm is ChooseThemesDialog,
                    delegate (Form objForm) { Select(Ui.Find<ExtendedListView>(objForm, "ListControl"), "Vista"); Ok(objForm); });
                Assert.Equal("Vista", ((ConfigThemeData)objThemes.SelectedObject).Name);

                ChooseControlsDialog objControls = null;
                // CheckedObjects starts empty, so the only checked entry after OK is the one
                // checked below.
                Ui.Run(delegate { objControls = new ChooseControlsDialog(); objControls.AvailableObjects = objConfig.AvailableControls; objControls.CheckedObjects = new object[0]; objControls.ShowDialog(); },
                    objForm => objForm is ChooseControlsDialog,
                    delegate (Form objForm)
                    {
                        // Controls.Find searches nested controls and may return several controls
                        // named ListControl. The filter takes the first one whose parent or
                        // grandparent is a ChooseTypeSelectorControl.
                        ExtendedListView objList = (ExtendedListView)objForm.Controls.Find("ListControl", true).First(objControl => objControl.Parent.Parent is ChooseTypeSelectorControl || objControl.Parent is ChooseTypeSelectorControl);
                        // Check marks are set directly on the list rather than by clicking; the
                        // dialog's CheckedObjects must include SampleControl after OK.
                        objList.CheckedObjects = Named(objList, "SampleControl");
                        Ui.Shot(objForm, "choose-controls");
                        Ok(objForm);
                    });
                Assert.Contains(objControls.CheckedObjects, objChecked => ((ConfigControlData)objChecked).Name == "SampleControl");
            }
        }

        [Fact]
        public void PropertyPageDialogsReturnTheirEdits()
        {
            SampleProject objProject = new SampleProject();
            // Each advanced dialog is loaded from a panel built over a page attached to this same
            // SampleProject, so edits confirmed with OK show up in objProject.Config.
            VWGGeneralPropertyPage objGeneral = OpenPage<VWGGeneralPropertyPage>(objProject);
            VWGGeneralPropertyPagePanel objGeneralPanel = new VWGGeneralPropertyPagePanel(objGeneral);
            Ui.Run(delegate { GeneralAdvancedDialog objDialog = new GeneralAdvancedDialog(); objDialog.Load(objGeneralPanel); objDialog.ShowDialog(); },
                objForm => objForm is GeneralAdvancedDialog,
                delegate (Form objForm)
                {
                    Ui.Find<CheckBox>(objForm, "mobjGZipCompressionCheckBox").Checked = true;
                    // Index 1 of the force-HTTPS combo is saved as Redirect, as the assertion
                    // below expects.
                    Ui.Find<ComboBox>(objForm, "mobjForceHttpsComboBox").SelectedIndex = 1;
                    Ui.Shot(objForm, "general-advanced");
                    Ok(objForm);
                });
            Assert.Contains("<GZipCompression Value=\"True\" />", objProject.Config);
            Assert.Contains("<ForceHTTPS Value=\"Redirect\" />", objProject.Config);

            // The meta data dialog edits a free-standing ConfigMetaDataData object in place. Its
            // result is checked on that object, not on the project configuration.
            ConfigMetaDataData objMeta = new ConfigMetaDataData();
            Ui.Run(delegate { MetaDataDialog objDialog = new MetaDataDialog(); objDialog.Load(objMeta); objDialog.ShowDialog(); },
                objForm => objForm is MetaDataDialog,
                delegate (Form objForm) { Ui.Find<TextBox>(objForm, "mobjNameTextBox").Text = "keywords"; Ui.Find<TextBox>(objForm, "mobjContentTextBox").Text = "mail"; Ok(objForm); });
            Assert.Equal("keywords", objMeta.Name);
            Assert.Equal("mail", objMeta.Content);

            VWGRegistrationPropertyPage objRegistration = OpenPage<VWGRegistrationPropertyPage>(objProject);
            VWGRegistrationPropertyPagePanel objRegistrationPanel = new VWGRegistrationPropertyPagePanel(objRegistration);
            // GetPropertyObject("Applications") returns an object array. The dialog edits its
            // first element directly, and the Code and Stateless checks below read that same
            // object.
            ConfigApplicationData objApplication = (ConfigApplicationData)((object[])objRegistration.GetPropertyObject("Applications"))[0];
            Ui.Run(delegate { ApplicationAdvancedDialog objDialog = new ApplicationAdvancedDialog(); objDialog.Load(objRegistrationPanel, objApplication); objDialog.ShowDialog(); },
                objForm => objForm is ApplicationAdvancedDialog,
                delegate (Form objForm)
                {
                    // The authentication type box opens already filled with the logon form's
                    // assembly-qualified type name taken from the project configuration.
                    Assert.Equal("Gizmox.Tests.VSIntegration.SampleLogonForm, Gizmox.Tests", Ui.Find<TextBox>(objForm, "mobjAuthenticationTypeTextBox").Text);
                    Ui.Find<TextBox>(objForm, "mobjCodeNameTextBox").Text = "Mail";
                    Ui.Find<CheckBox>(objForm, "mobjStatelessCheckBox").Checked = true;
                    Ok(objForm);
                });
            Assert.Equal("Mail", objApplication.Code);
            // Stateless is held as the string "True", not as a bool.
            Assert.Equal("True", objApplication.Stateless);

            // The deployment page's panel serves both the existing-packages dialog and the
            // packager dialog below.
            VWGDeploymentPropertyPage objDeployment = OpenPage<VWGDeploymentPropertyPage>(objProject);
            VWGDeploymentPropertyPagePanel objDeploymentPanel = new VWGDeploymentPropertyPagePanel(objDeployment);
            ExistingPackagesDialog objExisting = null;
            Ui.Run(delegate { objExisting = new ExistingPackagesDialog(); objExisting.Load(objDeploymentPanel); objExisting.ShowDialog(); },
                objForm => objForm is ExistingPackagesDialog,
                delegate (Form objForm) { Select(Ui.Find<ExtendedListView>(objForm, "PackagesListView"), "Controls"); Ok(objForm); });
            Assert.Equal("Controls", ((ConfigSilverlightPackageData)objExisting.SelectedObject).Name);

            // In the packager, selecting the Project entry and pressing Add creates a package.
            // After OK it is expected to appear in the page's SilverlightPackages under the name
            // New Package.
            Ui.Run(delegate { SilverlightPackagerDialog objDialog = new SilverlightPackagerDialog(); objDialog.Load(objDeploymentPanel); objDialog.ShowDialog(); },
                objForm => objForm is SilverlightPackagerDialog,
                delegate (Form objForm)
                {
                    ExtendedListView objList = Ui.Find<ExtendedListView>(objForm, "mobjPackagesList");
                    Select(objList, "Project");
                    Ui.Find<Button>(objForm, "mobjButtonAdd").PerformClick();
                    Ui.Shot(objForm, "silverlight-packager");
                    Ok(objForm);
                });
            Assert.Contains((object[])objDeployment.GetPropertyObject("SilverlightPackages"), objPackage => ((ConfigSilverlightPackageData)objPackage).Name == "New Package");
        }

        // Runs a dialog of the project's library commands with the project selected in the IDE
        // (the generated file is added to the project's folder).
        private static void RunOnSelectedProject(SampleProject objProject, Action objShow, Func<Form, bool> objIsTarget, Action<Form> objDrive)
        {
            // Sets the default value of this registry key to the Templates folder next to the test
            // binaries before any dialog runs.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Gizmox\Templates\4.0", "", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"));
            // The EnvDTE project is built by Automation.Create from handlers keyed by member name,
            // with getters written as get_X. Its file lies in the sample folder. AddFromFileCopy
            // copies the given file into that folder; File.Copy without overwrite throws if the
            // file already exists. Properties.Item returns, for any name, a property whose Value
            // is SampleWeb, the namespace the inheritance test expects.
            EnvDTE.Project objDteProject = Automation.Create<EnvDTE.Project>(new Dictionary<string, Func<object[], object>>
            {
                { "get_FileName", arrArgs => Path.Combine(objProject.Folder, "SampleWeb.csproj") },
                { "get_ProjectItems", arrArgs => Automation.Create<EnvDTE.ProjectItems>(new Dictionary<string, Func<object[], object>>
                    { { "AddFromFileCopy", arrFile => { File.Copy((string)arrFile[0], Path.Combine(objProject.Folder, Path.GetFileName((string)arrFile[0]))); return null; } } }) },
                { "get_Properties", arrArgs => Automation.Create<EnvDTE.Properties>(new Dictionary<string, Func<object[], object>>
                    { { "Item", arrName => Automation.Create<EnvDTE.Property>(new Dictionary<string, Func<object[], object>> { { "get_Value", arrNone => "SampleWeb" } }) } }) },
            });
            // The selection reports no ProjectItem and only the project, which matches a selection
            // of the project node itself.
            EnvDTE.SelectedItem objSelected = Automation.Create<EnvDTE.SelectedItem>(new Dictionary<string, Func<object[], object>>
                { { "get_ProjectItem", arrArgs => null }, { "get_Project", arrArgs => objDteProject } });
            Services objServices = new Services();
            // The DTE reports one selected item, and Item returns that same item whatever index it
            // is given.
            objServices.Table[typeof(EnvDTE.DTE)] = Automation.Create<EnvDTE.DTE>(new Dictionary<string, Func<object[], object>>
            {
                { "get_SelectedItems", arrArgs => Automation.Create<EnvDTE.SelectedItems>(new Dictionary<string, Func<object[], object>>
                    { { "get_Count", arrNone => 1 }, { "Item", arrIndex => objSelected } }) },
            });
            // The service provider is static. It is set just before the dialog and reset in
            // finally, so later tests never see this DTE, even when the dialog throws.
            VWGHelperMethods.ServiceProvider = objServices;
            try
            {
                Ui.Run(objShow, objIsTarget, objDrive);
            }
            finally
            {
                VWGHelperMethods.ServiceProvider = null;
            }
        }

        [Fact]
        public void FormInheritanceDialogGeneratesAnInheritedFormIntoTheProject()
        {
            SampleProject objProject = new SampleProject();
            RunOnSelectedProject(objProject, delegate
                {
                    FormInheritanceDialog objDialog = new FormInheritanceDialog();
                    // Choosing SampleMainForm generates MySampleMainForm.cs into the project
                    // folder, with the namespace taken from the SampleWeb property value.
                    objDialog.AvailableObjects = VWGDataHelperMethods.GetApplications(objProject);
                    objDialog.ShowDialog();
                },
                objForm => objForm is FormInheritanceDialog,
                delegate (Form objForm) { Select(Ui.Find<ExtendedListView>(objForm, "ListControl"), "SampleMainForm"); Ui.Shot(objForm, "form-inheritance"); Ok(objForm); });
            string strCode = File.ReadAllText(Path.Combine(objProject.Folder, "MySampleMainForm.cs"));
            Assert.Contains("namespace SampleWeb", strCode);
            Assert.Contains("public partial class MySampleMainForm : Gizmox.Tests.VSIntegration.SampleMainForm", strCode);
        }

        [Fact]
        public void WrapperCommandWrapsAnAspNetControlOfTheProject()
        {
            SampleProject objProject = new SampleProject();
            // ShowWrapperDialog is private and static, so it is invoked by reflection with the
            // project as its only argument.
            RunOnSelectedProject(objProject,
                delegate { typeof(VWGFlavoredProjectBase).GetMethod("ShowWrapperDialog", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { objProject }); },
                objForm => objForm is WrappedControlDialog,
                delegate (Form objForm) { Select(Ui.Find<ExtendedListView>(objForm, "ListControl"), "SampleWebControl"); Ui.Shot(objForm, "wrapper"); Ok(objForm); });
            // The generated wrapper's Caption property reads through to mobjHostedControl.
            Assert.Contains("get { return mobjHostedControl.Caption; }", File.ReadAllText(Path.Combine(objProject.Folder, "MySampleWebControl.cs")));
        }

        [Fact]
        public void EnablingWritesAReadableWebConfigWithoutConfigSections()
        {
            SampleProject objProject = new SampleProject();
            string strConfig = Path.Combine(objProject.Folder, "web.config");
            // The test starts from a minimal web.config holding only appSettings, so the WebGUI
            // section and its declaration can only come from EnableStandard and Update.
            File.WriteAllText(strConfig, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings />\n</configuration>\n");
            // EnableVisualWebGui's web.config step (its project file steps need MSBuild's AddItem, which Mono lacks).
            using (ConfigData objConfig = new ConfigData(objProject))
            {
                objConfig.EnableStandard();
                objConfig.Update();
            }
            ExeConfigurationFileMap objMap = new ExeConfigurationFileMap();
            objMap.ExeConfigFilename = strConfig;
            // Opening the file through ConfigurationManager and getting the WebGUI section checks
            // both that the written file parses and that it declares the section.
            Assert.NotNull(ConfigurationManager.OpenMappedExeConfiguration(objMap, ConfigurationUserLevel.None).GetSection("WebGUI"));
        }

        [Fact]
        public void PostBuildStepsReportErrorsAndPackageTheXaps()
        {
            SampleProject objProject = new SampleProject();
            // SharpZipLib is copied into the project's Silverlight folder, and the assertions
            // below look for it inside Controls.xap.
            Directory.CreateDirectory(Path.Combine(objProject.Folder, "Silverlight"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICSharpCode.SharpZipLib.dll"), Path.Combine(objProject.Folder, "Silverlight", "ICSharpCode.SharpZipLib.dll"));
            TraceCapture objTrace = new TraceCapture();
            // Trace.Listeners is shared by the whole process, so the listener is added only for
            // this build and removed in finally.
            System.Diagnostics.Trace.Listeners.Add(objTrace);
            BuildContext objContext = new BuildContext(objProject);
            objContext.AddTask(new DirectoriesValidation());
            objContext.AddTask(new ApplicationsValidation());
            objContext.AddTask(new ControlsValidation());
            objContext.AddTask(new SilverlightPackager());
            objContext.AddTask(new ThemesTask());
            try
            {
                // All five tasks run in one ExecuteTasks call. The test expects their errors as
                // trace lines, while packaging still produces Controls.xap.
                objContext.ExecuteTasks();
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(objTrace);
            }
            List<string> lstErrors = objTrace.Lines;
            // Each expected line names something the sample configuration refers to but cannot
            // resolve. The valid SampleMainForm entry must produce no line at all.
            Assert.Contains("Directory 'Resources\\Icons' does not exist.", lstErrors);
            Assert.DoesNotContain("Directory 'Resources\\Images' does not exist.", lstErrors);
            Assert.Contains("Cannot resolve application of type 'Sample.Gone.GoneForm, Sample.Gone'.", lstErrors);
            Assert.DoesNotContain(lstErrors, strError => strError.Contains("SampleMainForm"));
            Assert.Contains("Cannot resolve control of type 'Sample.Gone.GoneControl, Sample.Gone'.", lstErrors);
            Assert.Contains("Cound not resolve silverlight assembly named 'Gizmox.WebGUI.Silverlight'.", lstErrors);
            Assert.Contains("Could not resolve 'Default' theme reference.", lstErrors);

            // Controls.xap is written under ClientBin and must hold the copied assembly and an
            // AppManifest.xaml.
            using (ICSharpCode.SharpZipLib.Zip.ZipFile objXap = new ICSharpCode.SharpZipLib.Zip.ZipFile(Path.Combine(objProject.Folder, "ClientBin", "Controls.xap")))
            {
                Assert.NotNull(objXap.GetEntry("ICSharpCode.SharpZipLib.dll"));
                Assert.NotNull(objXap.GetEntry("AppManifest.xaml"));
            }
        }

        [Fact]
        public void SilverlightPackagerPacksAssembliesThatReferenceEachOther()
        {
            SampleProject objProject = new SampleProject();
            string strSilverlight = Path.Combine(objProject.Folder, "Silverlight");
            Directory.CreateDirectory(strSilverlight);
            // A unique name keeps these assemblies from clashing with ones loaded or left in temp
            // by earlier runs.
            string strName = "Cycle" + Guid.NewGuid().ToString("N");
            // A first build of A, then B referencing it, then A again referencing B.
            string strFirstA = Compile(Path.Combine(objProject.Folder, strName + "A.dll"), "public class A { }");
            string strB = Compile(Path.Combine(strSilverlight, strName + "B.dll"), "public class B : A { }", strFirstA);
            // The first A sits outside the Silverlight folder and is deleted, so only the rebuilt
            // A, which references B, is left there alongside B.
            File.Delete(strFirstA);
            Compile(Path.Combine(strSilverlight, strName + "A.dll"), "public class A { public B Next; }", strB);
            // The sample config's SharpZipLib package entry is renamed to assembly A. The packager
            // therefore starts from A and has to follow its reference to B and B's reference back
            // to A, and still finish.
            File.WriteAllText(Path.Combine(objProject.Folder, "web.config"), objProject.Config.Replace("ICSharpCode.SharpZipLib", strName + "A"));
            BuildContext objContext = new BuildContext(objProject);
            objContext.AddTask(new SilverlightPackager());
            objContext.ExecuteTasks();
            using (ICSharpCode.SharpZipLib.Zip.ZipFile objXap = new ICSharpCode.SharpZipLib.Zip.ZipFile(Path.Combine(objProject.Folder, "ClientBin", "Controls.xap")))
            {
                Assert.NotNull(objXap.GetEntry(strName + "A.dll"));
                Assert.NotNull(objXap.GetEntry(strName + "B.dll"));
            }
        }

        /// <summary>
        /// Compiles the source with the CodeDom C# provider into strOutput against the given
        /// references. Any compiler error fails the test with every message joined by newlines;
        /// otherwise the output path is returned.
        /// </summary>
        private static string Compile(string strOutput, string strCode, params string[] arrReferences)
        {
            CompilerParameters objParameters = new CompilerParameters(arrReferences, strOutput);
            CompilerResults objResults = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(objParameters, strCode);
            Assert.False(objResults.Errors.HasErrors, string.Join("\n", objResults.Errors.Cast<CompilerError>().Select(objError => objError.ToString())));
            return strOutput;
        }

        [Fact]
        public void AvailableApplicationsLeaveOutTheLogonForm()
        {
            // The logon form is offered through AvailableLogonApplications instead, so the
            // application list must not contain it.
            using (ConfigData objConfig = new ConfigData(new SampleProject()))
            {
                Assert.Contains(objConfig.AvailableApplications, objApplication => ((ConfigApplicationData)objApplication).Name == "SampleMainForm");
                Assert.DoesNotContain(objConfig.AvailableApplications, objApplication => ((ConfigApplicationData)objApplication).Name == "SampleLogonForm");
            }
        }

        /// <summary>
        /// Exposes the protected OnColumnClick so that a header click can be simulated without a
        /// visible window.
        /// </summary>
        private class SortableListView : ExtendedListView
        {
            public void ClickColumn(int intColumn)
            {
                OnColumnClick(new ColumnClickEventArgs(intColumn));
            }
        }

        [Fact]
        public void ListViewSortsANameBeforeItsLongerVariantAndIgnoresUntaggedColumns()
        {
            using (SortableListView objList = new SortableListView())
            {
                objList.UseVirtualList = false;
                objList.Columns.Add(new ColumnHeader() { Text = "Name", Tag = "Name" });
                // The second column has no Tag, and clicking it is expected to change nothing. The
                // tagged Name column does sort.
                objList.Columns.Add(new ColumnHeader() { Text = "Notes" });
                // Vista1 is listed first, so the sort has to move the shorter Vista ahead of its
                // longer variant.
                objList.Objects = new object[] { new ConfigThemeData() { Name = "Vista1", Type = "Vista1" }, new ConfigThemeData() { Name = "Vista", Type = "Vista" } };
                objList.CheckBoxes = true;
                object objChecked = objList.Objects[1];
                objList.CheckedObjects = new object[] { objChecked };
                // The untagged column is clicked first, then Name; the expected order is Vista,
                // then Vista1.
                objList.ClickColumn(1);
                objList.ClickColumn(0);
                Assert.Equal(new string[] { "Vista", "Vista1" }, objList.Objects.Select(objTheme => ((ConfigThemeData)objTheme).Name).ToArray());
                // The user's check marks stay through the sort.
                Assert.Equal(new object[] { objChecked }, objList.CheckedObjects);
            }
        }

        [Fact]
        public void ARefreshedNamespaceNoLongerFollowsItsFormerTypeReferences()
        {
            // The compiled assembly declares its own IRegisteredComponent in the Gizmox namespace
            // and a Shop class that implements it. This gives the assembly node one namespace
            // holding a single reference node.
            SolutionNode objSolution = new SolutionNode();
            objSolution.Add(Assembly.LoadFrom(Compile(Path.Combine(Path.GetTempPath(), "Shop" + Guid.NewGuid().ToString("N") + ".dll"),
                "namespace Gizmox.WebGUI.Common.Interfaces { public interface IRegisteredComponent { } } " +
                "namespace Shop { public class Order : Gizmox.WebGUI.Common.Interfaces.IRegisteredComponent { } }")), null, new Assembly[0]);
            ElementNode objNamespace = objSolution.Nodes.First().Nodes.OfType<NamespaceNode>().Single();
            ReferenceNode objReference = (ReferenceNode)objNamespace.Nodes.Single();
            // The counter is attached after Refresh and must see exactly one NodeStateRefreshed
            // when the referenced node refreshes its state. Two events would mean the namespace
            // still listens through references it held before Refresh.
            objNamespace.Refresh();
            int intRefreshed = 0;
            objNamespace.NodeStateRefreshed += delegate { intRefreshed++; };
            objReference.ReferencedNode.RefreshState();
            Assert.Equal(1, intRefreshed);
        }

        [Fact]
        public void SerializationTreeShowsAnAssemblyAddedBeforeTheSolutionIsExpanded()
        {
            SolutionNode objSolution = new SolutionNode();
            // The second assembly is added after the tree node exists but before Expand, so
            // expanding has to build its children from the solution's current contents.
            objSolution.Add(Assembly.LoadFrom(Compile(Path.Combine(Path.GetTempPath(), "First" + Guid.NewGuid().ToString("N") + ".dll"), "public class First { }")), null, new Assembly[0]);
            using (SerializationTree objTree = new SerializationTree())
            {
                SerializationNode objNode = new SerializationNode(objSolution, false, false, false);
                objTree.Nodes.Add(objNode);
                objSolution.Add(Assembly.LoadFrom(Compile(Path.Combine(Path.GetTempPath(), "Second" + Guid.NewGuid().ToString("N") + ".dll"), "public class Second { }")), null, new Assembly[0]);
                objNode.Expand();
                // Both assemblies, and no placeholder left.
                Assert.Equal(2, objNode.Nodes.Cast<TreeNode>().OfType<SerializationNode>().Count());
                Assert.Equal(2, objNode.Nodes.Count);
            }
        }

        [Fact]
        public void SerializationExplorerListsANonSerializableFieldInTheFixFormAndReport()
        {
            // The library is compiled here without references. Its class is marked Serializable
            // but holds a FileStream field, which strMessage describes.
            CompilerParameters objParameters = new CompilerParameters();
            objParameters.OutputAssembly = Path.Combine(Path.GetTempPath(), "Shop" + Guid.NewGuid().ToString("N") + ".dll");
            CompilerResults objResults = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(objParameters,
                "namespace Gizmox.WebGUI.Common.Interfaces { public interface IRegisteredComponent { } } " +
                "namespace Shop { [System.Serializable] public class Order : Gizmox.WebGUI.Common.Interfaces.IRegisteredComponent { private System.IO.FileStream mobjLog; } }");
            Assert.False(objResults.Errors.HasErrors, string.Join("\n", objResults.Errors.Cast<CompilerError>().Select(objError => objError.ToString())));
            Assembly objShop = Assembly.LoadFrom(objParameters.OutputAssembly);
            string strMessage = "Field 'mobjLog' of type 'Shop.Order' is typed as 'System.IO.FileStream' which is not serializable.";

            SerializationWindow objWindow = null;
            Ui.Run(delegate
                {
                    // The window is created inside the show delegate with a null argument. Adding
                    // the assembly must leave a record with strMessage among the assembly node's
                    // exceptions.
                    objWindow = new SerializationWindow(null);
                    objWindow.Solution.Add(objShop, null, new Assembly[0]);
                    ElementNode objAssembly = objWindow.Solution.Nodes.First();
                    Assert.Contains(objAssembly.Exceptions, objRecord => objRecord.Message == strMessage);
                    SerializationErrorList objErrors = Ui.Find<SerializationErrorList>(objWindow, "mobjSerializationExceptions");
                    // After SetNode, the error list's inner SerializationList must show that same
                    // message as an item.
                    objErrors.SetNode(objAssembly);
                    Assert.Contains(Ui.Find<SerializationList>(objErrors, "mobjSerializationList").Items.Cast<ListViewItem>(), objItem => objItem.Text == strMessage);
                    ((ToolStrip)Ui.Find<ToolStrip>(objWindow, "mobjToolStrip")).Items["mobjFixButton"].PerformClick();
                },
                objForm => objForm is SerializationFixForm,
                delegate (Form objForm)
                {
                    Ui.Shot(objForm, "serialization-fix");
                    // The task list in the form opened from the toolbar must show the field being
                    // marked as non serialized.
                    Assert.Contains(Ui.Find<ListView>(objForm, "mobjTaskList").Items.Cast<ListViewItem>(),
                        objItem => objItem.Text == "Field 'mobjLog' of type 'Shop.Order' will be marked as non serialized.");
                });

            // The report button is pressed on the window kept from the first run, so the report
            // covers the same solution.
            Ui.Run(delegate { ((ToolStrip)Ui.Find<ToolStrip>(objWindow, "mobjToolStrip")).Items["mobjReportButton"].PerformClick(); },
                objForm => objForm is SerializationReportForm,
                delegate (Form objForm)
                {
                    // The report form keeps its output path in the private mstrReport field. Every
                    // file in that folder matching *.htm* is read and joined, and together they
                    // must name the type and the field.
                    string strReport = (string)typeof(SerializationReportForm).GetField("mstrReport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objForm);
                    string strPages = string.Concat(Directory.GetFiles(Path.GetDirectoryName(strReport), "*.htm*").Select(File.ReadAllText));
                    Assert.Contains("Shop.Order", strPages);
                    Assert.Contains("mobjLog", strPages);
                });
        }
    }
}
