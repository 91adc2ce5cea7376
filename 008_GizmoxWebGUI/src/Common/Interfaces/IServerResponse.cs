namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// The server side of a response.
    /// </summary>
    public interface IServerResponse
    {
        /// <summary>
        /// Replaces the response with an error report; the writer used is returned in objWriter.
        /// </summary>
        void WriteError(string strSource, string strMessage, ref IResponseWriter objWriter);
    }
}
