using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// The server services of a context.
    /// </summary>
    public interface IServer
    {
        /// <summary>
        /// Maps a virtual path to a physical path.
        /// </summary>
        string MapPath(string strPath);

        /// <summary>
        /// Gets the physical path of a configured directory (WebGUI/Directories), or an empty
        /// string when none is set.
        /// </summary>
        string GetDirectory(string strCode);

        /// <summary>
        /// Gets the URL the site serves a resource under: its file in its configured directory.
        /// </summary>
        string GetResourceUrl(ResourceHandle objHandle);
    }
}
