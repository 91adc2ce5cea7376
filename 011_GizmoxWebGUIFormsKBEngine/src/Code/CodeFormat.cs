/*
 * Builds one regular expression that finds comments, strings, preprocessor lines and keywords, and
 * wraps each hit in a span whose CSS class names the kind. Subclasses supply the parts through
 * Keywords, Preprocessors, CommentRegEx, StringRegEx and CaseSensitive. The base constructor reads
 * all five, so overrides run before the subclass constructor body and should return fixed values.
 * SourceFormat.FormatCode then applies the expression and calls MatchEval once per hit.
 */
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// A formatter for programming languages: comments, strings, preprocessor lines and keywords.
    /// </summary>
    public abstract class CodeFormat : SourceFormat
    {
        protected CodeFormat()
        {
            // Spaces become alternation: "if else  for" gives \b(if|else|for)\b.
            string strKeywords = "\\b(" + Regex.Replace(Keywords.Trim(), @"\s+", "|") + ")\\b";
            // With no directives, (?!) never matches but keeps group 3 in place. Otherwise "#if
            // #else" gives (#if|#else)\b.*? up to the line end, so the whole directive line is one
            // match.
            string strPreprocessors = string.IsNullOrEmpty(Preprocessors) ? "(?!)" : "(" + Regex.Replace(Preprocessors.Trim(), @"\s+", "|") + ")\\b.*?(?=\r|\n|$)";
            // At each position the alternatives are tried left to right, so a keyword inside a
            // comment or string is swallowed by that match. MatchEval tests only groups 1 to 3, so
            // capture groups inside the directive or keyword parts do no harm. A capture group
            // inside CommentRegEx or StringRegEx would shift the numbers.
            CodeRegex = new Regex(string.Format("({0})|({1})|({2})|({3})", CommentRegEx, StringRegEx, strPreprocessors, strKeywords),
                RegexOptions.Singleline | (CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Gets the keywords, separated by spaces.
        /// </summary>
        protected abstract string Keywords { get; }

        /// <summary>
        /// Gets the preprocessor keywords, separated by spaces.
        /// </summary>
        protected virtual string Preprocessors
        {
            // An empty string selects the never-matching (?!) branch in the constructor.
            get { return string.Empty; }
        }

        protected abstract string CommentRegEx { get; }

        protected abstract string StringRegEx { get; }

        public virtual bool CaseSensitive
        {
            // TsqlFormat and VisualBasicFormat override this to false, which adds IgnoreCase.
            get { return true; }
        }

        protected override string MatchEval(Match objMatch)
        {
            // Group 1 gives rem, group 2 str, group 3 preproc, and anything else is a keyword
            // match, giving kwrd.
            string strClass = objMatch.Groups[1].Success ? "rem" : objMatch.Groups[2].Success ? "str" : objMatch.Groups[3].Success ? "preproc" : "kwrd";
            // Each line break inside a match closes and reopens the span. A multi-line block
            // comment therefore becomes one span per line, which keeps FormatCode's per-line alt
            // spans properly nested.
            return string.Format("<span class=\"{0}\">{1}</span>", strClass, objMatch.Value.Replace("\n", string.Format("</span>\n<span class=\"{0}\">", strClass)));
        }
    }
}
