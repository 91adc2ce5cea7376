namespace Gizmox.WebGUI.Server.Compiler.Collections
{
	/// <summary>
	/// Defines the scope event handler delegate
	/// </summary>
	internal delegate void ScopeHandler(object objSource, ScopeArgs objArgs);
}
