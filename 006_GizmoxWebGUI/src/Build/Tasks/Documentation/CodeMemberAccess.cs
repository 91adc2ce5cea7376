namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// The access of a documented member.
	/// </summary>
	public enum CodeMemberAccess
	{
		Public,
		Private
	}
}
