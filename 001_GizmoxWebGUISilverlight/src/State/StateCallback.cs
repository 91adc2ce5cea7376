using System;
using System.IO;
using System.Threading;

namespace Gizmox.WebGUI.Silverlight.State
{
	/// <summary>
	/// Represents an asynchronous response that can be used as an IAsyncResult (an awaiter). 
	/// </summary>
	public class StateCallback : IAsyncResult
	{
		/// <summary>
		/// Storage for the completed flag.
		/// </summary>
		private bool mblnCompleted;

		/// <summary>
		/// Storage for the state.
		/// </summary>
		private object mobjState;

		/// <summary>
		/// Storage for syncrounized state flag.
		/// </summary>
		private bool mblnSync;

		/// <summary>
		/// Storage for the pareameters.
		/// </summary>
		private object mobjParameters;

		/// <summary>
		/// Storage for the results.
		/// </summary>
		private object mobjResults;

		/// <summary>
		/// Reader stream of the async call
		/// </summary>
		private Stream mobjStream;

		/// <summary>
		/// Starts out incomplete and asynchronous until Finish is called.
		/// </summary>
		internal StateCallback(object state, object results,  object param, Stream stream)
		{
			this.mobjResults = results;
			mobjState = state;
			mblnSync = false;
			mblnCompleted = false;
			mobjParameters = param;
			mobjStream = stream;
		}

		/// <summary>
		/// Sets both flags together, so the sync flag is only meaningful once IsCompleted is true.
		/// </summary>
		internal void Finish(bool sync)
		{
			mblnCompleted = true;
			mblnSync = sync;
		}

		#region IAsyncResult members

		/// <summary>
		/// Gets the state of the callback
		/// </summary>
		public object AsyncState
		{
			get
			{
				return mobjState;
			}
		}

		/// <summary>
		/// Gets the stream
		/// </summary>
		public Stream Stream
		{
			get
			{
				return mobjStream;
			}
		}

		public WaitHandle AsyncWaitHandle
		{
			get
			{
				// There is never a wait handle, so callers must poll IsCompleted or use a
				// callback.
				return null;
			}
		}

		/// <summary>
		/// Waiter flag
		/// </summary>
		public bool CompletedSynchronously
		{
			get
			{
				return mblnSync;
			}
		}

		/// <summary>
		/// Waiter flag
		/// </summary>
		public bool IsCompleted
		{
			get
			{
				return mblnCompleted;
			}
		}

		/// <summary>
		/// Response parameters
		/// </summary>
		public object Parameters
		{
			get
			{
				return mobjParameters;
			}
		}

		/// <summary>
		/// Call's results buffer
		/// </summary>
		public object Results
		{
			get
			{
				return mobjResults;
			}
		}

		#endregion
	}
}
