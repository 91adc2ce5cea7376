/*
 * Gives image elements the resource editor unchanged; it only narrows the constructor argument to
 * ImageElement.
 */
using Gizmox.WebGUI.Forms.KB.Engine.Data.Elements;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    public class ImageElementEditor : ResourceElementEditor
    {
        public ImageElementEditor(ImageElement objImageElement)
            : base(objImageElement)
        {

        }
    }
}
