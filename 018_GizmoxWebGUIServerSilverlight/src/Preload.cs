using System.Web;

using Gizmox.WebGUI.Server;

namespace Gizmox.WebGUI.Server.Silverlight
{
    /// <summary>
    /// Silverlight Preload handler
    /// </summary>
    public class Preload : global::Gizmox.WebGUI.Server.Preload
    {
        public Preload(Server.Context objContext)
            : base(objContext)
        {
        }

        /// <summary>
        /// Retrieves the browser file name.
        /// </summary>
        /// <returns></returns>
        protected override string GetBrowserFileName()
        {
            // The page is named as an embedded resource, not as a file path.
            return "Gizmox.WebGUI.Forms.Commons.Silverlight.Main.htm";
        }

        protected override string GetDebugFrameFileName()
        {
            return "Gizmox.WebGUI.Forms.Commons.Silverlight.Debug.Preload.htm";
        }

        /// <summary>
        /// Checks if given browser family supported
        /// </summary>
        /// <param name="objHttpContext"></param>
        /// <returns></returns>
        protected override bool IsSupportedBrowser(HttpContext objHttpContext)
        {
            // Every browser is accepted, since the client runs inside the Silverlight plug-in.
            return true;
        }

    }
}
