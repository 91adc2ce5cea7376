/*
 * Serves files and uploads for an article store over HTTP, choosing the work by the "action"
 * request value: upload a file, show a stored file inline, send it as an attachment, or return a
 * resource embedded in this assembly. Each storage request finds an ArticleStorage by the
 * "storage" value. File lookups build a path under that storage's folder from the "type", "code"
 * and "res" values and refuse any path that resolves outside the folder. An upload needs a POST,
 * an author known to the storage, and a draft container that author may change. Its response is
 * always a small HTML page whose file input posts back to the same URL.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine
{
    /// <summary>
    /// Handles one request per call; IsReusable returns false, so ASP.NET does not reuse an
    /// instance for later requests.
    /// </summary>
    public class KBHandler : IHttpHandler
    {

        /// <summary>
        /// Processes the request
        /// </summary>
        /// <param name="objContext">The context.</param>
        public void ProcessRequest(HttpContext objContext)
        {
            // The request indexer searches the query string, form, cookies and server variables in
            // turn. The switch is case-sensitive, so "Upload" or a missing action falls to the
            // default branch.
            string strAction = GetAction(objContext);

            switch (strAction)
            {
                case "upload":
                    ProcessUploadRequest(objContext);
                    break;
                case "view":
                    ProcessViewRequest(objContext);
                    break;
                case "download":
                    ProcessDownloadRequest(objContext);
                    break;
                case "embedded":
                    ProcessEmbeddedResourceRequest(objContext);
                    break;
                default:
                    ProcessUnkownRequest(objContext);
                    break;
            }
        }

        /// <summary>
        /// Processes the embedded resource request.
        /// </summary>
        /// <param name="objContext">The context.</param>
        private void ProcessEmbeddedResourceRequest(HttpContext objContext)
        {
            HttpResponse objResponse = objContext.Response;
            // "res" is appended to the namespace prefix, so res "a.js" looks up the manifest name
            // "Gizmox.WebGUI.Forms.KB.Engine.a.js"; a name that matches no resource gives a null
            // stream.
            string strResource = objContext.Request["res"];

            Stream objStream = GetType().Assembly.GetManifestResourceStream("Gizmox.WebGUI.Forms.KB.Engine."
                + strResource);

            if (objStream != null)
            {
                objResponse.ClearContent();
                // The content type comes from the extension of the requested resource name.
                objResponse.ContentType = GetMimeType(strResource);
                // The whole resource is buffered, sized by the stream's Length, and then written
                // to the output in one call.
                byte[] arrContent = new byte[objStream.Length];
                objStream.Read(arrContent, 0, arrContent.Length);
                objResponse.OutputStream.Write(arrContent, 0, arrContent.Length);
                
            }
            else
            {
                objResponse.ContentType = "text/html";
                objResponse.Write("<HTML><HEAD><BODY>Resource not found.</BODY></HTML>");
            }
        }

        /// <summary>
        /// Processes the view request.
        /// </summary>
        /// <param name="objContext">The context.</param>
        private void ProcessViewRequest(HttpContext objContext)
        {
            HttpResponse objResponse = objContext.Response;
            // An empty string comes back when a parameter is missing, the storage is unknown or
            // the path leaves the storage folder; File.Exists("") is false, so those cases reach
            // the not-found page.
            string strFile = ProcessResourceRequest(objContext);

            if (File.Exists(strFile))
            {
                objResponse.ClearContent();
                objResponse.ContentType = GetMimeType(strFile);
                objResponse.WriteFile(strFile);
            }
            else
            {
                objResponse.ContentType = "text/html";
                objResponse.Write("<HTML><HEAD><BODY>File not found.</BODY></HTML>");
            }
        }
        
        /// <summary>
        /// Processes the download request.
        /// </summary>
        /// <param name="objContext">The context.</param>
        private void ProcessDownloadRequest(HttpContext objContext)
        {
            HttpResponse objResponse = objContext.Response;
            // Unlike a view request, a missing file here writes no body at all.
            string strFile = ProcessResourceRequest(objContext);

            if (File.Exists(strFile))
            {
                objResponse.ClearContent();
                objResponse.ContentType = "application/octet-stream";
                // The suggested file name is only the last segment of the resolved path.
                objResponse.AddHeader("Content-Disposition", string.Format("attachment; filename= {0}", Path.GetFileName(strFile)));    
                // Content-Length is taken from the file's size on disk, read before the file is
                // written.
                objResponse.AddHeader("Content-Length", new FileInfo(strFile).Length.ToString());
                objResponse.WriteFile(strFile);
            }
        }

        /// <summary>
        /// Maps type, code and res to the file storage/type/code/res. Returns an empty string when
        /// any of the three is null or empty, when no storage is found, or when the resolved path
        /// falls outside the storage folder.
        /// </summary>
        private string ProcessResourceRequest(HttpContext objContext)
        {
            HttpRequest objRequest = objContext.Request;
            HttpResponse objResponse = objContext.Response;
            string strResType = objRequest["type"];
            string strResCode = objRequest["code"];
            string strResName = objRequest["res"];

            if (!string.IsNullOrEmpty(strResType) &&
                !string.IsNullOrEmpty(strResCode) &&
                !string.IsNullOrEmpty(strResName))
            {

                ArticleStorage objStorage = GetStorage(objRequest);

                if (objStorage != null)
                {
                    // An empty StoragePath falls back to "."; GetFullPath resolves a relative path
                    // against the process's current directory.
                    string strBasePath = Path.GetFullPath(string.IsNullOrEmpty(objStorage.StoragePath) ? "." : objStorage.StoragePath);
                    // The trailing separator makes the prefix test below match whole folder names
                    // only: base "C:\kb\" does not accept "C:\kb2\x".
                    if (!strBasePath.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                        !strBasePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                    {
                        strBasePath += Path.DirectorySeparatorChar;
                    }

                    // GetFullPath collapses ".." segments. For example, base "C:\kb\", type "a",
                    // code ".." and res "..\x.txt" resolve to "C:\x.txt". A rooted part such as
                    // "C:\x" makes Path.Combine drop everything before it.
                    string strFile = Path.GetFullPath(Path.Combine(strBasePath,
                        Path.Combine(strResType,
                        Path.Combine(strResCode, strResName))));

                    // Only a result still under the base folder is returned; the comparison
                    // ignores case.
                    if (strFile.StartsWith(strBasePath, StringComparison.OrdinalIgnoreCase))
                    {
                        return strFile;
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Gets the type of the MIME.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static string GetMimeType(string fileName)
        {
            // This is the result for an unlisted extension that also has no registered content
            // type.
            string mimeType = "application/unknown";
            // The extension keeps its leading dot and is lower-cased, so ".PDF" matches the ".pdf"
            // case.
            string ext = Path.GetExtension(fileName).ToLower();

            switch (ext)
            {
                case ".xml":
                case ".resx":
                case ".xsl":
                case ".xslt":
                    mimeType = "text/xml";
                    break;
                case ".zip":
                    mimeType = "application/zip";
                    break;
                case ".htm":
                case ".html":
                    mimeType = "text/html";
                    break;
                case ".js":
                    mimeType = "text/javascript";
                    break;
                case ".css":
                    mimeType = "text/css";
                    break;
                case ".gif":
                    mimeType = "image/gif";
                    break;
                case ".png":
                    mimeType = "image/png";
                    break;
                case ".jpeg":
                case ".jpg":
                case ".jpe":
                    mimeType = "image/jpeg";
                    break;
                case ".tiff":
                case ".tif":
                    mimeType = "image/tiff";
                    break;
                case ".bmp":
                    mimeType = "image/x-ms-bmp";
                    break;
                case ".pdf":
                    mimeType = "application/pdf";
                    break;
                case ".rtf":
                    mimeType = "application/rtf";
                    break;
                case ".doc":
                    mimeType = "application/msword";
                    break;
                case ".txt":
                case ".c":
                case ".cs":
                case ".vb":
                case ".cpp":
                case ".c++":
                case ".pl":
                    mimeType="text/plain";
                    break;
                default:
                    // An extension not in the table is looked up under HKEY_CLASSES_ROOT, using
                    // its "Content Type" value. The result therefore depends on the types
                    // registered on the server.
                    RegistryKey objKey = Registry.ClassesRoot.OpenSubKey(ext);
                    if ((objKey != null) && (objKey.GetValue("Content Type") != null))
                    {
                        mimeType = objKey.GetValue("Content Type").ToString();
                    }
                    break;
            }


            return mimeType;
        }

        /// <summary>
        /// Gets the application path.
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationPath()
        {
            // The root application "/" becomes "", so callers can append "/name" without a double
            // slash; "/kb" is returned unchanged.
            return HttpRuntime.AppDomainAppVirtualPath == "/"? "": HttpRuntime.AppDomainAppVirtualPath;
        }

        /// <summary>
        /// Processes the unkown request.
        /// </summary>
        /// <param name="objContext">The context.</param>
        private void ProcessUnkownRequest(HttpContext objContext)
        {
            // Reached for a null, empty or unmatched action value.
            objContext.Response.ContentType = "text/plain";
            objContext.Response.Write("Unkown action.");
        }


        /// <summary>
        /// Processes the upload request.
        /// </summary>
        /// <param name="objContext">The context.</param>
        private void ProcessUploadRequest(HttpContext objContext)
        {
            HttpRequest objRequest = objContext.Request;
            HttpResponse objResponse = objContext.Response;
            // Stays null unless a file was stored, and this decides whether the page alerts with
            // the new resource's code.
            ArticleResource objResource = null;
            
            // A non-POST request, such as the first GET, skips straight to rendering the empty
            // upload form.
            if (IsPostBAck(objRequest))
            {
                ArticleStorage objStorage = GetStorage(objRequest);

                if (objStorage != null)
                {
                    // The author is looked up in the same storage by the "author" request value;
                    // an unknown author stops the upload.
                    ArticleAuthor objAuthor =  GetAuthor(objStorage, objRequest);
                    if (objAuthor != null)
                    {
                        // The container is the draft of the named article, group or author, not
                        // the object itself.
                        ArticleFileWithResources objResourceContainer = GetResourceContainer(objStorage, objRequest);
                        // An article takes files from those who may edit it; an author's file from
                        // that author alone.
                        Article objArticle = objResourceContainer as Article;
                        if (objResourceContainer != null && (objArticle != null ? objArticle.CanEdit(objAuthor) : objResourceContainer == objAuthor))
                        {
                            // The posted field name must match the "kb_file" input name rendered
                            // below.
                            HttpPostedFile objFile = objRequest.Files["kb_file"];
                            if (objFile != null)
                            {
                                objResource = objResourceContainer.AddResource(objFile);
                                if (objResource != null)
                                {
                                    // The container is saved only after AddResource returned a
                                    // resource, with the author passed to the save.
                                    objResourceContainer.Save(objAuthor);
                                }
                            }
                        }
                    }
                }
            }

            // The form page is written for every request, whether or not an upload happened.
            HtmlTextWriter objWriter = new HtmlTextWriter(objResponse.Output);
            objWriter.WriteBeginTag("html");
            objWriter.Write(">");
            objWriter.WriteBeginTag("body");
            objWriter.WriteAttribute("style", "overflow:hidden;margin:0px");
            if (objResource != null)
            {
                // After a successful upload, the page's onload shows the new resource's Code in an
                // alert.
                objWriter.WriteAttribute("onload", string.Format("alert('{0}')", objResource.Code));
            }
            objWriter.Write(">");


            objWriter.WriteBeginTag("form");
            // The form posts to the current URL, query string included, so the storage, author,
            // type and code values carry over into the POST. The third argument HTML-encodes the
            // URL.
            objWriter.WriteAttribute("action", objRequest.Url.ToString(), true);
            objWriter.WriteAttribute("method", "post");
            objWriter.WriteAttribute("enctype", "multipart/form-data");
            objWriter.Write(">");
            
            objWriter.WriteBeginTag("input");
            objWriter.WriteAttribute("type", "file");
            // Choosing a file submits the enclosing form at once; the page has no submit button.
            objWriter.WriteAttribute("onchange", "this.parentNode.submit()");
            objWriter.WriteAttribute("id", "kb_file" );
            objWriter.WriteAttribute("name", "kb_file" );
            objWriter.Write("/>");
            
            objWriter.WriteEndTag("form");


            objWriter.WriteEndTag("body");
            objWriter.WriteEndTag("html");
        }

        private ArticleAuthor GetAuthor(ArticleStorage objStorage, HttpRequest objRequest)
        {
            string strCode = objRequest["author"];
            return objStorage.GetAuthor(strCode);
        }

        /// <summary>
        /// Gets the resource container.
        /// </summary>
        /// <param name="objStorage">The storage.</param>
        /// <param name="objRequest">The request.</param>
        /// <returns></returns>
        private ArticleFileWithResources GetResourceContainer(ArticleStorage objStorage, HttpRequest objRequest)
        {
            ArticleFileWithResources objResourceContainer = null;
            // The type is lower-cased before the switch, so "Articles" matches. Any other type, or
            // a missing type or code, leaves the container null.
            string strType = objRequest["type"];
            string strCode = objRequest["code"];
            if (!string.IsNullOrEmpty(strType) &&
                !string.IsNullOrEmpty(strCode))
            {
                strType = strType.ToLowerInvariant();
                switch (strType)
                {
                    case "articles":
                        objResourceContainer = objStorage.GetArticle(strCode);
                        break;
                    case "groups":
                        objResourceContainer = objStorage.GetGroup(strCode);
                        break;
                    case "authors":
                        objResourceContainer = objStorage.GetAuthor(strCode);
                        break;

                }
            }

            if (objResourceContainer != null)
            {
                // Uploads always go to the container's Draft.
                return objResourceContainer.Draft;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the storage.
        /// </summary>
        /// <param name="objRequest">The request.</param>
        /// <returns></returns>
        private static ArticleStorage GetStorage(HttpRequest objRequest)
        {
            // The storage is chosen by the "storage" request value, and callers treat a null
            // result as no storage.
            return ArticleStorage.Get(objRequest["storage"]);
        }


        /// <summary>
        /// Determines whether the specified request is post ba ck.
        /// </summary>
        /// <param name="objRequest">The request.</param>
        /// <returns>
        ///     <c>true</c> if the specified request is post ba ck; otherwise, <c>false</c>.
        /// </returns>
        private bool IsPostBAck(HttpRequest objRequest)
        {
            // Accepts the method name in any letter case, so "POST" and "post" both count.
            return objRequest.HttpMethod.Equals("post", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the action.
        /// </summary>
        /// <param name="objContext">The context.</param>
        /// <returns></returns>
        private string GetAction(HttpContext objContext)
        {
            return objContext.Request["action"];
        }

        public bool IsReusable
        {
            // False tells ASP.NET to create a new handler for each request instead of pooling this
            // one.
            get { return false; }
        }



    }
}
