using Gizmox.WebGUI.Server.Compiler.Collectors;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.Locators;

namespace Gizmox.WebGUI.Server.Compiler.References
{
	//Reference that is used for Xsl Templates load
	internal class TemplateReference : EntityReference
	{
		//!-----------------------------------------
		//! Constructor(s)
		//!-----------------------------------------
		internal TemplateReference(Scope objScope, Locator objLocator, string strName) : 
			base(objScope, objLocator, strName)
		{
			
		} 
				

		//!-----------------------------------------
		//! Method(s)
		//!-----------------------------------------

		/// <summary>
		/// Checks whether the definition is a template definition.
		/// </summary>
		internal override bool IsValidDefinition(EntityDefinition objDefinition)
		{
			// Only template definitions can resolve this reference, so variables or parameters
			// with the same name are ignored.
			return (objDefinition is TemplateDefinition);
		}
	}
}
