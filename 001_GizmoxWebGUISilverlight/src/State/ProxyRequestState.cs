/*
 * Holds state for asynchronous web requests. Each object pairs an HttpWebRequest with the
 * AsyncCallback it was created with, and the subclasses add data for a given request kind: a
 * post-data dictionary that starts empty, or an event queue together with its id.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Gizmox.WebGUI.Silverlight.State
{
	internal class ProxyRequestState
	{
		private HttpWebRequest mobjWebRequest = null;
		private AsyncCallback mobjCallback = null;

		public ProxyRequestState(AsyncCallback objCallback, HttpWebRequest objWebRequest)
		{
			mobjWebRequest = objWebRequest;
			mobjCallback = objCallback;
		}

		public HttpWebRequest WebRequest
		{
			get
			{
				return mobjWebRequest;
			}
		}

		public AsyncCallback Callback
		{
			get
			{
				return mobjCallback;
			}
		}
	}

	internal class ProxyInitializeRequestState : ProxyRequestState
	{
		private Dictionary<string, string> mobjPostData = null;

		public ProxyInitializeRequestState(AsyncCallback objCallback, HttpWebRequest objWebRequest)
			: base(objCallback, objWebRequest)
		{
			// Created here so PostData is never null and callers can add entries to it directly.
			mobjPostData = new Dictionary<string, string>();
		}

		public Dictionary<string, string> PostData
		{
			get
			{
				return mobjPostData;
			}
		}
	}

	internal class ProxyQueueRequestState : ProxyRequestState
	{
		private string mstrEventQueueId = null;
		private List<Event> mobjEventQueue = null;

		public ProxyQueueRequestState(AsyncCallback objCallback, HttpWebRequest objWebRequest, string strEventQueueId, List<Event> objEventQueue)
			: base(objCallback, objWebRequest)
		{
			mobjEventQueue = objEventQueue;
			mstrEventQueueId = strEventQueueId;
		}

		public List<Event> EventQueue
		{
			get
			{
				return mobjEventQueue;
			}
		}

		public string EventQueueId
		{
			get
			{
				return mstrEventQueueId;
			}
		}

		/// <summary>
		/// True whenever the constructor got a non-null list, even an empty one; a null list passed
		/// in makes this false.
		/// </summary>
		public bool HasQueue
		{
			get
			{
				return mobjEventQueue != null;
			}
		}
	}
}
