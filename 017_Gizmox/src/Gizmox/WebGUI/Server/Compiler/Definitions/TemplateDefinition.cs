using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Locators;
using Gizmox.WebGUI.Server.Compiler.Resources;

namespace Gizmox.WebGUI.Server.Compiler.Definitions
{
	//! <summary>
	//! Summary description for XsltTemplateDefinition.
	//! </summary>
	//! <remarks>
	//! Defines a specific declerations of Xlsl templates
	//! </remarks>
	internal class TemplateDefinition : EntityDefinition
	{
		/// <summary>
		/// Every template definition is registered under the "XsltTemplate" kind, passed to the
		/// base class.
		/// </summary>
		internal TemplateDefinition(Scope objScope, Locator objLocator, string strVariableName) : 
			base(objScope, objLocator, strVariableName, "XsltTemplate")
		{
		}
	}
}
