using System;
using System.Collections;

namespace Gizmox.WebGUI.Forms.Design
{
	/// <summary>
	/// Helper methods shared by the design-time editors.
	/// </summary>
	public static class DesignerUtils
	{
		/// <summary>
		/// Filters out the open generic types, which a designer cannot create.
		/// </summary>
		/// <param name="objTypes">The types a type discovery service returned.</param>
		/// <returns>The types that have no open generic parameters.</returns>
		public static ICollection FilterGenericTypes(ICollection objTypes)
		{
			ArrayList objFilteredTypes = new ArrayList();
			if (objTypes != null)
			{
				foreach (Type objType in objTypes)
				{
					if (!objType.ContainsGenericParameters)
					{
						objFilteredTypes.Add(objType);
					}
				}
			}
			return objFilteredTypes;
		}
	}
}
