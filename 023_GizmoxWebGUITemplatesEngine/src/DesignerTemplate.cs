/*
 * Designer companion file of a class template. Its name, namespace and file name come from the
 * owning class. Its template is looked up by the owning class's type rather than its own, e.g.
 * "WrapperTemplate.Designer.cs.template" in the owner's namespace.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using Gizmox.WebGUI.Templates.Engine.Generators;

namespace Gizmox.WebGUI.Templates.Engine
{
  public class DesignerTemplate : CodeFileTempleate
  {
    #region Ctor
    public DesignerTemplate(ClassTemplate objOwnerClass) : base(objOwnerClass)
    {
    }
    #endregion
		
    #region Properties
    /// <summary>
    /// Get the class template.
    /// </summary>
    public ClassTemplate Class
    {
      get
      {
        return Owner as ClassTemplate;
      }
    }

    /// <summary>
    /// Get the file name.
    /// </summary>
    public override String FileName
    {
      get
      {
        // Name "MyButton" with language "cs" gives "MyButton.Designer.cs".
        return String.Format("{0}.Designer.{1}", Name, Language);
      }
    }

		
    protected override String TemplateName
    {
      get
      {
        return String.Format("{0}.Designer.{1}.template", OwnerType.Name, Language);
      }
    }

    protected override String TemplateResourceName
    {
      get
      {
        return String.Format("{0}.{1}", OwnerType.Namespace, TemplateName);
      }
    }

    public String Name
    {
      get
      {
        // Class is Owner as ClassTemplate, so this requires the owner to be a ClassTemplate.
        return Class.Name;
      }
    }

    public String Namespace
    {
      get
      {
        return Class.Namespace;
      }
    }

    #endregion
  }
}
