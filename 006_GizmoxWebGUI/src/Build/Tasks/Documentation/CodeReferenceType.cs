namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// The kinds of member a code reference points at.
	/// </summary>
	public enum CodeReferenceType
	{
		Unkown,
		ScriptVariableOrMethod,
		CssClass,
		XsltTemplate,
		XsltVariable
	}
}
