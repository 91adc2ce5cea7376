/*
 * Gives its CLikeFormat base the JavaScript keyword list; nothing else is overridden.
 */
namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Formats JavaScript code.
    /// </summary>
    public class JavaScriptFormat : CLikeFormat
    {
        protected override string Keywords
        {
            get
            {
                // The words are space separated and written in lower case.
                return "break case catch const continue default delete do else false finally for function if in instanceof let new null return switch this throw true try typeof var void while with";
            }
        }
    }
}
