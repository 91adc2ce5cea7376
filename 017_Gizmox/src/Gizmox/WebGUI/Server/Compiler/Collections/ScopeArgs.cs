using System;

namespace Gizmox.WebGUI.Server.Compiler.Collections
{
	/// <summary>
	/// Summary description for ScopeArgs.
	/// </summary>
	internal class ScopeArgs : EventArgs
	{
		/// <summary>
		/// holds the scope in the event.
		/// </summary>
		private Scope mobjScope;

		/// <summary>
		/// Intializes a new instance of the scope argument
		/// </summary>
		/// <param name="objScope"></param>
		public ScopeArgs(Scope objScope)
		{
			// The scope is fixed at construction; the Scope property is read-only.
			mobjScope = objScope;
		}


		/// <summary>
		/// Gets the main scope object
		/// </summary>
		public Scope Scope
		{
			get
			{
				return mobjScope;
			}
		}

	}
}
