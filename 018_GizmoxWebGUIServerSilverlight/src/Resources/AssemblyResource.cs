/*
 * Serves a resource embedded in an assembly to the response with private caching, passing GIF
 * resources through a reader that re-encodes them as PNG before writing. It returns true after
 * writing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Web;
using System.Security.Cryptography;

using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Server.Resources.Readers;
using Gizmox.WebGUI.Server.Resources;

//==================================================================
//  Class:  AssemblyResource
//==================================================================
//	<summary>
//	The AssemblyResource class containers methods which handle requests of srever
//  resources needed by the client.
//	</summary>
//	<remarks>
//	Supported classes and structures:  AssemblyResource
//	</remarks>
//==================================================================
namespace Gizmox.WebGUI.Server.Silverlight.Resources
{
    internal class AssemblyResource : Gizmox.WebGUI.Server.Resources.AssemblyResource
    {
        /// <summary>
        /// C'tor
        /// </summary>
        internal AssemblyResource(Server.Context objContext)
            : base(objContext)
        {
        }

        public override bool WriteResourceToStream(HttpContext objHttpContext, Assembly objAssembly, string strResource)
        {
            EmbededResource objResource = new EmbededResource(objAssembly, strResource);
            if (objResource != null)
            {
                // Expires is in minutes, so 10000 lets the browser keep the resource for about
                // seven days; Private caching keeps shared caches from storing it.
                objHttpContext.Response.Expires = 10000;
                objHttpContext.Response.Cache.SetCacheability(HttpCacheability.Private);
                objHttpContext.Response.ContentType = "image/jpeg";

                // The check is case-sensitive, so a name ending in ".GIF" is written unconverted.
                // Create strips a leading assembly-name prefix from the resource name before
                // building the reader.
                if (strResource.EndsWith(".gif"))
                {
                    objResource = Silverlight.Resources.Readers.GifEmbededResource.Create(objResource.Assembly, objResource.Resource);
                }

                // A GIF reader decodes the image and writes PNG bytes; any other resource is
                // written by the base EmbededResource.
                objResource.WriteToStream(objHttpContext.Response.OutputStream);
                return true;
            }
            return false;
        }
    }
}
