/*
 * Base for templates that produce a whole file and carry member collections of fields, properties
 * and methods. Each collection is created empty on first access and then kept. A template token
 * naming one of these collections renders every member through that member's own sub-template.
 */
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.ComponentModel.Design;
using Gizmox.WebGUI.Templates.Engine.Generators;

namespace Gizmox.WebGUI.Templates.Engine
{
  public abstract class CodeFileTempleate : FileTemplate
  {
    #region Data Members
    private MethodTemplates mobjMethods = null;
    private PropertyTemplates mobjProperties = null;
    private FiledTemplates mobjFields = null;
    #endregion

    #region Ctor
    	
    public CodeFileTempleate(CodeElementTemplate objOwner) : base(objOwner)
    {
    }
		
    #endregion
		
    #region Properties
    
    public FiledTemplates Fields
    {
      get
      {
        // Because creation is lazy, every access returns the same instance, so items added to it
        // are rendered later.
        if (this.mobjFields == null)
        {
          this.mobjFields = new FiledTemplates();
        }
        return mobjFields;
      }
    }

    public PropertyTemplates Properties
    {
      get
      {
        if (this.mobjProperties == null)
        {
          this.mobjProperties = new PropertyTemplates();
        }
        return mobjProperties;
      }
    }

    public MethodTemplates Methods
    {
      get
      {
        if (this.mobjMethods == null)
        {
          this.mobjMethods = new MethodTemplates();
        }
        return mobjMethods;
      }
    }


    #endregion
  }
}
