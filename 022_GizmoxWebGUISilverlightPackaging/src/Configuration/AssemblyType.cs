namespace Gizmox.WebGUI.Silverlight.Packaging.Configuration
{
	/// <summary>
	/// Where a packaged assembly comes from: a plain dll, or a project of the solution, a theme
	/// project being one whose folder holds a Theme folder.
	/// </summary>
	public enum AssemblyType
	{
		Dll,
		ThemeProject,
		LibraryProject
	}
}
