namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Where the documentation tools report to.
	/// </summary>
	public interface IReflectorConsole
	{
		/// <summary>Writes information on an item (and code line, 0 if none).</summary>
		void WriteInfo(string strInfoText, string strPath, int intCodeLine);

		/// <summary>Writes an error on an item (and code line, 0 if none).</summary>
		void WriteError(string strErrorText, string strPath, int intCodeLine);

		/// <summary>Writes a warning on an item (and code line, 0 if none).</summary>
		void WriteWarning(string strWarningText, string strPath, int intCodeLine);
	}
}
