using System;
using System.ComponentModel.Design;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Generators;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
namespace Gizmox.WebGUI.Templates.Engine
{
  public class ResourcesTemplate : FileTemplate
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ResourcesTemplate"/> class.
    /// </summary>
    /// <param name="objOwnerClass">The obj owner class.</param>
    public ResourcesTemplate(ClassTemplate objOwnerClass): base(objOwnerClass)
    {
    }

    /// <summary>
    /// Gets the class template.
    /// </summary>
    public ClassTemplate Class
    {
      get
      {
        return Owner as ClassTemplate;
      }
    }

    /// <summary>
    /// Gets the file name.
    /// </summary>
    /// <value></value>
    public override String FileName
    {
      get
      {
        return String.Format("{0}.resx", ClassName);
      }
    }
		
    /// <summary>
    /// Gets the name of the template.
    /// </summary>
    /// <value></value>
    protected override String TemplateName
    {
      get
      {
        // For example a ResourcesTemplate gives "ResourcesTemplate.resx". The language is not part
        // of the name, and the name is prefixed with the type namespace.
        return String.Format("{0}.resx", GetType().Name);
      }
    }
  }
}
