using System;

namespace Gizmox.WebGUI.Silverlight.State
{
	/// <summary>
	/// Provides arguments for event handling of ElementState Event.
	/// </summary>
	public class ElementStateEventArgs : EventArgs
	{
		#region Fields

		/// <summary>
		/// The ElementState associated with this event instance.
		/// </summary>
		private ElementState mobjElementState;

		#endregion

		#region Ctor

		/// <summary>
		/// Initializes new instance of ElementStateEventArgs
		/// </summary>
		/// <param name="objElementState">The associated ElementState</param>
		public ElementStateEventArgs(ElementState objElementState)
		{
			//Assign internal members
			mobjElementState = objElementState;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the ElementState associated with this event instance.
		/// </summary>
		public ElementState ElementState
		{
			// The state passed at construction is returned as is; nothing here checks it for null.
			get { return mobjElementState; }
		}

		#endregion
	}
}
