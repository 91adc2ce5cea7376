using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Text.RegularExpressions;
using Gizmox.WebGUI.Server.Resources.Readers;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// Serves the host page of an application: an embedded page resource (the debug frame when
    /// the request has debug=1) with each %Name% replaced by the context variable of that name.
    /// </summary>
    public abstract class Preload : IHttpHandler, IRequiresSessionState
    {
        #region Members

        private Context mobjContext;

        #endregion

        #region Ctor

        public Preload(Context objContext)
        {
            mobjContext = objContext;
        }

        #endregion

        #region Methods

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html";
            if (!IsSupportedBrowser(objHttpContext))
            {
                objHttpContext.Response.Write("<html><body>This browser is not supported.</body></html>");
                return;
            }
            string strName = objHttpContext.Request.QueryString["debug"] == "1" ? GetDebugFrameFileName() : GetBrowserFileName();
            EmbededResource objResource = EmbededResource.Find(strName);
            if (!objResource.IsValid)
            {
                throw new HttpException(404, "No page resource " + strName);
            }
            string strPage;
            using (StreamReader objReader = new StreamReader(objResource.ToStream()))
            {
                strPage = objReader.ReadToEnd();
            }
            objHttpContext.Response.Write(Regex.Replace(strPage, "%(\\w+)%", delegate(Match objMatch)
            {
                return HttpUtility.HtmlAttributeEncode(mobjContext.GetContextVariable(objMatch.Groups[1].Value));
            }));
        }

        /// <summary>
        /// Gets the name of the host page resource.
        /// </summary>
        protected abstract string GetBrowserFileName();

        /// <summary>
        /// Gets the name of the debug frame resource.
        /// </summary>
        protected abstract string GetDebugFrameFileName();

        /// <summary>
        /// Checks whether the browser can run the client (it runs scripts).
        /// </summary>
        protected virtual bool IsSupportedBrowser(HttpContext objHttpContext)
        {
            return objHttpContext.Request.Browser.EcmaScriptVersion.Major >= 1;
        }

        #endregion
    }
}
