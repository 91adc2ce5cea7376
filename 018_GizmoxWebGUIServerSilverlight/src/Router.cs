/*
 * Chooses the HTTP handler for each request type. It replaces the base router's handlers with
 * Silverlight variants for the preload page, file images, icons and data, localized strings,
 * types, skins and the manifest. Request and event calls still use the base handler but are
 * wrapped so that an exception is written back as an XML error element. Every other type goes to
 * the base router, and CreateContext makes each request use the Silverlight Context.
 */
using System;
using System.Web;
using System.Xml.XPath;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Server;


namespace Gizmox.WebGUI.Server.Silverlight
{
	/// <summary>
	/// Silverlight WebGUI Router 
	/// </summary>
	public class Router : global::Gizmox.WebGUI.Server.Router
	{
        /// <summary>
        /// Retrieves the requests http handler using the request type.
        /// </summary>
        /// <param name="objHttpContext">The http context httpContext.</param>
        /// <param name="objContext">The webgui context.</param>
        /// <param name="enmRequestType">Type of the request.</param>
        protected override System.Web.IHttpHandler GetHttpHandler(HttpContext objHttpContext, Server.Context objContext, RequestType enmRequestType)
        {
            IHttpHandler objHandler = null;

            switch (enmRequestType)
            {
                case RequestType.SilverlightPreload:
                    objHandler = new Preload(objContext);
                    break;
                case RequestType.Image:
                    // The folder is passed separately and its prefix is removed from the page
                    // name, e.g. page "Images.Logo.png" gives resource "Logo.png".
                    objHandler = new Gizmox.WebGUI.Server.Silverlight.Resources.FileResource(objContext, "Images", objContext.Request.Page.Replace("Images.", ""));
                    break;
                case RequestType.Icon:
                    objHandler = new Gizmox.WebGUI.Server.Silverlight.Resources.FileResource(objContext, "Icons", objContext.Request.Page.Replace("Icons.", ""));
                    break;
                case RequestType.Data:
                    objHandler = new Gizmox.WebGUI.Server.Silverlight.Resources.FileResource(objContext, "Data", objContext.Request.Page.Replace("Data.", ""));
                    break;
                case RequestType.LocalizedStrings:
                    // Localized strings are read from embedded assembly resources.
                    objHandler = new Gizmox.WebGUI.Server.Silverlight.Resources.AssemblyResource(objContext);
                    break;
                case RequestType.Type:
                    objHandler = new Gizmox.WebGUI.Server.Silverlight.Resources.TypeResource(objContext);
                    break;
                case RequestType.Skin:
                    objHandler = new Gizmox.WebGUI.Server.Silverlight.Resources.SkinResource(objContext);
                    break;
                case RequestType.SilverlightManifest:
                    objHandler = new Manifest(objContext);
                    break;
                case RequestType.Request:
                case RequestType.Event:
                    // The base handler is built first and then wrapped, so any exception from its
                    // ProcessRequest reaches SafeXmlHttpHandler.
                    objHandler = new SafeXmlHttpHandler(base.GetHttpHandler(objHttpContext, objContext, enmRequestType));
                    break;
                default:
                    objHandler = base.GetHttpHandler(objHttpContext, objContext, enmRequestType);
                    break;
            };

            return objHandler;
        }
		/// <summary>
		/// Creates the Silverlight context.
		/// </summary>
		/// <param name="objHttpContext"></param>
		override protected Server.Context CreateContext(HttpContext objHttpContext)
		{
			// With this context, variables such as "SilverlightXAP" and component method names
			// resolve through its overrides.
			return new Context(objHttpContext);
		}

    }
}
