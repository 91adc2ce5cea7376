using System;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// An error in documented code, with the file and line it was found at.
	/// </summary>
	[Serializable]
	public class CodeExecption : Exception
	{
		private readonly int mintLine;
		private readonly string mstrPath;

		/// <summary>
		/// Creates the error.
		/// </summary>
		/// <param name="strMessage">The message.</param>
		/// <param name="intLine">The code line, 0 if none.</param>
		/// <param name="strPath">The file path.</param>
		public CodeExecption(string strMessage, int intLine, string strPath) : base(strMessage)
		{
			mintLine = intLine;
			mstrPath = strPath;
		}

		/// <summary>Gets the code line, 0 if none.</summary>
		public int Line
		{
			get { return mintLine; }
		}

		/// <summary>Gets the file path.</summary>
		public string Path
		{
			get { return mstrPath; }
		}
	}
}
