using System.Collections.Generic;
using System.Xml;
using Gizmox.WebGUI.Common.Tokens;
using Gizmox.WebGUI.Common.Tokens.JS;
using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Xslt;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
  /// <summary>
  /// A code resourcefile  is a concreate code item class that represnts a view file of code in GUI code.
  /// </summary>
  public class CodeResourceFile : CodeFile
  {
    #region Ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="CodeResourceFile"/> class.
    /// </summary>
    /// <param name="objFile"></param>
    /// <param name="strExtension"></param>
    /// <param name="objConsole"></param>
    /// <param name="objStorage"></param>
    internal CodeResourceFile(object objFile, string strExtension, IReflectorConsole objConsole, IReflectorStorage objStorage)
      : base(objFile, strExtension, objConsole, objStorage)
    {
    }

    #endregion
    #region Overrides Methods

    protected override CodeMember[] LoadMembers(List<CodeMemberReference> objReferences)
    {
      // Resource files are never parsed, so they have no members.
      return new CodeMember[0];
    }

    public override CodeMember[] Members
    {
      get
      {
        // Returns a new empty array on every read, so the base lazy compile is never triggered.
        return new CodeMember[0];
      }
    }
    
    /// <summary>
    /// Gets or sets the references.
    /// </summary>
    /// <value>The references.</value>
    public override CodeMemberReference[] References
    {
      get
      {
        return new CodeMemberReference[0];
      }
    }

    public override int CodeLines
    {
      get
      {
        // Resource files always report zero lines and ignore sets, so their content is never
        // opened for counting.
        return 0;
      }
      protected set
      {
      }
    }

    /// <summary>
    /// Compiles this instance.
    /// </summary>
    /// <returns></returns>
    public override bool Compile()
    {
      return true;
    }

    internal override void Dump(XmlTextWriter objWriter)
    {
      // Written as an empty element holding only the name, with no line count, members or error.
      objWriter.WriteStartElement("resourcefile");
      objWriter.WriteAttributeString("name", this.Name);
      objWriter.WriteEndElement();
    }
    #endregion

  }
}
