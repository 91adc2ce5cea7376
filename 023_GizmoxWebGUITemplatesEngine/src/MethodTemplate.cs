/*
 * Method member template. Setting Name also computes RefactoredName from the reflected method and
 * the language. The parameter list is exposed as declaration-code and calling-code strings for
 * template tokens.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class MethodTemplate : MemberTemplate
  {
    #region DataMembers

    /// <summary>
    /// Empty by default. WrapperTemplate sets "Overloads " for "vb" methods whose name exists only
    /// in an ancestor.
    /// </summary>
    private string mstrModifiers = "";
    private ParameterTemplates mobjArguments = null;
    #endregion

    #region Ctor

    public MethodTemplate(CodeFileTempleate objOwner)
      : base(objOwner)
    {}

    public MethodTemplate(CodeFileTempleate objOwner, string strSubTemplateName, MemberInfo obMemberInfo)
      : base(objOwner, strSubTemplateName, obMemberInfo)
    {}

    #endregion
    #region Properties

    public override string Name
    {
      get
      {
        return base.Name;
      }
      set
      {
        base.Name = value;
        // Language comes through the owner chain, so the owner's language must be set before Name
        // for the refactored name to match it.
        RefactoredName = TemplateUtils.GetRefactoredMethodName(this.mobjMemberInfo as MethodInfo, Language);
      }
    }
		
    public string Modifiers
    {
      get
      {
        return mstrModifiers;
      }
      set
      {
        mstrModifiers = value;
      }
    }
		
    public ParameterTemplates Parameters
    {
      get
      {
        if(this.mobjArguments==null)
        {
          this.mobjArguments = new ParameterTemplates();
        }
        return mobjArguments;
      }
    }

		#region Internal Template Properties

    public String ParametersDeclarationCode
    {
      get
      {
        return Parameters.GetDeclarationCode();
      }
    }

    public String ParametersCallingCode
    {
      get
      {
        return Parameters.GetCallingnCode();
      }
    }

    #endregion

  	#endregion
  }
}
