namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// The documentation parts a code element may hold.
	/// </summary>
	public enum CodeElementPart
	{
		Summary,
		Returns,
		Parameter,
		Remarks
	}
}
