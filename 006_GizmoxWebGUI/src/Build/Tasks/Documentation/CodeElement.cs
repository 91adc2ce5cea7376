using System;
using Gizmox.WebGUI.Common.Tokens;
using Gizmox.WebGUI.Common.Tokens.JS;
using System.Xml;
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
  /// <summary>
  /// A code element is a Abstract code base class that represnts a specific section of code in GUI code.
  /// </summary>
  public abstract class CodeElement
  {
    #region Members
    private string mstrName;
    private string mstrDescription;
    private int mintCodeLine = 0;
    /// <summary>
    /// Matches name="value" pairs with a letters-only name and a non-empty, quote-free value; for
    /// example, name="init" gives name "name" and value "init".
    /// </summary>
    static Regex mobjAttributeExp = new Regex("(?'name'[a-zA-Z]+)([=][\"])(?'value'[^\"]+)([\"])");
    #endregion
    #region Ctor

    protected CodeElement(string strName, int intCodeLine)
    {
      mintCodeLine = intCodeLine;
      mstrName = strName;
    }
    private void NewMethod(string strDefinition)
    {
      if (!string.IsNullOrEmpty(strDefinition))
      {
        ParseDefinition(strDefinition);
        // IndexOf returns -1 when there is no '>', so the start becomes 0 and the check below
        // always passes; the text then runs from the start.
        int intContentStart = strDefinition.IndexOf('>') + 1;
        if (intContentStart > -1)
        {
          // Content is the text between the first '>' and the next '<', or to the end if there is
          // no '<'.
          int intContentEnd = strDefinition.IndexOf('<', intContentStart);
          if (intContentEnd > -1)
          {
            Push(strDefinition.Substring(intContentStart, intContentEnd - intContentStart));
          }
          else
          {
            Push(strDefinition.Substring(intContentStart));
          }
        }
      }
    }

    /// <summary>
    /// Parses the definition.
    /// </summary>
    /// <param name="strDefinition">The STR definition.</param>
    private void ParseDefinition(string strDefinition)
    {
      MatchCollection objMatches = mobjAttributeExp.Matches(strDefinition);
      if (objMatches.Count > 0)
      {
        foreach (Match objMatch in objMatches)
        {
          Group objGroupName = objMatch.Groups["name"];
          if (objGroupName != null)
          {
            Group objGroupValue = objMatch.Groups["value"];
            if (objGroupValue!=null)
            {
              SetProperty(objGroupName.Value, objGroupValue.Value);
            }
          }
        }
      }
    }


    /// <summary>
    /// Does nothing by default; subclasses override it to take the attributes found in a
    /// definition.
    /// </summary>
    protected virtual void SetProperty(string strName, string strValue)
    {
    }

    #endregion


    #region Properties
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        return mstrName;
      }
      internal set
      {
        mstrName = value;
      }
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      get
      {
        return mstrDescription;
      }
      internal set
      {
        mstrDescription = value;
      }
    }

    /// <summary>
    /// Gets or sets the code line.
    /// </summary>
    /// <value>The code line.</value>
    public int CodeLine
    {
      get
      {
        return mintCodeLine;
      }
      protected set
      {
        mintCodeLine = value;
      }
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// These default hooks do nothing, so an element ignores pushed children and text unless a
    /// subclass overrides them.
    /// </summary>
    internal virtual void Push(CodeElement objCodeElement)
    {
 
    }
    internal virtual void Push(string strDefinition)
    {
 
    }
    internal virtual bool IsSupported(CodeElementPart enmPart)
    {
      return false;
    }
    /// <summary>
    /// Popping a summary child copies its value into this element's description; other children are
    /// ignored.
    /// </summary>
    internal virtual void Pop(CodeElement objCodeElement)
    {
      CodeSummary objSummary = objCodeElement as CodeSummary;
      if (objSummary!=null)
      {
        this.mstrDescription = objSummary.Value;
      }
    }
    #endregion
    #region Overriden Methods
    /// <summary>
    /// Retrieves a <see cref="T:System.String"/> representing the item in an easy-to-read format.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format("{0}:{1}", this.GetType().Name, Name);
    }
    #endregion
    internal virtual void Dump(XmlTextWriter objWriter)
    {
    }
  }
}
