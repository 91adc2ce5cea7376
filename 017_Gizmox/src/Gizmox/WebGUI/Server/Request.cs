using System.IO;
using System.Web;
using Gizmox.WebGUI.Common;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The request as the router sees it: a page (GET) is a File request, a post back a Handshake.
    /// A page of the Silverlight extension (feature SilverlightExtension) is a SilverlightPreload,
    /// a post to it an Event. Resources are named by a prefix of the page, e.g.
    /// "Images.mail.png.swgx", "Skins.Button.png.swgx", "Type.Gizmox.WebGUI.Forms.Button.swgx";
    /// "Manifest.swgx" is the Silverlight manifest and "Component.&lt;id&gt;.&lt;name&gt;" a
    /// component's request. A page with a path parameter is a static gateway's request,
    /// "&lt;Type&gt;.&lt;Method&gt;.wgx/&lt;name&gt;/&lt;value&gt;" (OfflineDataStaticGateway).
    /// </summary>
    public class Request
    {
        private HttpRequest mobjHttpRequest;

        private static readonly string[] marrPrefixes = { "Images.", "Icons.", "Data.", "Skins.", "Type.", "LocalizedStrings.", "Component." };
        private static readonly RequestType[] marrPrefixTypes = { RequestType.Image, RequestType.Icon, RequestType.Data, RequestType.Skin, RequestType.Type, RequestType.LocalizedStrings, RequestType.Request };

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
            get
            {
                string strPage = Page;
                for (int intIndex = 0; intIndex < marrPrefixes.Length; intIndex++)
                {
                    if (strPage.StartsWith(marrPrefixes[intIndex]))
                    {
                        return marrPrefixTypes[intIndex];
                    }
                }
                if (mobjHttpRequest.PathInfo != string.Empty)
                {
                    return RequestType.Request;
                }
                if (Path.GetExtension(mobjHttpRequest.FilePath) == Context.Config.GetFeatureValue("SilverlightExtension", ".swgx"))
                {
                    return strPage == "Manifest" ? RequestType.SilverlightManifest : IsPostback ? RequestType.Event : RequestType.SilverlightPreload;
                }
                return IsPostback ? RequestType.Handshake : RequestType.File;
            }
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
