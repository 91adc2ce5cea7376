/*
 * Serves a resource embedded in an assembly, named by the page after its first dot. ProcessRequest
 * looks that name up across the loaded assemblies. It then hands the found assembly and the
 * resolved name to WriteResourceToStream, which sets the MIME type and copies the bytes to the
 * response. A missing resource at either step ends in a 404.
 */
using System;
using System.IO;
using System.Web;
using System.Reflection;
using Gizmox.WebGUI.Server.Resources.Readers;

namespace Gizmox.WebGUI.Server.Resources
{
    /// <summary>
    /// Serves a resource embedded in an assembly, named in full after the page's prefix (e.g.
    /// "LocalizedStrings.Gizmox.WebGUI.Forms.Commons.Silverlight.LocalizedStrings.xml.swgx").
    /// </summary>
    public class AssemblyResource : IHttpHandler
    {
        #region Members

        private Context mobjContext;

        #endregion

        #region Ctor

        public AssemblyResource(Context objContext)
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
            string strPage = mobjContext.Request.Page;
            // Everything after the first dot is the resource name, e.g. page "Data.Sample.txt"
            // gives "Sample.txt"; with no dot, IndexOf returns -1, so the whole page name is used.
            EmbededResource objResource = EmbededResource.Find(strPage.Substring(strPage.IndexOf('.') + 1));
            // WriteResourceToStream runs only for a found resource, and its false result also
            // becomes a 404.
            if (!objResource.IsValid || !WriteResourceToStream(objHttpContext, objResource.Assembly, objResource.Resource))
            {
                throw new HttpException(404, "No resource " + strPage);
            }
        }

        /// <summary>
        /// Writes a resource of an assembly to the response; false when it has none.
        /// </summary>
        public virtual bool WriteResourceToStream(HttpContext objHttpContext, Assembly objAssembly, string strResource)
        {
            EmbededResource objResource = new EmbededResource(objAssembly, strResource);
            if (!objResource.IsValid)
            {
                return false;
            }
            objHttpContext.Response.ContentType = MimeMapping.GetMimeMapping(strResource);
            objResource.WriteToStream(objHttpContext.Response.OutputStream);
            return true;
        }

        #endregion
    }
}
