/*
 * Resolves skin resources with a GIF fallback: when the requested embedded PNG is not found, it
 * looks up the same name with a GIF extension and, if that exists, returns a reader that converts
 * the GIF to PNG on output.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;

using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Server.Resources.Readers;
using Gizmox.WebGUI.Server.Resources;

//==================================================================
//  Class:  SkinResource
//========================================================================
//	<summary>
//	The SkinResource class containers methods which handle requests of srever
//  resources needed by the client.
//	</summary>
//	<remarks>
//	Supported classes and structures:  SkinResource
//	</remarks>
//==================================================================
namespace Gizmox.WebGUI.Server.Silverlight.Resources
{
    public class SkinResource : global::Gizmox.WebGUI.Server.Resources.SkinResource
    {
        #region Constructors
        /// <summary>
        /// C'tor
        /// </summary>
        internal SkinResource(Server.Context objContext)
            : base(objContext)
        {
        }

        #endregion

        protected override EmbededResource GetResourceObject(string strResoruce)
        {
            EmbededResource objResource = base.GetResourceObject(strResoruce);
            if (!objResource.IsValid)
            {
                // IndexOf above zero needs at least one character before the extension and matches
                // it anywhere in the name; mixed case such as ".Png" gets no fallback.
                if (strResoruce.IndexOf(".png") > 0 || strResoruce.IndexOf(".PNG") > 0)
                {
                    // Swaps both cases in one pass, e.g. "Skins.Button.PNG" becomes
                    // "Skins.Button.GIF".
                    objResource = base.GetResourceObject(strResoruce.Replace(".png",".gif").Replace(".PNG",".GIF"));
                    if (objResource.IsValid)
                    {
                        // Set only when the fallback succeeds; otherwise the object from the base
                        // lookup is returned unchanged.
                        HttpContext.Current.Response.ContentType = "image/png";
                        objResource = Silverlight.Resources.Readers.GifEmbededResource.Create(objResource.Assembly,objResource.Resource);
                    }
                }
            }

            return objResource;
        }

    }
}
