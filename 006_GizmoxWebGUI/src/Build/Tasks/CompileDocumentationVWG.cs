using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Gizmox.WebGUI.Build.Tasks.Documentation;
using System.Web;

namespace Gizmox.WebGUI.Build.Tasks
{
	/// <summary>
	/// Class for handeling the code reader task.
	/// </summary>
	public class CompileDocumentationVWG : Task, IReflectorStorage, IReflectorConsole
	{
		#region Sources
		
		/// <summary>
		/// The files to process
		/// </summary>		
		private ITaskItem[] marrFiles = new ITaskItem[0];

		/// <summary>
		/// The build constants
		/// </summary>		
		private string mstrConstants = string.Empty;

		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <returns>The result.</returns>
		public override bool Execute()
		{
			//Check if constant was defined
			if (this.Constants.Contains(";VWGValidateClientDocumentation;"))
			{
				//Create code folder
				var objFolder = CodeFolder.Create(string.Empty, this, this);

				//Compile and return result
				return objFolder.Compile();
			}
			else
			{
				//Nothing to do
				return true;
			}
		}

		/// <summary>
		/// The files property
		/// </summary>
		public ITaskItem[] Files
		{
			get { return marrFiles; }
			// May be set to null, in which case the root listing yields no files. Item specs are
			// turned into full paths against the current directory only when the root is listed.
			set { marrFiles = value; }
		}

		#endregion

		#region IReflectorStorage

		/// <summary>
		/// retrieves all the subfolders of a given folder
		/// </summary>
		/// <param name="objFolder"></param>
		/// <returns></returns>
		object[] IReflectorStorage.GetFolders(object objFolder)
		{
			//Currently we will not use sub folder, we will reflect the entire application
			return new object[] { };
		}

		/// <summary>
		/// retrieves all the files of a given folder
		/// </summary>
		/// <param name="objFolder"></param>
		/// <returns></returns>
		object[] IReflectorStorage.GetFiles(object objFolder)
		{
			//Cast folder to string object
			string strFolderPath = (string)objFolder;

			//Check if this is the root
			if (string.IsNullOrEmpty(strFolderPath))
			{
				//Validate list of files
				if (marrFiles != null)
				{
					//String collection arr
					List<string> arrFiles = new List<string>();

					//Generate paths
					foreach (ITaskItem objFile in marrFiles)
					{
						//Add item
						arrFiles.Add(Path.GetFullPath(objFile.ItemSpec));
					}

					//Return result
					return arrFiles.ToArray();
				}
			}

			//Return empty
			return new object[] { };
		}

		/// <summary>
		/// Retrieves a file
		/// </summary>
		/// <param name="objFile"></param>
		/// <returns></returns>
		Stream IReflectorStorage.GetFile(object objFile)
		{
			//Get path
			string strFilePath = (string)objFile;

			//Return stream
			return File.OpenRead(strFilePath);
		}

		/// <summary>
		/// Gets a name for a given item
		/// </summary>
		/// <param name="objItem"></param>
		/// <returns></returns>
		string IReflectorStorage.GetFileName(object objItem)
		{
			//Get path
			string strPath = (string)objItem;

			//Check if this is root
			if (string.IsNullOrEmpty(strPath))
			{
				// An empty or null path stands for the root folder, which is the only folder that
				// lists files.
				return "Root";
			}
			else
			{
				// Keeps the extension, since GetExtension is read separately from the same path.
				return Path.GetFileName(strPath);
			}
		}

		/// <summary>
		/// Verifies whether a given item exists
		/// </summary>
		/// <param name="objFile"></param>
		/// <returns></returns>
		bool IReflectorStorage.Exists(object objFile)
		{
			//Return result
			return File.Exists((string)objFile);
		}

		/// <summary>
		/// Get item extension
		/// </summary>
		/// <param name="objFile"></param>
		/// <returns></returns>
		string IReflectorStorage.GetExtension(object objFile)
		{
			//Return extension
			return Path.GetExtension((string)objFile);
		}

		/// <summary>
		/// Gets the files full path
		/// </summary>
		/// <param name="objItem"></param>
		/// <returns></returns>
		string IReflectorStorage.GetFullPath(object objItem)
		{
			//Return full path
			return Path.GetFullPath((string)objItem);
		}

		/// <summary>
		/// Gets the files full path
		/// </summary>
		/// <param name="objItem"></param>
		/// <returns></returns>
		string IReflectorStorage.GetDescirption(object objItem)
		{
			//Return full path
			return Path.GetFullPath((string)objItem);
		}

		#endregion

		#region IReflectorConsole

		/// <summary>
		/// Performs safely the execution of the console output.
		/// </summary>
		/// <param name="strInfoText"></param>
		/// <param name="strPath"></param>
		/// <param name="intCodeLine"></param>
		void IReflectorConsole.WriteInfo(string strInfoText, string strPath, int intCodeLine)
		{
			//Create a vwg document info
			Log.LogMessage(MessageImportance.Normal, strInfoText);
		}

		/// <summary>
		/// Performs safely the execution of the console output.
		/// </summary>
		/// <param name="strErrorText"></param>
		/// <param name="strPath"></param>
		/// <param name="intCodeLine"></param>
		void IReflectorConsole.WriteError(string strErrorText, string strPath, int intCodeLine)
		{
			//Create a vwg document error
			Log.LogError(strErrorText, string.Empty, null, strPath, intCodeLine, 1, intCodeLine, 1, strErrorText, new object[0]);
		}

		/// <summary>
		/// Performs safely the execution of the console output.
		/// </summary>
		/// <param name="strWarningText"></param>
		/// <param name="strPath"></param>
		/// <param name="intCodeLine"></param>
		void IReflectorConsole.WriteWarning(string strWarningText, string strPath, int intCodeLine)
		{
			//Create a vwg document warning
			Log.LogWarning(strWarningText, string.Empty, null, strPath, intCodeLine, 1, intCodeLine, 1, strWarningText, new object[0]);
		}

		#endregion

		/// <summary>
		/// Gets or sets the constants to use.
		/// </summary>
		[Required]
		public string Constants
		{
			get
			{
				return mstrConstants;
			}
			set
			{
				if (value == null)
				{
					// Null becomes empty so the Contains call in Execute cannot throw. The
					// constant then never matches, and the task does nothing and succeeds.
					mstrConstants = string.Empty;
				}
				else
				{
					// Wrapping in semicolons lets Execute match whole entries only.
					// "DEBUG;VWGValidateClientDocumentation" becomes
					// ";DEBUG;VWGValidateClientDocumentation;", which matches.
					// "VWGValidateClientDocumentationX" or an entry with a leading space does not.
					// The match is case-sensitive.
					mstrConstants = string.Format(";{0};", value);
				}
			}
		}
	}
}
