/*
 * Supplies the C# word lists that its CLikeFormat base turns into highlighting; the class holds no
 * state and only answers two properties with fixed space-separated strings.
 */
namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Formats C# code.
    /// </summary>
    public class CSharpFormat : CLikeFormat
    {
        protected override string Keywords
        {
            get
            {
                // One entry per word, split on whitespace; contextual words such as get, set,
                // value, var, partial, where and yield are in the list too.
                return "abstract as base bool break byte case catch char checked class const continue decimal default delegate do double else enum event explicit extern false finally fixed float for foreach get goto if implicit in int interface internal is lock long namespace new null object operator out override params partial private protected public readonly ref return sbyte sealed set short sizeof stackalloc static string struct switch this throw true try typeof uint ulong unchecked unsafe ushort using value var virtual void volatile where while yield";
            }
        }

        protected override string Preprocessors
        {
            // Each directive keeps its leading #.
            get { return "#if #else #elif #endif #define #undef #warning #error #line #region #endregion #pragma"; }
        }
    }
}
