using Gizmox.WebGUI.Server.Compiler.Locators;

namespace Gizmox.WebGUI.Server.Compiler.Locators
{
	/// <summary>
	/// Defines an interface that will be implemented by content containers like Section and Definitions classes
	/// </summary>
	interface ILocatorContainer
	{
		// Get locator
		Locator Locator {get;}
	}
}
