/*
 * Implements an MSBuild task that, when the client documentation constant is defined, copies the
 * DLLs from AssembliesPath into OutputPath\bin and compiles a help file from them inside a
 * separate AppDomain. The task object stays in the build's domain. A WorkingTask is created in the
 * new domain and handed a WorkingDelegate, and both derive from MarshalByRefObject so calls
 * between the domains go through proxies. WorkingTask loads each copied DLL into a CodeProject and
 * asks it to compile OutputName.hxs. Messages flow back through the delegate to this task's
 * IReflectorConsole methods and into the MSBuild log.
 */
using System;
using MTask = Microsoft.Build.Utilities.Task;
using Microsoft.Build.Framework;
using Gizmox.WebGUI.Build.Tasks.Documentation;
using System.IO;
using Microsoft.Win32;
using System.Web.Compilation;
using System.Reflection;

namespace Gizmox.WebGUI.Build.Tasks
{
	/// <summary>
	/// Compile the documentation help
	/// </summary>
	public class CompileDocumentationHelpVWG : MTask, IReflectorConsole
	{
		#region Members

		private string mstrOutputPath;
		private string mstrOutputName;
		private string mstrAssemblies;

		#endregion

		#region Implementation

		/// <summary>
		/// Returns false when any error was logged during the run, including errors reported back
		/// from the other domain through WriteError.
		/// </summary>
		public override bool Execute()
		{
			// The Constants setter wraps the value in semicolons, so this matches only a whole
			// entry: "DEBUG;VWGCompileClientDocumentation" becomes
			// ";DEBUG;VWGCompileClientDocumentation;" and matches, while a longer name that merely
			// contains the word does not. When the constant is absent, nothing is done and the
			// task succeeds.
			if (Constants.Contains(";VWGCompileClientDocumentation;"))
			{
				// The bin folder under OutputPath is where the worker domain later looks for the
				// assemblies to document.
				string strBinDirectory = Path.Combine(OutputPath, "bin");

				if (!Directory.Exists(strBinDirectory))
				{
					Directory.CreateDirectory(strBinDirectory);
				}

				// Declared outside the try so the finally block can unload the domain even if
				// creation or compilation throws partway.
				AppDomain objDomain = null;

				try
				{
					// Create sandboxed AppDomain for ProcessResourceFiles.
					objDomain = AppDomain.CreateDomain(
						"CompileDocumentationHelpVWG"
						, null
						, AppDomain.CurrentDomain.SetupInformation
						);

					// Create a "worker task" instance in that sandbox.
					// Load it from type info, not from there the current task environment.
					object objInstance = objDomain.CreateInstanceFromAndUnwrap(
						typeof (WorkingTask).Module.FullyQualifiedName
						, typeof (WorkingTask).FullName
						);

					// Verify that we got the expected type.
					if (objInstance.GetType() != typeof (WorkingTask))
					{
						throw new Exception(
							"Somehow got a wrong and possibly incompatible type for ProcessResourceFiles."
							);
					}

					// The copy overwrites files already in bin and must finish before Compile,
					// because WorkingDelegate.Assemblies lists the bin folder only when it is
					// read.
					foreach (string strAssembliesPath in Directory.GetFiles(this.AssembliesPath, "*.dll"))
					{
						File.Copy(strAssembliesPath, Path.Combine(strBinDirectory, Path.GetFileName(strAssembliesPath)), true);
					}


					// Execute the compiler. The AppDomain must be unloaded then, or
					// else the files aren't released until GC occurs.
					WorkingTask objWorkingTask = (WorkingTask) objInstance;
					// The delegate is passed by reference, so the worker reads this task's current
					// property values and logs through it.
					objWorkingTask.Compile(new WorkingDelegate(this, strBinDirectory));
				}
				finally
				{
					// Unload sandboxed AppDomain.
					if (objDomain != null) AppDomain.Unload(objDomain);
				}
			}

			return !Log.HasLoggedErrors;
		}
		[Required()]
		public string OutputPath
		{
			get { return mstrOutputPath; }
			set { mstrOutputPath = value; }
		}

		[Required()]
		public string OutputName
		{
			get { return mstrOutputName; }
			set { mstrOutputName = value; }
		}

		[Required()]
		public string AssembliesPath
		{
			get { return this.mstrAssemblies; }
			set { this.mstrAssemblies = value; }
		}

		/// <summary>
		/// Stored with surrounding semicolons so Execute can search for a whole entry; a null value
		/// becomes empty, which matches no entry.
		/// </summary>
		private string mstrConstants = string.Empty;
		[Required()]
		public string Constants
		{
			get { return mstrConstants; }
			set
			{
				if (value == null)
				{
					this.mstrConstants  = string.Empty;
				}
				else
				{
					this.mstrConstants  = String.Format(";{0};", value);
				}
			}
		}

		private string mstrProjectName = "No Name";
		[Required()]
		public string ProjectName
		{
			get { return mstrProjectName; }
			set { mstrProjectName = value; }
		}

		private string mstrProjectTitle = "No Title";
		[Required()]
		public string ProjectTitle
		{
			get { return mstrProjectTitle; }
			set { mstrProjectTitle = value; }
		}

		private bool mblnGenerateHXS = false;
		[Required()]
		public bool GenerateHXS
		{
			get { return mblnGenerateHXS; }
			set { mblnGenerateHXS = value; }
		}

		private bool mblnViewHXS = false;
		[Required()]
		public bool ViewHXS
		{
			get { return this.mblnViewHXS; }
			set { this.mblnViewHXS = value; }
		}


		/// <summary>
		/// Runs inside the separate domain; the list of loaded assemblies backs the resolve handler
		/// below.
		/// </summary>
		[Serializable]
		public class WorkingTask : MarshalByRefObject
		{
			#region Members

			/// <summary>
			/// Assemblies collection
			/// </summary>
			private System.Collections.Generic.List<Assembly> mobjAssembly = new System.Collections.Generic.List<Assembly>();

			#endregion

			#region Implementation

			/// <summary>
			/// Compile help file
			/// </summary>
			/// <param name="objInstanceObject"></param>
			public void Compile(object objInstanceObject)
			{
				WorkingDelegate objInstance = objInstanceObject as WorkingDelegate;

				// The handler is registered before loading, so references between the copied DLLs
				// can be answered from assemblies already loaded here.
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

				CodeProject objDoc = new CodeProject(objInstance, objInstance.ProjectName, objInstance.ProjectTitle);

				// Each DLL in the bin folder is loaded by path and added as a node, in the order
				// the directory listing returns them.
				foreach (string strAssemblyFile in objInstance.Assemblies)
				{
					Assembly objAssembly = Assembly.LoadFrom(strAssemblyFile);
					if (objAssembly != null)
					{
						this.mobjAssembly.Add(objAssembly);
						objDoc.AddAssemblyNode(objAssembly);
					}
				}

				// The output name gets an .hxs extension under OutputPath, for example OutputName
				// "Help" gives OutputPath\Help.hxs.
				objDoc.Compile(Path.Combine(objInstance.OutputPath, string.Format("{0}.hxs", objInstance.OutputName)), objInstance.GenerateHXS, objInstance.ViewHXS);
			}

			/// <summary>
			/// Matches only on an exact full assembly name among assemblies this worker has loaded;
			/// anything else returns null and is left to the runtime's normal failure.
			/// </summary>
			private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
			{
				foreach (Assembly objAssembly in this.mobjAssembly)
				{
					if(objAssembly.FullName == args.Name)
					{
						return objAssembly;
					}
				}
				return null;
			}

			#endregion
		}

		/// <summary>
		/// Lives in the task's domain and is reached from the worker only through a proxy, so every
		/// getter below reads the live task property rather than a copy.
		/// </summary>
		[Serializable]
		public class WorkingDelegate : MarshalByRefObject, IReflectorConsole
		{
			private string mstrBinDirectory;
			private CompileDocumentationHelpVWG mobjInstance = null;

			public WorkingDelegate(CompileDocumentationHelpVWG objInstance, string strBinDirectory)
			{
				this.mobjInstance = objInstance;
				this.mstrBinDirectory = strBinDirectory;
			}

			public string OutputPath
			{
				get { return this.mobjInstance.OutputPath; }
			}

			public string OutputName
			{
				get { return this.mobjInstance.OutputName; }
			}

			public string ProjectName
			{
				get { return this.mobjInstance.ProjectName; }
			}

			public string ProjectTitle
			{
				get { return this.mobjInstance.ProjectTitle; }
			}

			public bool GenerateHXS
			{
				get { return this.mobjInstance.GenerateHXS; }
			}

			public bool ViewHXS
			{
				get { return this.mobjInstance.ViewHXS; }
			}

			/// <summary>
			/// The folder is listed at each read, so it reflects whatever DLLs are in bin at that
			/// moment.
			/// </summary>
			public string[] Assemblies
			{
				get { return Directory.GetFiles(this.mstrBinDirectory, "*.dll"); }
			}

			/// <summary>
			/// Console output is forwarded to the task's explicit interface methods, which write to
			/// the MSBuild log.
			/// </summary>
			public void WriteInfo(string strInfoText, string strPath, int intCodeLine)
			{
				((IReflectorConsole)this.mobjInstance).WriteInfo(strInfoText, strPath, intCodeLine);
			}

			public void WriteError(string strErrorText, string strPath, int intCodeLine)
			{
				((IReflectorConsole)this.mobjInstance).WriteError(strErrorText, strPath, intCodeLine);
			}

			public void WriteWarning(string strWarningText, string strPath, int intCodeLine)
			{
				((IReflectorConsole)this.mobjInstance).WriteWarning(strWarningText, strPath, intCodeLine);
			}

		}
		/// <summary>
		/// Write information
		/// </summary>
		/// <param name="strInfoText">Information to write</param>
		/// <param name="strPath">Item file path</param>
		/// <param name="intCodeLine">Optional code line</param>
		void IReflectorConsole.WriteInfo(string strInfoText, string strPath, int intCodeLine)
		{
			// The path and line are not used for plain information; the text is logged at high
			// importance.
			Log.LogMessage(MessageImportance.High, strInfoText);
		}

		/// <summary>
		/// Write an error
		/// </summary>
		/// <param name="strErrorText">Error to write</param>
		/// <param name="strPath">Item file path</param>
		/// <param name="intCodeLine">Optional code line</param>
		void IReflectorConsole.WriteError(string strErrorText, string strPath, int intCodeLine)
		{
			// The given line is reported as both start and end line, with column 1, so the build
			// output can point at the item's file and line.
			Log.LogError(strErrorText
				, string.Empty
				, (String)null
				, strPath
				, intCodeLine
				, 1
				, intCodeLine
				, 1
				, strErrorText
				);
		}

		/// <summary>
		/// Write an warning
		/// </summary>
		/// <param name="strWarningText">Warning to write</param>
		/// <param name="strPath">Item file path</param>
		/// <param name="intCodeLine">Optional code line</param>
		void IReflectorConsole.WriteWarning(string strWarningText, string strPath, int intCodeLine)
		{
			Log.LogWarning(strWarningText
				, string.Empty
				, (String)null
				, strPath
				, intCodeLine
				, 1
				, intCodeLine
				, 1
				, strWarningText
				);
		}

		#endregion
	}
}
