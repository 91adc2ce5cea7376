using System.Web;

using Gizmox.WebGUI.Server.Resources.Readers;
using Gizmox.WebGUI.Server.Resources;
using Gizmox.WebGUI.Common.Resources;
using System.Drawing;
using System.Drawing.Imaging;

//==================================================================
//  Class:  TypeResource
//========================================================================
//	<summary>
//	The TypeResource class containers methods which handle requests of srever
//  resources needed by the client.
//	</summary>
//	<remarks>
//	Supported classes and structures:  TypeResource
//	</remarks>
//==================================================================
namespace Gizmox.WebGUI.Server.Silverlight.Resources
{
    public class TypeResource : global::Gizmox.WebGUI.Server.Resources.TypeResource
    {
        #region Constructors
        /// <summary>
        /// C'tor
        /// </summary>
        internal TypeResource(Server.Context objContext)
            : base(objContext)
        {
        }
        #endregion

        /// <summary>
        /// Saves the Resource to the HttpResponse.OutputStream as JPEG.
        /// </summary>
        /// <param name="objHttpContext"></param>
        protected override void SaveResource(HttpContext objHttpContext, object objResource)
        {
            // Throws when the resource is not an Image.
            System.Drawing.Image image = ((Image)objResource);
            // JPEG drops any alpha channel the image carries.
            objHttpContext.Response.ContentType = "image/jpeg";
            image.Save(objHttpContext.Response.OutputStream, ImageFormat.Jpeg);
        }
    }
}
