using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using System.Xml.Serialization;
using System.Security.Cryptography;

//==================================================================
//  Class:  ImageResource
//==================================================================
//	<summary>
//	The ImageResource class contains methods which write images to output
//  streams as PNG, making the palette's transparent color transparent.
//	</summary>
//	<remarks>
//	Supported classes and structures:  ImageResource
//	</remarks>
//==================================================================
namespace Gizmox.WebGUI.Server.Silverlight.Resources
{
    internal class ImageResource
    {
        #region Public Methods
        /// <summary>
        /// Writes the image at the given path to the output stream as PNG
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Imaging.ImageFormat WriteImage(string strPath, Stream objOutputStream)
        {
            // The bitmap is built from the file and handed on; only the non-seekable branch below
            // disposes it.
            return WriteImage(new Bitmap(strPath), objOutputStream);
        }

        /// <summary>
        /// Writes the image in the given stream to the output stream as PNG
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Imaging.ImageFormat WriteImage(Stream objStream, Stream objOutputStream)
        {
            return WriteImage(new Bitmap(objStream), objOutputStream);
        }

        /// <summary>
        /// Writes the bitmap to the output stream as PNG
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Imaging.ImageFormat WriteImage(Bitmap objBitmap, Stream objOutputStream)
        {
            Color cTransparentColor;
            // Only palette images can carry a transparent palette entry, so true-colour bitmaps
            // skip this step.
            if (objBitmap.Palette.Entries.Length > 0)
            {
                cTransparentColor = GetTransparentColor(objBitmap.Palette.Entries);
                if (cTransparentColor != Color.Empty)
                {
                    // Marks every pixel of that colour transparent, so the PNG keeps the
                    // transparency the palette held.
                    objBitmap.MakeTransparent(cTransparentColor);
                }
            }

            ImageFormat objImageFormat = ImageFormat.Png;

            // PNG encoding needs a seekable stream, so for a response stream it is built in memory
            // first and then copied.
            if (objOutputStream.CanSeek || objImageFormat != ImageFormat.Png)
            {
                objBitmap.Save(objOutputStream, objImageFormat);
            }
            else
            {
                MemoryStream objMemoryStream = new MemoryStream();
                objBitmap.Save(objMemoryStream, objImageFormat);
                objMemoryStream.WriteTo(objOutputStream);
                // The bitmap is disposed only on this branch; on the seekable branch the caller's
                // bitmap stays alive.
                objBitmap.Dispose();
            }
            return objImageFormat;
        }

        /// <summary>
        /// Gets image transparency color
        /// </summary>
        /// <returns></returns>
        private static Color GetTransparentColor(Color[] objColors)
        {
            // The first entry with zero alpha wins; later transparent entries are ignored.
            foreach (Color cColor in objColors)
            {
                if (cColor.A == 0)
                {
                    return cColor;
                }
            }
            return Color.Empty;
        }
        #endregion
    }
}
