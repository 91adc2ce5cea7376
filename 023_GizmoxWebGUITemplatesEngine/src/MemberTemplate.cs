/*
 * Base for members of a code file, such as fields, properties and methods. Each member renders
 * through a sub-template whose name is spliced into its owner's template name and found in the
 * owner type's namespace. It carries the name, type, summary and refactored name that templates
 * output.
 */
using System;
using System.Reflection;
using Gizmox.WebGUI.Templates.Engine.Resolvers;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class MemberTemplate : CodeElementTemplate
  {
    #region DataMembers
    
    private string mstrMemberTemplateName = null;

    private string mstrRefactoredName;
    private string mstrType;
    private string mstrName;
    private string mstrSummary;

    /// <summary>
    /// The reflected member this template stands for. The derived Name setters pass it on to
    /// compute RefactoredName, and the short constructor leaves it null.
    /// </summary>
    protected MemberInfo mobjMemberInfo = null;
    #endregion

    #region Ctor

    public MemberTemplate(CodeFileTempleate objOwner)
      : base(objOwner)
    {
      // Every occurrence of "Template" is removed, so MethodTemplate maps to "Method" and, under a
      // WrapperTemplate owner in "cs", to "WrapperTemplate.Method.cs.template".
      this.mstrMemberTemplateName = GetType().Name.Replace("Template", "");
    }

    public MemberTemplate(CodeFileTempleate objOwner, string strMemberTemplateName, MemberInfo objMemberInfo)
      : base(objOwner)
    {
      this.mstrMemberTemplateName = strMemberTemplateName;
      this.mobjMemberInfo = objMemberInfo;
    }
    #endregion

    #region Properties
    public virtual string Name
    {
      get
      {
        return mstrName;
      }
      set
      {
        mstrName = value;
      }
    }
		
    public string RefactoredName
    {
      get
      {
        return mstrRefactoredName;
      }
      set
      {
        mstrRefactoredName = value;
      }
    }

    public string Type
    {
      get
      {
        return mstrType;
      }
      set
      {
        mstrType = value;
      }
    }

    public string Summary
    {
      get
      {
        return mstrSummary;
      }
      set
      {
        mstrSummary = value;
      }
    }
    #endregion

    #region Internal Template Properties

    protected override string TemplateResourceName
    {
      get
      {
        return String.Format("{0}.{1}", this.OwnerType.Namespace, TemplateName);
      }
    }

    protected override string TemplateName
    {
      get
      {
        return Owner.GetSubTemplateName(this.MemberTemplateName);
      }
    }
		
    protected virtual String MemberTemplateName
    {
      get
      {
        return mstrMemberTemplateName;
      }
    }

    #endregion
  }
}
