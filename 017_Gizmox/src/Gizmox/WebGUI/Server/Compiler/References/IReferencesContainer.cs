using Gizmox.WebGUI.Server.Compiler.Collections;
namespace Gizmox.WebGUI.Server.Compiler.References
{
	/// <summary>
	/// Defines an interface that will be implemented by content containers like Section and definitions classes
	/// </summary>
	interface IReferencesContainer
	{
		// Get references calloctio
		EntityReferenceCollection References {get;}
	}
}
