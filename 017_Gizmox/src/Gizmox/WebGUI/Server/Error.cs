using System.Web;

using Gizmox.WebGUI.Common.Interfaces;
  
namespace Gizmox.WebGUI.Server
{
	/// <summary>
	/// This handler is the raw error handler.
	/// </summary>
	internal class Error : IHttpHandler
	{
		#region Private Members

		/// <summary>
		/// The context is captured at construction, and its response writes the error; the
		/// HttpContext passed to ProcessRequest is not used.
		/// </summary>
		private Context mobjContext;
		/// <summary>
		/// Source and Message start as empty strings, so WriteError never receives null unless a
		/// caller sets null.
		/// </summary>
		private string mstrSource =string.Empty;
		private string mstrMessage = string.Empty;

		#endregion Private Members

		#region Ctor

		/// <summary>
		/// Initilaize the error handler
		/// </summary>
		/// <param name="objContext"></param>
		internal Error(Context objContext)
		{
			mobjContext = objContext;
		}

		#endregion Ctor

		#region Methods

		/// <summary>
		/// Processes the request
		/// </summary>
		/// <param name="objHttpContext"></param>
		public void ProcessRequest(HttpContext objHttpContext)
		{
			// The writer starts as null and is passed by reference, so WriteError may assign it;
			// the returned writer is then discarded.
			IResponseWriter objIResponseWriter = null;
			((IServerResponse)mobjContext.Response).WriteError(this.Source, this.Message, ref objIResponseWriter);
		}

		/// <summary>
		/// Gets if this object can be reused
		/// </summary>
		public bool IsReusable
		{
			get
			{
				// Each instance holds a context and message for one request, so it must not be
				// reused.
				return false;
			}
		}
		#endregion Methods

		#region Properties

		public string Message
		{
			get
			{
				return mstrMessage;
			}
			set
			{
				mstrMessage = value;
			}
		}

		public string Source
		{
			get
			{
				return mstrSource;
			}
			set
			{
				mstrSource = value;
			}
		}

		#endregion Properties
	}
}
