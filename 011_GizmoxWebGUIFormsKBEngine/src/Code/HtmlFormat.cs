/*
 * Highlights markup that FormatCode has already HTML-encoded. One expression finds comments, tag
 * names with their brackets, attribute names and quoted values, and MatchEval maps the matching
 * group to a CSS class.
 */
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Formats HTML and XML: comments, tag names, attribute names and values.
    /// </summary>
    public class HtmlFormat : SourceFormat
    {
        public HtmlFormat()
        {
            // The patterns look for &lt; and &gt; because the input is encoded first. Group 3
            // takes a name only when = follows it, as in the space-prefixed href in href="x".
            CodeRegex = new Regex(@"(&lt;!--.*?--&gt;)|(&lt;/?[\w:.-]+|/?&gt;)|(\s[\w:.-]+(?==))|(""[^""]*""|'[^']*')", RegexOptions.Singleline);
        }

        protected override string MatchEval(Match objMatch)
        {
            string strClass = objMatch.Groups[1].Success ? "rem" : objMatch.Groups[2].Success ? "html" : objMatch.Groups[3].Success ? "attr" : "str";
            return string.Format("<span class=\"{0}\">{1}</span>", strClass, objMatch.Value);
        }
    }
}
