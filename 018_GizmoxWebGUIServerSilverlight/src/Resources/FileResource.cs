/*
 * Serves image, icon and data files from disk, substituting PNG for GIF: a request for a missing
 * .png file is answered from the .gif file of the same name, and any .gif file is sent re-encoded
 * as PNG. Exists is widened to match, so a .png path counts as present when only its .gif sibling
 * exists.
 */
using System;
using System.IO;
using System.Resources;
using System.Web;

using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Server.Resources.Readers;
using Gizmox.WebGUI.Server.Resources;

//==================================================================
//  Class:  FileResource
//========================================================================
//	<summary>
//	The FileResource class containers methods which handle requests of srever
//  resources needed by the client.
//	</summary>
//	<remarks>
//	Supported classes and structures:  FileResource
//	</remarks>
//==================================================================
namespace Gizmox.WebGUI.Server.Silverlight.Resources
{
    internal class FileResource : Gizmox.WebGUI.Server.Resources.FileResource
    {
        #region Constructors
        /// <summary>
        /// C'tor
        /// </summary>
        internal FileResource(Server.Context objContext, string strType, string strResource)
            : base(objContext, strType, strResource)
        {
        }

        protected override void WriteContentType(HttpContext objHttpContext, string strContentType)
        {
            base.WriteContentType(objHttpContext, strContentType);
        }
        #endregion

        #region Overriden methods
        protected override void WriteFile(HttpContext objHttpContext, string strPath, string strContentType)
        {
            bool bChangeToPng = false;
            string strExtension = Path.GetExtension(strPath);
            // The comparison ignores case, so ".PNG" takes this branch too.
            if (strExtension.ToLower() == ".png")
            {
                if (!File.Exists(strPath))
                {
                    // Only the trailing extension is swapped, e.g. "Icons/Save.png" becomes
                    // "Icons/Save.gif".
                    strPath = strPath.Substring(0,strPath.Length - strExtension.Length) + ".gif";
                    bChangeToPng = true;
                }
            }
            else
            {
                // A .gif request needs no path change, only conversion.
                bChangeToPng = strExtension.ToLower() == ".gif";
            }

            // ImageResource turns the palette's transparent entry into alpha before saving as PNG;
            // the content type is set to match.
            if (bChangeToPng)
            {
                HttpContext.Current.Response.ContentType = "image/png";
                ImageResource.WriteImage(strPath, HttpContext.Current.Response.OutputStream);

            }
            else
            {
                // Existing .png files and all other files are streamed unchanged, and their
                // content type is not touched here.
                HttpContext.Current.Response.WriteFile(strPath);
            }


        }

        /// <summary>
        /// Replace is case-sensitive and swaps every ".png" in the path, so "A.PNG" only counts
        /// when that file itself exists.
        /// </summary>
        protected override bool Exists(string strPath)
        {
            return File.Exists(strPath) || File.Exists(strPath.Replace(".png",".gif"));
        }
       #endregion

    }
}
