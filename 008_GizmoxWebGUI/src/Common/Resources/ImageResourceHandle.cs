using System;

namespace Gizmox.WebGUI.Common.Resources
{
    /// <summary>
    /// A handle of an image file in the Images directory.
    /// </summary>
    [Serializable]
    public class ImageResourceHandle : ResourceHandle
    {
        public override string DirectoryCode
        {
            get
            {
                return "Images";
            }
        }
    }
}
