using System.Text;
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Turns source code into HTML: encodes it, marks the parts its regular expression finds and
    /// adds line numbers and alternate line shading when asked.
    /// </summary>
    public abstract class SourceFormat
    {
        #region Members

        private bool mblnLineNumbers = false;
        private bool mblnAlternate = false;
        private bool mblnEmbedStyleSheet = true;
        private Regex mobjCodeRegex = null;

        #endregion

        #region Properties

        public bool LineNumbers
        {
            get { return mblnLineNumbers; }
            set { mblnLineNumbers = value; }
        }

        public bool Alternate
        {
            get { return mblnAlternate; }
            set { mblnAlternate = value; }
        }

        public bool EmbedStyleSheet
        {
            get { return mblnEmbedStyleSheet; }
            set { mblnEmbedStyleSheet = value; }
        }

        /// <summary>
        /// Gets or sets the expression whose matches MatchEval marks up.
        /// </summary>
        protected Regex CodeRegex
        {
            get { return mobjCodeRegex; }
            set { mobjCodeRegex = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Formats the code as an HTML block.
        /// </summary>
        public string FormatCode(string strSource)
        {
            string strCode = (strSource ?? string.Empty).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\t", "    ");
            if (mobjCodeRegex != null)
            {
                // A line break is added for the match so that a comment on the last line ends.
                strCode = mobjCodeRegex.Replace(strCode + "\n", new MatchEvaluator(MatchEval));
                strCode = strCode.Substring(0, strCode.Length - 1);
            }

            StringBuilder objHtml = new StringBuilder();
            if (mblnEmbedStyleSheet)
            {
                objHtml.Append("<style type=\"text/css\">.csharpcode{font-family:Consolas,monospace;font-size:small;background:#fff}.csharpcode .rem{color:#008000}.csharpcode .kwrd{color:#0000ff}.csharpcode .str{color:#a31515}.csharpcode .preproc{color:#cc6633}.csharpcode .attr{color:#ff0000}.csharpcode .html{color:#800000}.csharpcode .lnum{color:#606060}.csharpcode .alt{background:#f4f4f4}</style>");
            }
            objHtml.Append("<pre class=\"csharpcode\">");
            string[] arrLines = strCode.Replace("\r\n", "\n").Split('\n');
            for (int intLine = 0; intLine < arrLines.Length; intLine++)
            {
                bool blnAlternateLine = mblnAlternate && (intLine % 2 == 1);
                if (blnAlternateLine)
                {
                    objHtml.Append("<span class=\"alt\">");
                }
                if (mblnLineNumbers)
                {
                    objHtml.AppendFormat("<span class=\"lnum\">{0,4}:  </span>", intLine + 1);
                }
                objHtml.Append(arrLines[intLine]);
                if (blnAlternateLine)
                {
                    objHtml.Append("</span>");
                }
                objHtml.Append("\n");
            }
            objHtml.Append("</pre>");
            return objHtml.ToString();
        }

        /// <summary>
        /// Returns the HTML of one match of CodeRegex.
        /// </summary>
        protected abstract string MatchEval(Match objMatch);

        #endregion
    }
}
