/*
 * Editor for download elements; it only passes the element on to ResourceElementEditor's
 * constructor.
 */
using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    public class DownloadElementEditor : ResourceElementEditor
    {
        public DownloadElementEditor(DownloadElement objDownloadElement)
            : base(objDownloadElement)
        {
        }
    }
}
