namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Represents a C like code formatter
    /// </summary>
    public abstract class CLikeFormat : CodeFormat
    {
        #region Properties

        /// <summary>
        /// Gets the comment regular expression
        /// </summary>
        protected override string CommentRegEx
        {
            get
            {
                // Block comments match lazily up to the first closing marker. Line comments stop
                // before the line break, which stays outside the match.
                return @"/\*.*?\*/|//.*?(?=\r|\n)";
            }
        }

        /// <summary>
        /// Gets the string regular expression
        /// </summary>
        protected override string StringRegEx
        {
            get
            {
                // The empty-literal alternatives come before the general ones, and an optional @
                // prefix covers verbatim strings.
                return @"@?""""|@?"".*?(?!\\).""|''|'.*?(?!\\).'";
            }
        }

        #endregion Properties
    }
}
