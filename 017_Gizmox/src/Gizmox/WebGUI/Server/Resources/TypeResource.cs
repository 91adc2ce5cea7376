/*
 * Serves a type's toolbox image as PNG. ProcessRequest strips the "Type." prefix from the page
 * name and searches the loaded assemblies for that type. It reads the type's
 * ToolboxBitmapAttribute and passes the image to SaveResource. A missing type, attribute or image
 * gives a 404.
 */
using System;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.ComponentModel;

namespace Gizmox.WebGUI.Server.Resources
{
    /// <summary>
    /// Serves the image of a type (its ToolboxBitmap), the type named in full after the page's
    /// prefix (e.g. "Type.Gizmox.WebGUI.Forms.Button.swgx").
    /// </summary>
    public class TypeResource : IHttpHandler
    {
        #region Members

        private Context mobjContext;

        #endregion

        #region Ctor

        public TypeResource(Context objContext)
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
            // Page has already dropped the extension, so "Type.Gizmox.WebGUI.Forms.Button.swgx"
            // yields "Gizmox.WebGUI.Forms.Button".
            string strType = mobjContext.Request.Page.Substring("Type.".Length);
            Image objImage = null;
            foreach (Assembly objAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // With false, GetType returns null instead of throwing, so assemblies lacking the
                // type are skipped.
                Type objType = objAssembly.GetType(strType, false);
                if (objType != null)
                {
                    ToolboxBitmapAttribute objAttribute = TypeDescriptor.GetAttributes(objType)[typeof(ToolboxBitmapAttribute)] as ToolboxBitmapAttribute;
                    objImage = objAttribute == null ? null : objAttribute.GetImage(objType, false);
                    // The first assembly that has the type ends the search, even when that type
                    // has no image.
                    break;
                }
            }
            if (objImage == null)
            {
                throw new HttpException(404, "No image of type " + strType);
            }
            SaveResource(objHttpContext, objImage);
        }

        /// <summary>
        /// Saves the resource to the response (as PNG).
        /// </summary>
        protected virtual void SaveResource(HttpContext objHttpContext, object objResource)
        {
            objHttpContext.Response.ContentType = "image/png";
            // The PNG is encoded into memory first and then copied, rather than saved straight
            // into the non-seekable response stream.
            System.IO.MemoryStream objStream = new System.IO.MemoryStream();
            ((Image)objResource).Save(objStream, ImageFormat.Png);
            objStream.WriteTo(objHttpContext.Response.OutputStream);
        }

        #endregion
    }
}
