/*
 * Drives the packaging tool's forms from tests. Each xUnit fact forwards to the PackagerJobs
 * method of the same name, which Runner invokes in a second application domain created once and
 * shared by every fact. A PackagerJobs instance copies the sample solution into a fresh temporary
 * folder and compiles small assemblies where the projects' outputs are expected; it is disposed
 * after the job, which closes the form and deletes the folder. Jobs open the sample through the
 * main form's menu and click buttons and menu items found by their private field names. A timer on
 * the same thread answers the modal dialogs these clicks open from a queue of answers.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Gizmox.WebGUI.Silverlight.Packaging;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Xunit;
using ApplicationContext = Gizmox.WebGUI.Silverlight.Packaging.ApplicationContext;
using Config = Gizmox.WebGUI.Silverlight.Packaging.Configuration;

namespace Gizmox.Tests.Packaging
{
    /// <summary>
    /// The Silverlight packager (022) driven through its forms' own handlers, on a copy of the
    /// sample solution in Data/Sample. Needs a display (DISPLAY) and MONO_IOMAP=all, as .ci/run sets.
    /// The jobs run in an application domain of their own: once any test in this process has used
    /// System.Web (HttpUtility, say), Mono's ConfigurationManager no longer finds the packager's
    /// section in the test configuration.
    /// </summary>
    public class PackagerTests
    {
        /// <summary>Runs a job in the packager's domain and hands its failure back as text.</summary>
        public class Runner : MarshalByRefObject
        {
            /// <summary>
            /// The job is found by reflection, so the fact's string must match a public
            /// PackagerJobs method exactly.
            /// </summary>
            public string Run(string strJob)
            {
                try
                {
                    using (PackagerJobs objJobs = new PackagerJobs())
                    {
                        typeof(PackagerJobs).GetMethod(strJob).Invoke(objJobs, null);
                    }
                    // A null result means the job passed.
                    return null;
                }
                catch (TargetInvocationException objException)
                {
                    // The job's own exception arrives wrapped by Invoke. It is returned as text,
                    // because only a string comes back across the domain boundary as a plain
                    // value.
                    return objException.InnerException.ToString();
                }
            }
        }

        /// <summary>
        /// Created by the first Run and kept for the whole process. Later facts reuse it, so the
        /// PackagerJobs static constructor runs only once inside it.
        /// </summary>
        private static AppDomain mobjDomain;

        private static void Run(string strJob)
        {
            // The lock lets only one caller create the domain; the job itself runs outside the
            // lock.
            lock (typeof(PackagerTests))
            {
                if (mobjDomain == null)
                {
                    AppDomainSetup objSetup = new AppDomainSetup();
                    objSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
                    // The new domain reads the test configuration file, which holds the packager's
                    // section.
                    objSetup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                    mobjDomain = AppDomain.CreateDomain("Packager", null, objSetup);
                }
            }
            // Runner derives from MarshalByRefObject, so this is a proxy and Run executes inside
            // the packager domain.
            string strFailure = ((Runner)mobjDomain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName)).Run(strJob);
            // The failure text becomes the assertion message, so the job's exception and stack
            // show in the test output.
            Assert.True(strFailure == null, strFailure);
        }

        [Fact]
        public void OpenFillsPackageTreeAndUnpackedList()
        {
            Run("OpenFillsPackageTreeAndUnpackedList");
        }

        [Fact]
        public void PackagesAndAssembliesMoveWithTheButtonsAndMenu()
        {
            Run("PackagesAndAssembliesMoveWithTheButtonsAndMenu");
        }

        [Fact]
        public void OkSavesDeploymentWebConfigAndXapFiles()
        {
            Run("OkSavesDeploymentWebConfigAndXapFiles");
        }

        [Fact]
        public void SilentModeSavesWithoutTheForm()
        {
            Run("SilentModeSavesWithoutTheForm");
        }

        [Fact]
        public void CancelAndExitCloseWithoutSaving()
        {
            Run("CancelAndExitCloseWithoutSaving");
        }

        [Fact]
        public void DoubleClickOnAPackageNodeMovesNothing()
        {
            Run("DoubleClickOnAPackageNodeMovesNothing");
        }

        [Fact]
        public void SaveKeepsThePrimaryPackageChosenInWebConfig()
        {
            Run("SaveKeepsThePrimaryPackageChosenInWebConfig");
        }

        [Fact]
        public void ToolSettingsWithCommentsInThePackagesLoad()
        {
            Run("ToolSettingsWithCommentsInThePackagesLoad");
        }

        [Fact]
        public void OpenTakesSolutionFoldersParentOutputPathsAndSharedDlls()
        {
            Run("OpenTakesSolutionFoldersParentOutputPathsAndSharedDlls");
        }
    }

    /// <summary>
    /// One job per instance: the constructor prepares the files, the job method runs, and Dispose
    /// cleans up. The fields below carry state from Click through Answering to AnswerDialog.
    /// </summary>
    public class PackagerJobs : IDisposable
    {
        // ProgramFiles stand-in holding the two SDK folders the tool settings default to. The
        // Windows Silverlight SDK folder lacks System.Windows.Controls.dll, so that default
        // assembly stays unpacked.
        private static readonly string SdkRoot = Path.Combine(Path.GetTempPath(), "packager-pf-" + Process.GetCurrentProcess().Id);

        /// <summary>
        /// A fresh root for each job, so jobs never see one another's saved deployment file,
        /// Web.config or xap files.
        /// </summary>
        private readonly string mstrRoot = Path.Combine(Path.GetTempPath(), "packager-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Answers for modal dialogs, taken in the order the dialogs open. A null answer means
        /// press OK or Open without typing anything.
        /// </summary>
        private readonly Queue<string> mobjAnswers = new Queue<string>();
        /// <summary>
        /// Dialogs already answered during the current action, so a dialog still visible on the
        /// next tick is not answered twice.
        /// </summary>
        private readonly HashSet<Form> mobjAnswered = new HashSet<Form>();
        /// <summary>
        /// Control texts of dialogs that opened with no answer queued; Answering fails when any are
        /// recorded.
        /// </summary>
        private readonly List<string> mobjUnexpected = new List<string>();
        /// <summary>
        /// Ticks spent with an unexpected dialog open. It is never reset, so the allowance of 30
        /// ticks is shared by every action of a job.
        /// </summary>
        private int mintWaited;
        private MainForm mobjForm;

        /// <summary>
        /// Runs once in the packager domain, before any instance. It points ProgramFiles at a
        /// temporary folder, which the tool settings' SDK directories then resolve against.
        /// </summary>
        static PackagerJobs()
        {
            Environment.SetEnvironmentVariable("ProgramFiles", SdkRoot);
            // Mono's file dialog falls back to the desktop folder and stops at a message box
            // where that is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolderOption.DoNotVerify));
            // Only the first SDK folder gets compiled assemblies; the second is created empty.
            Build(Path.Combine(SdkRoot, "Gizmox/Visual WebGui/Silverlight SDK"), "Gizmox.WebGUI.Silverlight", "Gizmox.WebGUI.Silverlight.Controls");
            Directory.CreateDirectory(Path.Combine(SdkRoot, "Microsoft SDKs/Silverlight/v2.0/Libraries/Client"));
        }

        public PackagerJobs()
        {
            // Copies the sample tree file by file, cutting each path after the data folder and its
            // separator to keep the relative part.
            string strData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Packaging/Data/Sample");
            foreach (string strFile in Directory.GetFiles(strData, "*", SearchOption.AllDirectories))
            {
                string strTarget = Path.Combine(mstrRoot, strFile.Substring(strData.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                File.Copy(strFile, strTarget);
            }
            // Git keeps no empty folder: the web project's ClientBin is made here.
            Directory.CreateDirectory(Web("ClientBin"));
            // Compiles the assemblies at the paths the sample projects output to, and the DLL into
            // the web project's Lib folder.
            Build(Path.Combine(mstrRoot, "SampleTheme/bin/Debug"), "SampleTheme");
            Build(Path.Combine(mstrRoot, "SampleControls/bin/Debug"), "SampleControls");
            Build(Web("Lib"), "Sample.Charts");
            // ApplicationContext.Current is static and this domain is shared, so the configuration
            // a previous job left there is reset.
            if (ApplicationContext.Current != null)
            {
                ApplicationContext.Current.Reset();
            }
        }

        public void Dispose()
        {
            if (mobjForm != null && !mobjForm.IsDisposed)
            {
                mobjForm.Dispose();
            }
            // Removing the root recursively also deletes every file the job saved there.
            Directory.Delete(mstrRoot, true);
        }

        #region Jobs

        public void OpenFillsPackageTreeAndUnpackedList()
        {
            Open();

            // The tree goes solution, web project, packages; the first package has the web
            // project's name, SampleWeb.
            TreeNode objSolution = Tree.Nodes[0];
            Assert.Equal("Sample", objSolution.Text);
            TreeNode objPackage = objSolution.Nodes["SampleWeb"].Nodes["SampleWeb"];
            Assert.Equal(new[] { "Gizmox.WebGUI.Silverlight", "Gizmox.WebGUI.Silverlight.Controls", "SampleTheme", "SampleControls" },
                objPackage.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            // A project whose folder holds a Theme folder is a theme project.
            Assert.Equal(Config.AssemblyType.ThemeProject, ((Config.Assembly)objPackage.Nodes["SampleTheme"].Tag).Type);
            Assert.Equal(Config.AssemblyType.LibraryProject, ((Config.Assembly)objPackage.Nodes["SampleControls"].Tag).Type);
            Assert.Equal(new[] { "System.Windows.Controls" }, Unpacked.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        public void PackagesAndAssembliesMoveWithTheButtonsAndMenu()
        {
            Open();
            TreeNode objMain = Tree.Nodes[0].Nodes[0].Nodes[0];

            // The single-remove button moves the selected assembly node back into the unpacked
            // list.
            Tree.SelectedNode = objMain.Nodes["SampleControls"];
            Click(Packager, "mobjButtonRemoveSingle");
            Assert.Null(objMain.Nodes["SampleControls"]);
            Assert.Contains("SampleControls", Unpacked.Items.Cast<ListViewItem>().Select(i => i.Text));

            Tree.SelectedNode = objMain;
            AddPackage("Extra");
            TreeNode objExtra = Tree.Nodes[0].Nodes[0].Nodes["Extra"];
            Tree.SelectedNode = objExtra;
            // The single-add button moves the assembly selected in the list into the package
            // selected in the tree.
            Unpacked.Items.Cast<ListViewItem>().First(i => i.Text == "SampleControls").Selected = true;
            Click(Packager, "mobjButtonAddSingle");
            Assert.NotNull(objExtra.Nodes["SampleControls"]);
            // Packages[1] is Extra, after SampleWeb in the configuration's order.
            Assert.Equal("SampleControls", Configuration.Packages[1].Assemblies.Single().Name);

            // Deleting the selected Extra package returns its assembly to the unpacked list and
            // leaves only one package.
            Click(Packager, "mobDeletePackageToolStripMenuItem");
            Assert.Null(Tree.Nodes[0].Nodes[0].Nodes["Extra"]);
            Assert.Single(Configuration.Packages);
            Assert.Contains("SampleControls", Unpacked.Items.Cast<ListViewItem>().Select(i => i.Text));

            Tree.SelectedNode = objMain;
            // The menu opens a file dialog, which is answered with the DLL's full path.
            mobjAnswers.Enqueue(Web("Lib/Sample.Charts.dll"));
            Click(Packager, "mobjAddDllToolStripMenuItem");
            Assert.NotNull(objMain.Nodes["Sample.Charts"]);
            // A DLL added from a file gets the Dll assembly type and is appended last.
            Assert.Equal(Config.AssemblyType.Dll, Configuration.Packages[0].Assemblies.Last().Type);
        }

        public void OkSavesDeploymentWebConfigAndXapFiles()
        {
            // The OK click saves everything and then closes and disposes the form.
            OpenAndSaveWithExtraPackage();

            Assert.True(mobjForm.IsDisposed);
            Config.Application objSaved;
            // Deployment.config is the configuration serialized with XmlSerializer; reading it
            // back checks the package order and the absolute solution path.
            using (StreamReader objReader = File.OpenText(Web("Properties/Deployment.config")))
            {
                objSaved = (Config.Application)new System.Xml.Serialization.XmlSerializer(typeof(Config.Application)).Deserialize(objReader);
            }
            Assert.Equal(new[] { "SampleWeb", "Extra" }, objSaved.Packages.Select(p => p.Name).ToArray());
            Assert.Equal(Path.Combine(mstrRoot, "Sample.sln"), objSaved.SolutionPath);

            XmlDocument objWebConfig = new XmlDocument();
            objWebConfig.Load(Web("Web.config"));
            // The theme project writes a Theme entry into Web.config, and the packages go under
            // SilverlightPackages with SampleWeb as primary.
            XmlElement objTheme = (XmlElement)objWebConfig.SelectSingleNode("/configuration/WebGUI/Themes/Theme");
            Assert.Equal("SampleTheme", objTheme.GetAttribute("Name"));
            Assert.Equal("Gizmox.WebGUI.Themes.Vista", objTheme.GetAttribute("Assembly"));
            XmlElement objPackages = (XmlElement)objWebConfig.SelectSingleNode("/configuration/WebGUI/SilverlightPackages");
            Assert.Equal("SampleWeb", objPackages.GetAttribute("primary"));
            Assert.Equal(new[] { "SampleWeb", "Extra" }, objPackages.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("name")).ToArray());

            // Each xap holds its manifest plus only its own package's assemblies; the names are
            // sorted ordinally by XapEntries.
            Assert.Equal(new[] { "AppManifest.xaml", "Gizmox.WebGUI.Silverlight.Controls.dll", "Gizmox.WebGUI.Silverlight.dll", "SampleTheme.dll" }, XapEntries("SampleWeb"));
            Assert.Equal(new[] { "AppManifest.xaml", "SampleControls.dll" }, XapEntries("Extra"));
            // The manifest is written only into the xap, never left beside it in the web folder.
            Assert.False(File.Exists(Web("AppManifest.xaml")));
            XmlDocument objManifest = new XmlDocument();
            using (ZipFile objZip = new ZipFile(Web("ClientBin/Extra.xap")))
            {
                objManifest.Load(objZip.GetInputStream(objZip.GetEntry("AppManifest.xaml")));
            }
            XmlElement objPart = (XmlElement)objManifest.GetElementsByTagName("AssemblyPart")[0];
            // x:Name is read through the XAML namespace URI, while Source is an unqualified
            // attribute.
            Assert.Equal("SampleControls", objPart.GetAttribute("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
            Assert.Equal("SampleControls.dll", objPart.GetAttribute("Source"));
        }

        public void SilentModeSavesWithoutTheForm()
        {
            // The first save writes Deployment.config. Deleting one xap then shows that the silent
            // run rebuilt it from that file alone.
            OpenAndSaveWithExtraPackage();
            File.Delete(Web("ClientBin/Extra.xap"));

            // The project given relative to the working folder, as on a command line.
            ProcessStartInfo objStart = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gizmox.WebGUI.Silverlight.Packaging.exe") + "\" SampleWeb/SampleWeb.csproj Debug AnyCPU /silent");
            // The working folder is the copied root, so the relative project path resolves. The
            // child gets the same ProgramFiles and MONO_IOMAP values this domain uses.
            objStart.WorkingDirectory = mstrRoot;
            objStart.UseShellExecute = false;
            objStart.EnvironmentVariables["ProgramFiles"] = SdkRoot;
            objStart.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process objProcess = Process.Start(objStart))
            {
                // A one-minute limit keeps a hung packager from blocking the tests; exit code 0
                // means the silent save succeeded.
                Assert.True(objProcess.WaitForExit(60000));
                Assert.Equal(0, objProcess.ExitCode);
            }
            Assert.Equal(new[] { "AppManifest.xaml", "SampleControls.dll" }, XapEntries("Extra"));
        }

        public void CancelAndExitCloseWithoutSaving()
        {
            Open();
            // Cancel closes and disposes the form without saving.
            Click(mobjForm, "mobjButtonCancel");
            Assert.True(mobjForm.IsDisposed);

            // As in a new run of the program, with a project given on its command line.
            ApplicationContext.Current.Reset();
            // Given the project, the form opens it while being shown and asks for the solution.
            // The null answer takes the message box, then the .sln path goes to the file dialog.
            mobjForm = new MainForm(Web("SampleWeb.csproj"));
            mobjAnswers.Enqueue(null);
            mobjAnswers.Enqueue(Path.Combine(mstrRoot, "Sample.sln"));
            Answering(Show);
            Click(mobjForm, "mobjExitToolStripMenuItem");
            Assert.True(mobjForm.IsDisposed);
            // Exit saved nothing: there is no deployment file and ClientBin is still empty.
            Assert.False(File.Exists(Web("Properties/Deployment.config")));
            Assert.Empty(Directory.GetFiles(Web("ClientBin")));
        }

        #endregion

        #region Faults

        public void DoubleClickOnAPackageNodeMovesNothing()
        {
            Open();
            TreeNode objMain = Tree.Nodes[0].Nodes[0].Nodes[0];
            Tree.SelectedNode = objMain;
            // The double-click handler is called directly by reflection while a package node, not
            // an assembly, is selected.
            Invoke(Packager, "mobjProjectTree_DoubleClick", Tree, EventArgs.Empty);
            // The package still has its four assemblies and the unpacked list its single item.
            Assert.Equal(4, objMain.Nodes.Count);
            Assert.Single(Unpacked.Items);
        }

        public void ToolSettingsWithCommentsInThePackagesLoad()
        {
            XmlDocument objSection = new XmlDocument();
            // XML comments sit among packages and assemblies; ToolConfig must skip them and still
            // read exactly one package with one assembly.
            objSection.LoadXml("<WebGUIPackager><Directories gizmox_silverlight=\"\" windows_silverlight=\"\" /><Packages><!-- the main package -->"
                + "<Package name=\"Main\" type=\"Primary\"><!-- the client --><Assembly name=\"Client\" path=\"Lib\" type=\"Dll\" /></Package></Packages></WebGUIPackager>");
            Gizmox.WebGUI.Silverlight.Packaging.ToolConfiguration.ToolConfig objTool = new Gizmox.WebGUI.Silverlight.Packaging.ToolConfiguration.ToolConfig(objSection.DocumentElement);
            Assert.Equal("Main", objTool.DefaultPackages.Single().Name);
            Assert.Equal("Client", objTool.DefaultPackages.Single().Assemblies.Single().Name);
        }

        public void OpenTakesSolutionFoldersParentOutputPathsAndSharedDlls()
        {
            // A solution folder, and the controls built to a path through their parent folder.
            File.AppendAllText(Path.Combine(mstrRoot, "Sample.sln"), "Project(\"{2150E333-8FDC-42A3-9474-1A3956D46DE8}\") = \"Docs\", \"Docs\", \"{6A1F0C53-9B6E-4C1B-8D0D-2B1A6D6F0A04}\"\r\nEndProject\r\n");
            string strControls = Path.Combine(mstrRoot, "SampleControls", "SampleControls.csproj");
            // OutputPath now leaves the project folder and comes back into it, which reaches the
            // same bin/Debug by a longer path.
            File.WriteAllText(strControls, File.ReadAllText(strControls).Replace("<OutputPath>bin\\Debug\\</OutputPath>", "<OutputPath>..\\SampleControls\\bin\\Debug\\</OutputPath>"));
            Open();
            TreeNode objMain = Tree.Nodes[0].Nodes[0].Nodes[0];
            // The controls project is still found and packed into the primary package.
            Assert.NotNull(objMain.Nodes["SampleControls"]);

            // The same dll in two packages, saved and opened again.
            Tree.SelectedNode = objMain;
            // The same DLL is added to the primary package and then again to Extra.
            mobjAnswers.Enqueue(Web("Lib/Sample.Charts.dll"));
            Click(Packager, "mobjAddDllToolStripMenuItem");
            AddPackage("Extra");
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes["Extra"];
            mobjAnswers.Enqueue(Web("Lib/Sample.Charts.dll"));
            Click(Packager, "mobjAddDllToolStripMenuItem");
            Click(mobjForm, "mobjButtonOK");
            // Reopen reads the saved deployment file, where Extra must still hold Sample.Charts.
            Reopen();
            Assert.NotNull(Tree.Nodes[0].Nodes[0].Nodes["Extra"].Nodes["Sample.Charts"]);
        }

        public void SaveKeepsThePrimaryPackageChosenInWebConfig()
        {
            OpenAndSaveWithExtraPackage();
            // Saved again as it is: the themes now carry the versions read on opening.
            Reopen();
            Click(mobjForm, "mobjButtonOK");
            // Web.config is then changed to name Extra as primary.
            XmlDocument objWebConfig = new XmlDocument();
            objWebConfig.Load(Web("Web.config"));
            ((XmlElement)objWebConfig.SelectSingleNode("//SilverlightPackages")).SetAttribute("primary", "Extra");
            objWebConfig.Save(Web("Web.config"));

            Reopen();
            // A further save adding the package More must keep Extra as primary and write all
            // three packages.
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            AddPackage("More");
            Click(mobjForm, "mobjButtonOK");

            objWebConfig.Load(Web("Web.config"));
            Assert.Equal("Extra", ((XmlElement)objWebConfig.SelectSingleNode("//SilverlightPackages")).GetAttribute("primary"));
            Assert.Equal(3, objWebConfig.SelectNodes("//SilverlightPackage").Count);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// These getters read private fields by reflection on every call, so after Reopen they
        /// follow the new form.
        /// </summary>
        private Packager Packager
        {
            get { return (Packager)Field(mobjForm, "mobjPackager"); }
        }

        private TreeView Tree
        {
            get { return (TreeView)Field(Packager, "mobjProjectTree"); }
        }

        private ListView Unpacked
        {
            get { return (ListView)Field(Packager, "mobjUnpackedAssemblies"); }
        }

        /// <summary>
        /// The configuration of the open project, held in the same static context the constructor
        /// resets.
        /// </summary>
        private Config.Application Configuration
        {
            get { return ApplicationContext.Current.Configuration; }
        }

        private string Web(string strPath)
        {
            return Path.Combine(mstrRoot, "SampleWeb", strPath);
        }

        /// <summary>
        /// File > Open of the sample web project; as it has no deployment file yet, the packager
        /// asks for its solution (a message box, then a file dialog).
        /// </summary>
        private void Open()
        {
            // The answers are queued after Show and before the click; Answering hands them out
            // while the click's dialogs run.
            mobjForm = new MainForm();
            Show();
            // Three dialogs in turn: the project file dialog, a message box taken with OK, and
            // then the solution file dialog.
            mobjAnswers.Enqueue(Web("SampleWeb.csproj"));
            mobjAnswers.Enqueue(null);
            mobjAnswers.Enqueue(Path.Combine(mstrRoot, "Sample.sln"));
            Click(mobjForm, "mobjOpenPToolStripMenuItem");
        }

        /// <summary>
        /// File > Open of the saved project, which opens without asking for its solution.
        /// </summary>
        private void Reopen()
        {
            // The saved deployment file already names the solution, so only the project file
            // dialog opens.
            mobjForm = new MainForm();
            Show();
            mobjAnswers.Enqueue(Web("SampleWeb.csproj"));
            Click(mobjForm, "mobjOpenPToolStripMenuItem");
        }

        private void OpenAndSaveWithExtraPackage()
        {
            Open();
            TreeNode objMain = Tree.Nodes[0].Nodes[0].Nodes[0];
            Tree.SelectedNode = objMain.Nodes["SampleControls"];
            Click(Packager, "mobjButtonRemoveSingle");
            Tree.SelectedNode = objMain;
            AddPackage("Extra");
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes["Extra"];
            Unpacked.Items.Cast<ListViewItem>().First(i => i.Text == "SampleControls").Selected = true;
            Click(Packager, "mobjButtonAddSingle");
            Click(mobjForm, "mobjButtonOK");
        }

        private void AddPackage(string strName)
        {
            // The new package's name goes into the name dialog the menu item opens.
            mobjAnswers.Enqueue(strName);
            Click(Packager, "mobjAddPackageToolStripMenuItem");
        }

        private void Show()
        {
            mobjForm.Show();
            // DoEvents lets the form finish showing before anything is clicked.
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks a button or menu item of the form while a timer answers, in turn, each modal
        /// dialog it opens: the text goes into the dialog's edit box, then OK or Open is clicked.
        /// </summary>
        private void Click(object objOwner, string strField)
        {
            // Buttons and tool strip items both have PerformClick but share no type, hence the two
            // branches below.
            object objControl = Field(objOwner, strField);
            if (objControl is Button)
            {
                // PerformClick runs the handler at once. A modal dialog it opens runs its own
                // message loop, in which the timer keeps ticking and answers the dialog.
                Answering(((Button)objControl).PerformClick);
            }
            else
            {
                Answering(((ToolStripItem)objControl).PerformClick);
            }
        }

        private void Answering(Action objAction)
        {
            // A file dialog shows the same form each time it opens.
            mobjAnswered.Clear();
            // This Windows Forms timer ticks on the test's thread, inside whatever message loop is
            // running, every 100 ms.
            Timer objTimer = new Timer();
            objTimer.Interval = 100;
            objTimer.Tick += (s, e) => AnswerDialog();
            objTimer.Start();
            objAction();
            objTimer.Stop();
            objTimer.Dispose();
            // DoEvents processes pending messages, such as dialogs closing. Only then does
            // Answering check that no unexpected dialog appeared and that every queued answer was
            // used.
            Application.DoEvents();
            Assert.Empty(mobjUnexpected);
            Assert.Empty(mobjAnswers);
        }

        private void AnswerDialog()
        {
            // Hidden forms leave the answered set, so a form shown again counts as a new dialog.
            mobjAnswered.RemoveWhere(f => !f.Visible);
            // Only this test's thread's dialogs: other tests may show forms meanwhile.
            Form objDialog = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => !f.InvokeRequired && f.Modal && f.Visible && !mobjAnswered.Contains(f));
            if (objDialog == null)
            {
                return;
            }
            // With no answer queued, the dialog is left open while the counter grows.
            if (mobjAnswers.Count == 0)
            {
                // A dialog nobody expected (an error, say) is noted and closed after a while.
                if (++mintWaited > 30)
                {
                    // After 30 ticks, about three seconds, the dialog's control texts are recorded
                    // and it is cancelled so the action can return.
                    mobjUnexpected.Add(string.Join(" ", All(objDialog).Select(c => c.Text)));
                    objDialog.DialogResult = DialogResult.Cancel;
                }
                return;
            }
            // Marked before acting, so the next tick skips the dialog while it closes.
            mobjAnswered.Add(objDialog);
            string strAnswer = mobjAnswers.Dequeue();
            List<Control> objControls = All(objDialog).ToList();
            // The file dialog's form keeps its FileDialog in a private owner field. For other
            // forms the field lookup gives null and the null-conditional stops there.
            FileDialog objFileDialog = objDialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(objDialog) as FileDialog;
            if (objFileDialog != null)
            {
                // Mono's file dialog completes typed names from its history: the name is given
                // to the dialog itself.
                objFileDialog.FileName = strAnswer;
                // Setting DialogResult ends the modal loop with OK, using the FileName set just
                // before.
                objDialog.DialogResult = DialogResult.OK;
                return;
            }
            if (strAnswer != null)
            {
                // The text goes into the first text box or editable combo box found depth-first.
                objControls.First(c => c is TextBox || (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)).Text = strAnswer;
            }
            ((Button)objControls.First(c => c is Button && (c.Text.Replace("&", "") == "OK" || c.Text.Replace("&", "") == "Open"))).PerformClick();
        }

        /// <summary>
        /// Yields every descendant depth-first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control objParent)
        {
            foreach (Control objControl in objParent.Controls)
            {
                yield return objControl;
                foreach (Control objChild in All(objControl))
                {
                    yield return objChild;
                }
            }
        }

        /// <summary>
        /// Looks up a non-public instance field by name on the object's runtime type and returns
        /// its current value.
        /// </summary>
        private static object Field(object objOwner, string strName)
        {
            return objOwner.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objOwner);
        }

        private static void Invoke(object objOwner, string strMethod, params object[] arrArguments)
        {
            // Calls a non-public instance method, as an event would, with the given sender and
            // arguments.
            objOwner.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objOwner, arrArguments);
        }

        private string[] XapEntries(string strPackage)
        {
            using (ZipFile objZip = new ZipFile(Web("ClientBin/" + strPackage + ".xap")))
            {
                // An ordinal sort gives a fixed order to compare with the expected arrays,
                // capitals first.
                return objZip.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
        }

        /// <summary>
        /// Builds tiny class libraries standing for the built assemblies of the sample.
        /// </summary>
        private static void Build(string strFolder, params string[] arrNames)
        {
            Directory.CreateDirectory(strFolder);
            foreach (string strName in arrNames)
            {
                CompilerParameters objParameters = new CompilerParameters();
                objParameters.OutputAssembly = Path.Combine(strFolder, strName + ".dll");
                // Each library holds one empty public class, named after the assembly without its
                // dots, which is enough to make an assembly of that name.
                CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(objParameters, "public class " + strName.Replace(".", "") + " { }");
                // A compile error fails the setup at once instead of leaving a missing assembly
                // for a later step.
                Assert.Empty(objResults.Errors);
            }
        }

        #endregion
    }
}
