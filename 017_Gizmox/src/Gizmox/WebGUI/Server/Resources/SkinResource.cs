using System;
using System.Web;
using Gizmox.WebGUI.Server.Resources.Readers;

namespace Gizmox.WebGUI.Server.Resources
{
    /// <summary>
    /// Serves a skin resource of the current theme: the page names it without the theme
    /// assembly's name in front (e.g. "Skins.Button.png.swgx").
    /// </summary>
    public class SkinResource : IHttpHandler
    {
        #region Members

        private Context mobjContext;

        #endregion

        #region Ctor

        public SkinResource(Context objContext)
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
            string strResource = mobjContext.Request.Page;
            objHttpContext.Response.ContentType = MimeMapping.GetMimeMapping(strResource);
            EmbededResource objResource = GetResourceObject(strResource);
            if (!objResource.IsValid)
            {
                throw new HttpException(404, "No skin resource " + strResource);
            }
            objResource.WriteToStream(objHttpContext.Response.OutputStream);
        }

        /// <summary>
        /// Gets a resource of the current theme's assembly; one the theme lacks comes from the
        /// default skins (the Forms assembly).
        /// </summary>
        protected virtual EmbededResource GetResourceObject(string strResoruce)
        {
            Theme objTheme = mobjContext.CurrentTheme;
            EmbededResource objResource = new EmbededResource(objTheme == null ? null : objTheme.Assembly, strResoruce);
            return objResource.IsValid ? objResource : new EmbededResource(typeof(Gizmox.WebGUI.Forms.Form).Assembly, strResoruce);
        }

        #endregion
    }
}
