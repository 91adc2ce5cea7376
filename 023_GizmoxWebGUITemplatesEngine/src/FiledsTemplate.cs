/*
 * Field member template and its keyed collection. With the short constructor, the sub-template
 * name is the type name minus "Template", i.e. "Filed", spliced into the owner's template name.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.ComponentModel.Design;
using Gizmox.WebGUI.Templates.Engine.Generators;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class FiledTemplate : MemberTemplate
  {
    public FiledTemplate(CodeFileTempleate objOwner)
      : base(objOwner)
    {
    }

    public FiledTemplate(CodeFileTempleate objOwner,
                          String strSubTemplateName,
                          MemberInfo obMemberInfo)
      : base(objOwner, strSubTemplateName, obMemberInfo)
    {
    }
  }

  /// <summary>
  /// Holds the field member templates of a code file.
  /// </summary>
  public class FiledTemplates : CodeElements<FiledTemplate>
  {
  }
}
