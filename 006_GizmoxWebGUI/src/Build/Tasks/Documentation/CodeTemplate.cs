using System.Collections.Generic;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// A documented XSLT template with its params.
	/// </summary>
	public class CodeTemplate : CodeMember
	{
		private CodeParameter[] mobjParameters = new CodeParameter[0];

		internal CodeTemplate(string strName, int intCodeLine) :
			base(strName, intCodeLine)
		{
		}

		/// <summary>
		/// Gets the template params in source order.
		/// </summary>
		public CodeParameter[] Parameters
		{
			get { return mobjParameters; }
		}

		/// <summary>
		/// Takes up parameter elements.
		/// </summary>
		internal override void Push(CodeElement objCodeElement)
		{
			CodeParameter objParameterElement = objCodeElement as CodeParameter;
			if (objParameterElement != null)
			{
				List<CodeParameter> objParameters = new List<CodeParameter>(mobjParameters);
				objParameters.Add(objParameterElement);
				mobjParameters = objParameters.ToArray();
			}
		}

		internal override string Extension
		{
			get { return ".xslt"; }
		}
	}
}
