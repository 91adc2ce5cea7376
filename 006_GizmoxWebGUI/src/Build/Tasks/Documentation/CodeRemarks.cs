/*
 * Holds the text of a remarks element under the fixed name "Remarks", gathering every string
 * pushed into it into Value, which starts empty.
 */
using Gizmox.WebGUI.Common.Tokens;
using Gizmox.WebGUI.Common.Tokens.JS;
namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
  /// <summary>
  /// Class representing the remarks code element.
  /// </summary>
  internal class CodeRemarks:CodeElement
  {
    #region Members
    private string mstrValue = string.Empty;
    #endregion

    #region Ctor
    internal CodeRemarks(string strDefinition, int intCodeLine)
      : base("Remarks", intCodeLine)
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <value>The value.</value>
    public string Value
    {
      get
      {
        return mstrValue;
      }
    }
    #endregion
    #region Internal Methods
    internal override void Push(string strDefinition)
    {
      // Appends with no separator, so pushing "a" then "b" gives "ab"; nothing here resets the
      // value.
      mstrValue += strDefinition;
    }
    #endregion
  }
}
