/*
 * Provides server services through the current ASP.NET request and the application's
 * Context.Config: path mapping, directory lookup by code, and site-relative resource URLs. MapPath
 * needs an active HttpContext.
 */
using System.Web;

using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Server
{
    internal class Server : IServer, INonSerializable
    {
        internal Server()
        {
        }

        public string MapPath(string strPath)
        {
            return HttpContext.Current.Server.MapPath(strPath);
        }

        public string GetDirectory(string strCode)
        {
            return Context.Config.GetDirectory(strCode);
        }

        /// <summary>
        /// The URL is relative to the site: the directory's path below the application's root,
        /// then the file (e.g. "Resources/Images/mail.png").
        /// </summary>
        public string GetResourceUrl(ResourceHandle objHandle)
        {
            string strDirectory = GetDirectory(objHandle.DirectoryCode);
            string strRoot = HttpRuntime.AppDomainAppPath;
            // Trace: root "D:\Site\" and directory "D:\Site\Resources\Images\" leave
            // "Resources\Images\", which becomes "Resources/Images" before "/" and the file name
            // are appended. A directory outside the root keeps its full path.
            if (strDirectory.StartsWith(strRoot))
            {
                strDirectory = strDirectory.Substring(strRoot.Length);
            }
            return (strDirectory.Replace('\\', '/').Trim('/') + "/" + objHandle.File).TrimStart('/');
        }
    }
}
