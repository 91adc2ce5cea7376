using System;
using System.IO;
using System.Reflection;
using System.Resources;


using Gizmox.WebGUI.Server.Resources.Readers;
using Gizmox.WebGUI.Server;
using Gizmox.WebGUI.Server.Resources;

//==================================================================
//  Class:  GifEmbededResource
//========================================================================
//	<summary>
//	The GifEmbededResource class reads a gif embeded resource and writes
//  it as PNG.
//	</summary>
//	<remarks>
//	Supported classes and structures:  GifEmbededResource
//	</remarks>
//==================================================================
namespace Gizmox.WebGUI.Server.Silverlight.Resources.Readers
{
    /// <summary>
    /// Represents a stream of a gif embeded resource.
    /// </summary>
    public class GifEmbededResource : EmbededResource
    {
        private GifEmbededResource(Assembly objAssembly, string strResource)
            : base(objAssembly, strResource)
        {
        }

        public static new GifEmbededResource Create(Assembly objAssembly, string strResource)
        {
            // The simple assembly name plus a dot, e.g. "Gizmox.WebGUI.Forms." from a full name
            // that goes on with ", Version=...".
            string strAssembly = objAssembly.FullName.Split(',')[0] + ".";

            // Only a leading assembly-name prefix is removed; other names pass through unchanged.
            if (strResource.StartsWith(strAssembly))
            {
                strResource = strResource.Substring(strAssembly.Length);
            }
            return new GifEmbededResource(objAssembly, strResource);
        }

        public override Stream ToStream()
        {
            MemoryStream objMemoryStream = new MemoryStream();
            // The memory stream is returned positioned at its start.
            ImageResource.WriteImage(base.ToStream(), objMemoryStream);
            objMemoryStream.Position = 0;
            return objMemoryStream;
        }

        public override void WriteToStream(Stream objOutputStream)
        {
            // Converts straight into the output stream, with no memory copy of the PNG.
            ImageResource.WriteImage(base.ToStream(), objOutputStream);
        }
    }
}
