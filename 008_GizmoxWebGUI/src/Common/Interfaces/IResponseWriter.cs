namespace Gizmox.WebGUI.Common.Interfaces
{
    /// <summary>
    /// Writes text to the response.
    /// </summary>
    public interface IResponseWriter
    {
        /// <summary>
        /// Writes the text.
        /// </summary>
        void Write(string strText);
    }
}
