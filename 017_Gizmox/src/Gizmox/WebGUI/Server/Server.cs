using System.Web;

using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server
{
    internal class Server : IServer, INonSerializable
    {
        internal Server()
        {
        }

        /// <summary>
        /// Needs a current HTTP request; outside one HttpContext.Current is null and this throws.
        /// </summary>
        public string MapPath(string strPath)
        {
            return HttpContext.Current.Server.MapPath(strPath);
        }
    }
}
