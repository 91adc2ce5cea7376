/*
 * Wraps the ASP.NET response for the framework's writer interfaces: Write passes text through, and
 * WriteError replaces buffered output with an HTML-encoded 500 error page.
 */
using System.Web;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The response: writes text and, for a failed request, an error page.
    /// </summary>
    public class Response : IServerResponse, IResponseWriter
    {
        private HttpResponse mobjHttpResponse;

        public Response(HttpResponse objHttpResponse)
        {
            mobjHttpResponse = objHttpResponse;
        }

        public void Write(string strText)
        {
            mobjHttpResponse.Write(strText);
        }

        public void WriteError(string strSource, string strMessage, ref IResponseWriter objWriter)
        {
            // The caller's writer is pointed at this response, so its later writes land here.
            objWriter = this;
            // Clearing drops any partial output buffered before the error.
            mobjHttpResponse.Clear();
            mobjHttpResponse.StatusCode = 500;
            mobjHttpResponse.ContentType = "text/html";
            Write(string.Format("<!DOCTYPE html>\n<html><head><title>Error</title></head><body><h1>Error</h1><p class=\"Source\">{0}</p><pre class=\"Message\">{1}</pre></body></html>",
                HttpUtility.HtmlEncode(strSource), HttpUtility.HtmlEncode(strMessage)));
        }
    }
}
