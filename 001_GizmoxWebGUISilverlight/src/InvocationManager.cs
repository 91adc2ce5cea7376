using System.Collections.Generic;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight
{
	/// <summary>
	/// Provides a static interface for invoking methods on remote objects
	/// </summary>
	public class InvocationManager
	{
		/// <summary>
		/// Invocation handlers
		/// </summary>
		static private List<IInvocationHandler> mobjInvocationHandlers = null;

		#region Ctor

		/// <summary>
		/// Ctor
		/// </summary>
		static InvocationManager()
		{
			mobjInvocationHandlers = new List<IInvocationHandler>();
		}

		#endregion

		#region Functions

		/// <summary>
		/// Registers an object to respond to requests for remote method invocation
		/// </summary>
		/// <param name="objInvocationHandler">The object to register with the manager.</param>
		public static void Register(IInvocationHandler objInvocationHandler)
		{
			// Duplicates are not checked, so a handler registered twice can be called twice for
			// one invocation.
			mobjInvocationHandlers.Add(objInvocationHandler);
		}


		/// <summary>
		/// Unregisters an object to respond to requests for remote method invocation
		/// </summary>
		/// <param name="objInvocationHandler">The object to unregister with the manager.</param>
		public static void Unregister(IInvocationHandler objInvocationHandler)
		{
			// Removes only the first occurrence of a handler registered more than once.
			mobjInvocationHandlers.Remove(objInvocationHandler);
		}

		/// <summary>
		/// Invokes a remote method
		/// </summary>
		/// <param name="objInvocationInfo">Invocation info for member</param>
		public static void InvokeMethod(InvocationInfo objInvocationInfo)
		{
			// Handlers run in registration order until one sets Handled; later handlers then never
			// see the call. If none handles it, it is dropped silently.
			foreach (IInvocationHandler objInvocationHandler in mobjInvocationHandlers)
			{
				objInvocationHandler.InvokeMethod(objInvocationInfo);
				// Checked after each call, so a handler must set Handled itself to stop the chain.
				if (objInvocationInfo.Handled)
				{
					break;
				}
			}
		}

		#endregion
	}
}
