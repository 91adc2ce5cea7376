/*
 * Represents a named code member as a CSS class selector, with a .css extension and its name
 * dotted ahead of the inherited code.
 */
namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    public class CodeClass : CodeMember
    {

        #region Constructors

        public CodeClass(string strName, int intCodeLine) : base(strName, intCodeLine)
        {
        }

        #endregion Constructors

        #region Properties

        internal override string Extension
        {
            get { return ".css"; }
        }

        internal override string FullCode
        {
            // For name Header, yields .Header, a newline, then the base code.
            get { return string.Format(".{0}\n{1}", this.Name, base.FullCode); }
        }

        #endregion Properties
    }
}
