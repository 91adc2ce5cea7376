using System;
using System.Web;
using System.Web.SessionState;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The HTTP handler of the site's form pages (registered for .wgx): creates the context,
    /// picks the request's handler, captures the response when a Capture directory is set and
    /// answers a failed request with the error handler.
    /// </summary>
    public class Router : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            Context objContext = CreateContext(objHttpContext);
            VWGContext.Current = objContext;
            try
            {
                RequestType enmRequestType = objContext.Request.Type;
                if (Context.Config.GetDirectory("Capture") != string.Empty)
                {
                    Capture.CreateCapture(objHttpContext, objContext, objContext.Session.SessionID);
                }
                try
                {
                    GetHttpHandler(objHttpContext, objContext, enmRequestType).ProcessRequest(objHttpContext);
                }
                catch (Exception objException)
                {
                    if (objException is HttpException && ((HttpException)objException).GetHttpCode() == 404)
                    {
                        throw;
                    }
                    Error objError = new Error(objContext);
                    objError.Source = objHttpContext.Request.FilePath;
                    objError.Message = objException.ToString();
                    objError.ProcessRequest(objHttpContext);
                }
            }
            finally
            {
                VWGContext.Current = null;
            }
        }

        /// <summary>
        /// Creates the context of a request.
        /// </summary>
        protected virtual Context CreateContext(HttpContext objHttpContext)
        {
            return new Context(objHttpContext);
        }

        /// <summary>
        /// Gets the handler of a request type: form pages and their post backs go to the forms
        /// handler, client requests to the static gateway handler.
        /// </summary>
        protected virtual IHttpHandler GetHttpHandler(HttpContext objHttpContext, Context objContext, RequestType enmRequestType)
        {
            switch (enmRequestType)
            {
                case RequestType.File:
                case RequestType.Handshake:
                case RequestType.Event:
                    return new FormHandler(objContext);
                case RequestType.Request:
                    return new GatewayHandler(objContext);
                default:
                    throw new HttpException(404, "No handler for " + enmRequestType);
            }
        }
    }
}
