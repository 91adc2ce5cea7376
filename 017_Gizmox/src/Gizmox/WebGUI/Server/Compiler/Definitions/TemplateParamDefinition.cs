using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Locators;
using Gizmox.WebGUI.Server.Compiler.Resources;

namespace Gizmox.WebGUI.Server.Compiler.Definitions
{
	//! <summary>
	//! Summary description for XsltTemplateParamDefinition.
	//! </summary>
	//! <remarks>
	//! Defines a specific declerations of Xlsl template paramteres
	//! </remarks>
	internal class TemplateParamDefinition : EntityDefinition
	{
		internal TemplateParamDefinition(Scope objScope, Locator objLocator, string strVariableName) : 
			base(objScope, objLocator, strVariableName, "XsltTemplateParam")
		{
		}

		/// <summary>
		/// Template parameters are always reported as global, whatever scope they were declared in.
		/// </summary>
		internal override bool IsGlobal
		{
			get
			{
				return true;
			}
		}
	}
}
