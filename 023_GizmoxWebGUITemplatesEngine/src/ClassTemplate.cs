/*
 * Root template for a generated class. It has no owner, so Language and ClassName lookups made
 * anywhere in the owner chain end here. Saving writes the class's own file first. It then writes
 * the designer and resources files that subclasses supply through CreateDesigner and
 * CreateResources, using the same generator and resolver for all of them.
 */
using System;
using System.ComponentModel;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.ComponentModel.Design;
using Gizmox.WebGUI.Templates.Engine.Generators;

namespace Gizmox.WebGUI.Templates.Engine
{
  public abstract class ClassTemplate : CodeFileTempleate
  {
    #region Data Mmebers
    /// <summary>
    /// Default language code. It is used as the file extension and inside every template name, e.g.
    /// "WrapperTemplate.cs.template".
    /// </summary>
    private String mstrLanguage = "cs";

    private String mstrName;

    private String mstrNamespace;

    private DesignerTemplate mobjDesignerFile;

    private ResourcesTemplate mobjResourcesFile;
    #endregion
    #region Ctor
    /// <summary>
    /// Passes a null owner, which makes this the top of the chain.
    /// </summary>
    public ClassTemplate()
      : base(null)
    {
    }

    #endregion
    #region Properties

    public override String Language
    {
      get
      {
        return mstrLanguage;
      }
      set
      {
        mstrLanguage = value;
      }
    }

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

    private string GetSafeName(String strName)
    {
      return strName.Replace(" ", "_").Replace(".", "_");
    }

    /// <summary>
    /// When a child element reads ClassName, the lookup walks up the owner chain and ends at this
    /// value.
    /// </summary>
    public override String ClassName
    {
      get
      {
        return Name;
      }
    }

    /// <summary>
    /// Get the file name.
    /// </summary>
    public override String FileName
    {
      get
      {
        // Name "MyButton" with language "cs" gives "MyButton.cs".
        return String.Format("{0}.{1}", Name, Language);
      }
    }

    public String Namespace
    {
      get
      {
        return mstrNamespace;
      }
      set
      {
        mstrNamespace = value;
      }
    }

    /// <summary>
    /// Gets the designer template associated with this class template.
    /// </summary>
    public DesignerTemplate Designer
    {
      get
      {
        // A null result is not remembered, so CreateDesigner runs again on every access for as
        // long as it keeps returning null.
        if (mobjDesignerFile == null)
        {
          mobjDesignerFile = CreateDesigner();
        }

        return mobjDesignerFile;
      }
    }

    /// <summary>
    /// Creates the designer template.
    /// </summary>
    /// <returns></returns>
    protected virtual DesignerTemplate CreateDesigner()
    {
      return null;
    }

    /// <summary>
    /// Gets the resources file template associated with this template.
    /// </summary>
    public ResourcesTemplate Resources
    {
      get
      {
        if (mobjResourcesFile == null)
        {
          mobjResourcesFile = CreateResources();
        }

        return mobjResourcesFile;
      }
    }
		
    /// <summary>
    /// Create resources file associated with this template.
    /// </summary>
    /// <returns></returns>
    protected virtual ResourcesTemplate CreateResources()
    {
      return null;
    }

    /// <summary>
    /// The class file is written first, then the designer file, then the resources file. Each
    /// FileTemplate writes nothing when the resolver has no template for it.
    /// </summary>
    public override void Save(ITemplateGenerator objGenerator, 
                              ITemplateResolver objResolver)
    {
      // Save local.
      base.Save(objGenerator, objResolver);
			
      if (Designer != null)
      {
        Designer.Save(objGenerator, objResolver);
      }

      if (Resources != null)
      {
        Resources.Save(objGenerator, objResolver);
      }
    }


    #endregion
  }
}
