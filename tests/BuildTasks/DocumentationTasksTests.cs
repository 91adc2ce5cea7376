/*
 * Drives the documentation build tasks end to end by running xbuild as a child process on the
 * sample project in tests/BuildTasks/Data, then checking its exit code, its console output and the
 * help pages it writes. XBuild passes the tasks assembly from beside the test binaries as the
 * TasksAssembly property and runs in the data folder, which DataFolder finds by walking up from
 * the test base directory. Each help test writes to a fresh temporary folder and deletes it in
 * finally. One test runs the help task in process with a BuildEngine that drops every log event,
 * and another calls the colorizer directly.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.IO.Compression;
using Gizmox.WebGUI.Build.Tasks;
using Gizmox.WebGUI.Build.Tasks.Documentation;
using Microsoft.Build.Framework;
using Xunit;

namespace Gizmox.Tests.BuildTasks
{
	/// <summary>
	/// Runs the documentation tasks with xbuild over tests/BuildTasks/Data/Documentation.proj.
	/// </summary>
	public class DocumentationTasksTests
	{
		private static string DataFolder
		{
			get
			{
				string strFolder = AppDomain.CurrentDomain.BaseDirectory;
				// Climbs one parent at a time until a folder holds
				// tests/BuildTasks/Data/Documentation.proj. If no ancestor holds it,
				// GetDirectoryName ends at null and Path.Combine throws, so the test fails instead
				// of looping forever.
				while (!File.Exists(Path.Combine(strFolder, "tests", "BuildTasks", "Data", "Documentation.proj")))
				{
					strFolder = Path.GetDirectoryName(strFolder);
				}
				return Path.Combine(strFolder, "tests", "BuildTasks", "Data");
			}
		}

		/// <summary>
		/// Runs xbuild on the sample project with the tasks built beside the tests; returns its exit code.
		/// </summary>
		private static int XBuild(string strArguments, out string strOutput)
		{
			string strTasks = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gizmox.WebGUI.Build.Tasks.dll");
			// The tasks path is quoted inside its /p: switch so a base directory with spaces stays
			// one argument; the caller's /t: and /p: switches are appended as they are.
			ProcessStartInfo objStartInfo = new ProcessStartInfo("xbuild", string.Format("/nologo Documentation.proj \"/p:TasksAssembly={0}\" {1}", strTasks, strArguments));
			objStartInfo.WorkingDirectory = DataFolder;
			objStartInfo.UseShellExecute = false;
			objStartInfo.RedirectStandardOutput = true;
			using (Process objProcess = Process.Start(objStartInfo))
			{
				// Standard output is read to the end before WaitForExit. Waiting first could block
				// for good once the pipe buffer fills and xbuild stalls writing its log.
				strOutput = objProcess.StandardOutput.ReadToEnd();
				objProcess.WaitForExit();
				return objProcess.ExitCode;
			}
		}

		[Fact]
		public void ValidateReportsBrokenCommentWithFileAndLineAndPassesCleanFiles()
		{
			string strOutput;
			// The clean sources must pass, and the loading message shows the validation really
			// read Button.xslt rather than skipping it.
			Assert.Equal(0, XBuild("/t:Validate", out strOutput));
			Assert.Contains("Loading code members for 'Button.xslt' file.", strOutput);

			Assert.NotEqual(0, XBuild("/t:Validate /p:SourceFolder=Broken", out strOutput));
			Assert.Contains("Broken.js(3,1)", strOutput);
			Assert.Contains("bad syntax.", strOutput);
		}

		[Fact]
		public void ValidateRunsNothingWithoutItsConstant()
		{
			string strOutput;
			// With DEBUG as the only defined constant, even the broken sources pass and no loading
			// message appears, so nothing was parsed.
			Assert.Equal(0, XBuild("/t:Validate /p:SourceFolder=Broken /p:DefineConstants=DEBUG", out strOutput));
			Assert.DoesNotContain("Loading code members", strOutput);
		}

		[Fact]
		public void HelpWritesThePagesOfTheSkinAssembly()
		{
			// A unique folder per run, so pages left by an earlier run cannot make the assertions
			// pass.
			string strHelp = Path.Combine(Path.GetTempPath(), "vwg-help-" + Guid.NewGuid().ToString("N"));
			try
			{
				string strOutput;
				Assert.True(XBuild("/t:Help \"/p:HelpFolder=" + strHelp + "\"", out strOutput) == 0, strOutput);

				// Pages lie under Files/<assembly>/<namespace>/<type>; for the sample both the
				// assembly and the namespace are Sample.Skins.
				string strType = Path.Combine(strHelp, "Files", "Sample.Skins", "Sample.Skins", "ButtonSkin");
				Assert.Contains("Sample Skins", File.ReadAllText(Path.Combine(strHelp, "Files", "Sample.htm")));
				Assert.Contains("The color of the button border.", File.ReadAllText(Path.Combine(strType, "Properties.htm")));
				string strMethod = File.ReadAllText(Path.Combine(strType, "Resources", "Button.js.Members", "Button_Click.htm"));
				Assert.Contains("Raises the click of a button.", strMethod);
				Assert.Contains("The browser event.", strMethod);
				// The template calling the method is listed once as a referencing member.
				Assert.Equal(1, strMethod.Split(new[] { "Button.xslt.Members\\tplButton.htm" }, StringSplitOptions.None).Length - 1);
				Assert.Contains("Draws a button.", File.ReadAllText(Path.Combine(strType, "Resources", "Button.xslt.Members", "tplButton.htm")));
				Assert.Contains("The look of a button.", File.ReadAllText(Path.Combine(strType, "Classes.htm")));
				Assert.True(File.Exists(Path.Combine(strType, "Resources", "Button.css")));
				// A resource is listed with its page summary.
				Assert.Contains("<td>The scripts of the sample button.</td>", File.ReadAllText(Path.Combine(strType, "Resources.htm")));

				// SampleHelp.hxs is opened as a zip archive. Entry names use forward slashes,
				// unlike the backslash links inside the pages.
				using (ZipArchive objHelp = ZipFile.OpenRead(Path.Combine(strHelp, "SampleHelp.hxs")))
				{
					Assert.NotNull(objHelp.GetEntry("Files/Sample.htm"));
					// Each page once, though member pages are reached from their type and their resource.
					Assert.Equal(objHelp.Entries.Count, objHelp.Entries.Select(objEntry => objEntry.FullName).Distinct().Count());
				}
			}
			finally
			{
				if (Directory.Exists(strHelp)) Directory.Delete(strHelp, true);
			}
		}

		/// <summary>Takes the log of a task run in the test itself.</summary>
		private class BuildEngine : IBuildEngine
		{
			/// <summary>
			/// Every member returns a fixed value or does nothing: logged events are dropped and
			/// nested project builds report failure. That is all Execute needs to run outside
			/// xbuild.
			/// </summary>
			public bool ContinueOnError { get { return false; } }
			public int LineNumberOfTaskNode { get { return 0; } }
			public int ColumnNumberOfTaskNode { get { return 0; } }
			public string ProjectFileOfTaskNode { get { return string.Empty; } }
			public bool BuildProjectFile(string strProject, string[] arrTargets, IDictionary objProperties, IDictionary objOutputs) { return false; }
			public void LogErrorEvent(BuildErrorEventArgs objArgs) { }
			public void LogWarningEvent(BuildWarningEventArgs objArgs) { }
			public void LogMessageEvent(BuildMessageEventArgs objArgs) { }
			public void LogCustomEvent(CustomBuildEventArgs objArgs) { }
		}

		[Fact]
		public void HelpLoadsTheDocumentedAssembliesInItsSandboxOnly()
		{
			string strHelp = Path.Combine(Path.GetTempPath(), "vwg-help-" + Guid.NewGuid().ToString("N"));
			try
			{
				string strOutput;
				// The Skins target runs first so that HelpFolder/assemblies holds the assembly the
				// task in this process documents.
				Assert.True(XBuild("/t:Skins \"/p:HelpFolder=" + strHelp + "\"", out strOutput) == 0, strOutput);

				CompileDocumentationHelpVWG objTask = new CompileDocumentationHelpVWG();
				objTask.BuildEngine = new BuildEngine();
				objTask.OutputPath = strHelp;
				objTask.OutputName = "SampleHelp";
				objTask.AssembliesPath = Path.Combine(strHelp, "assemblies");
				objTask.Constants = "VWGCompileClientDocumentation";
				Assert.True(objTask.Execute());
				Assert.True(File.Exists(Path.Combine(strHelp, "SampleHelp.HxC")));
				// After Execute, no assembly with the simple name Sample.Skins may be loaded in
				// the test's own application domain.
				Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), objAssembly => objAssembly.GetName().Name == "Sample.Skins");
			}
			finally
			{
				if (Directory.Exists(strHelp)) Directory.Delete(strHelp, true);
			}
		}

		[Fact]
		public void HelpFailsOnABrokenResource()
		{
			string strHelp = Path.Combine(Path.GetTempPath(), "vwg-help-" + Guid.NewGuid().ToString("N"));
			try
			{
				string strOutput;
				// The help build fails on the same broken script, and its location names the
				// resource by its embedded name, with the namespace and type in front.
				Assert.NotEqual(0, XBuild("/t:Help /p:SourceFolder=Broken \"/p:HelpFolder=" + strHelp + "\"", out strOutput));
				Assert.Contains("Sample.Skins.ButtonSkin.Broken.js(3,1)", strOutput);
			}
			finally
			{
				if (Directory.Exists(strHelp)) Directory.Delete(strHelp, true);
			}
		}

		[Fact]
		public void ColorizerTurnsCodeIntoColouredHtml()
		{
			using (MemoryStream objStream = new MemoryStream())
			{
				StreamWriter objWriter = new StreamWriter(objStream);
				CodeProjectColorizer.WriteHTMLBodyCode(objWriter, new StringReader("function A(b) { return \"x\"; } // c"), new CodeProject(null, "P", "P"), ".js");
				objWriter.Flush();
				// The writer is flushed first so every character reaches the stream before it is
				// decoded as UTF-8.
				string strHtml = System.Text.Encoding.UTF8.GetString(objStream.ToArray());
				// Spaces become &nbsp; and quotes &quot;. Keywords, strings and line comments each
				// get their own inline colour span.
				Assert.Contains("<span style=\"color:#0000FF;\">function</span>&nbsp;A(b)&nbsp;{&nbsp;<span style=\"color:#0000FF;\">return</span>", strHtml);
				Assert.Contains("<span style=\"color:#A52A2A;\">&quot;x&quot;</span>", strHtml);
				Assert.Contains("<span style=\"color:#008000;\">//&nbsp;c</span>", strHtml);
			}
		}
	}
}
