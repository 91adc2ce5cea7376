using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Custom property node
	/// </summary>
	public class CodeProjectTypePropertyNode : CodeProjectNode
	{
		/// <summary>
		/// Holds reference to the node property
		/// </summary>
		private PropertyDescriptor mobjProperty = null;

		/// <summary>
		/// Holds the conatining type
		/// </summary>
		private Type mobjType = null;

		/// <summary>
		/// C'tor
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="objType"></param>
		/// <param name="objProperty"></param>
		/// <param name="objConsole">The programs console</param>
		/// <param name="objStorage"></param>
		public CodeProjectTypePropertyNode(CodeProjectNode objParent, Type objType, PropertyDescriptor objProperty, IReflectorConsole objConsole, IReflectorStorage objStorage) : base(objParent, objProperty.Name, objConsole, objStorage)
		{
			this.mobjProperty = objProperty;
			this.mobjType = objType;
		}

		/// <summary>
		/// Return the image name
		/// </summary>
		internal override String ImageName
		{
			get { return "Property.gif"; }
		}
		public override string Description
		{
			get
			{
				// PropertyDescriptor returns an empty description when no DescriptionAttribute is
				// present.
				return this.mobjProperty.Description;
			}
		}

		internal bool IsInherited
		{
			get
			{
				// A property counts as inherited when the descriptor's ComponentType differs from
				// the documented type. For example, a property declared on a base class of
				// mobjType is inherited.
				return this.mobjProperty.ComponentType != this.mobjType;
			}
		}

		internal Type InheritedFrom
		{
			get
			{
				return this.mobjProperty.ComponentType;
			}
		}

		/// <summary>
		/// Gets the dump file name
		/// </summary>
		protected override string DumpName
		{
			get { return "property"; }
		}
		/// <summary>
		/// Nodes type name
		/// </summary>
		protected override string ProjectNodeType
		{
			get { return "Property"; }
		}
	}
}
