/*
 * Declares a reference to a template parameter that adds nothing beyond its constructor, so
 * EntityReference decides which definitions it accepts.
 */
using Gizmox.WebGUI.Server.Compiler.Collectors;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.Locators;

namespace Gizmox.WebGUI.Server.Compiler.References
{
	/// <summary>
	/// Summary description for XsltTemplateParamReference.
	/// </summary>
	internal class TemplateParamReference : EntityReference
	{
		/// <summary>
		/// Passes scope, locator and name to the base unchanged.
		/// </summary>
		internal TemplateParamReference(Scope objScope, Locator objLocator, string strName) : 
			base(objScope, objLocator, strName)
		{
			
		}
	}
}
