/*
 * Highlights T-SQL by supplying keywords, comment and string patterns to CodeFormat. It turns off
 * case sensitivity so that keywords match in any case. It has no preprocessor list, so that group
 * never matches.
 */
namespace Gizmox.WebGUI.Forms.KB.Engine.Code
{
    /// <summary>
    /// Formats T-SQL code.
    /// </summary>
    public class TsqlFormat : CodeFormat
    {
        protected override string Keywords
        {
            get
            {
                return "add all alter and any as asc begin between by cascade case check close commit constraint create cross cursor declare default delete desc distinct drop else end exec execute exists fetch foreign from full function go grant group having if in index inner insert into is join key left like not null of on open or order outer primary procedure references return right rollback select set table then top transaction trigger union unique update values view when where while with";
            }
        }

        protected override string CommentRegEx
        {
            get { return @"/\*.*?\*/|--.*?(?=\r|\n|$)"; }
        }

        protected override string StringRegEx
        {
            // A doubled quote, as in 'it''s', gives the adjacent matches 'it' and 's', so the
            // whole literal is still marked; the lone '' alternative covers an empty literal.
            get { return @"''|'.*?'"; }
        }

        public override bool CaseSensitive
        {
            // With IgnoreCase, SELECT, Select and select are all marked even though the list is
            // lower case.
            get { return false; }
        }
    }
}
