using System.IO;
using System.Web;
using Gizmox.WebGUI.Common;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The request as the router sees it: a page (GET) is a File request, a post back a Handshake.
    /// </summary>
    public class Request
    {
        private HttpRequest mobjHttpRequest;

        public Request(HttpRequest objHttpRequest)
        {
            mobjHttpRequest = objHttpRequest;
        }

        public bool IsPostback
        {
            get { return mobjHttpRequest.HttpMethod == "POST"; }
        }

        public virtual RequestType Type
        {
            get { return IsPostback ? RequestType.Handshake : RequestType.File; }
        }

        /// <summary>
        /// Gets the page name: the requested file's name without its extension (the form code).
        /// </summary>
        public string Page
        {
            get { return Path.GetFileNameWithoutExtension(mobjHttpRequest.FilePath); }
        }

        /// <summary>
        /// Gets a posted value, or null.
        /// </summary>
        public string this[string strName]
        {
            get { return mobjHttpRequest.Form[strName]; }
        }
    }
}
