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
    }
}
