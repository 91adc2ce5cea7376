using System;

namespace Gizmox.WebGUI.Common.Resources
{
    /// <summary>
    /// A handle of an icon file in the Icons directory.
    /// </summary>
    [Serializable]
    public class IconResourceHandle : ResourceHandle
    {
        public override string DirectoryCode
        {
            get
            {
                return "Icons";
            }
        }
    }
}
