/*
 * Serves a file from the directory configured for a resource type. ProcessRequest combines that
 * directory with the resource name and checks that the file exists. It then sets the MIME type and
 * writes the file through three virtual steps that a subclass can replace.
 */
using System;
using System.IO;
using System.Web;

namespace Gizmox.WebGUI.Server.Resources
{
    /// <summary>
    /// Serves a file of a configured directory (Images, Icons, Data).
    /// </summary>
    public class FileResource : IHttpHandler
    {
        #region Members

        private Context mobjContext;
        private string mstrType;
        private string mstrResource;

        #endregion

        #region Ctor

        public FileResource(Context objContext, string strType, string strResource)
        {
            mobjContext = objContext;
            mstrType = strType;
            mstrResource = strResource;
        }

        #endregion

        #region Methods

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            string strDirectory = Context.Config.GetDirectory(mstrType);
            string strPath = Path.Combine(strDirectory, mstrResource);
            // An empty directory means the type has none; Path.Combine would otherwise give the
            // bare name, relative to the working directory, so both cases answer 404.
            if (strDirectory == string.Empty || !Exists(strPath))
            {
                throw new HttpException(404, "No file " + mstrType + "/" + mstrResource);
            }
            // The MIME type comes from the file's extension and is also passed to WriteFile, so an
            // override can use it.
            string strContentType = MimeMapping.GetMimeMapping(strPath);
            WriteContentType(objHttpContext, strContentType);
            WriteFile(objHttpContext, strPath, strContentType);
        }

        protected virtual void WriteContentType(HttpContext objHttpContext, string strContentType)
        {
            objHttpContext.Response.ContentType = strContentType;
        }

        protected virtual void WriteFile(HttpContext objHttpContext, string strPath, string strContentType)
        {
            objHttpContext.Response.WriteFile(strPath);
        }

        protected virtual bool Exists(string strPath)
        {
            return File.Exists(strPath);
        }

        #endregion
    }
}
