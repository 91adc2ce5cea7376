using System;

namespace Gizmox.WebGUI.Common.Resources
{
    /// <summary>
    /// A handle of a resource (image, icon, file) that the client requests from the server.
    /// </summary>
    [Serializable]
    public abstract class ResourceHandle
    {
    }
}
