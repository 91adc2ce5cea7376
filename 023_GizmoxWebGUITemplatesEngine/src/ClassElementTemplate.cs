/*
 * Represents a nested class-level element that is rendered through a sub-template of its owner.
 * The constructor stores the sub-template name, and TemplateName asks the owner to splice that
 * name into the owner's own template name. TemplateResourceName then prefixes the owner type's
 * namespace, so the resource is resolved beside the owner's template.
 */
using System;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.ComponentModel.Design;
using Gizmox.WebGUI.Templates.Engine.Generators;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class ClassElementTemplate : CodeElementTemplate
  {
    #region Data Fields
    private String mstrClassTemplateName = null;

    private String mstrName;
    #endregion

    #region Ctor

    public ClassElementTemplate(CodeElementTemplate objOwner,
                                String strClassTemplateName)
      : base(objOwner)
    {
      mstrClassTemplateName = strClassTemplateName;
    }

    #endregion

    #region Properties
    public String Name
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
        // Example: an owner WrapperTemplate in "cs" with "ProxyClass" gives
        // "WrapperTemplate.ProxyClass.cs.template".
        return Owner.GetSubTemplateName(mstrClassTemplateName);
      }
    }
    #endregion
  }
}
