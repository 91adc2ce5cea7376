/*
 * Element that becomes its own output file. Save first asks the resolver whether its template
 * exists. Only then does the generator create the file named by FileName, and the template is
 * rendered into it.
 */
using System;
using System.IO;
using System.Reflection.Emit;
using Gizmox.WebGUI.Templates.Engine.Resolvers;
using System.ComponentModel.Design;
using Gizmox.WebGUI.Templates.Engine.Generators;

namespace Gizmox.WebGUI.Templates.Engine
{
  public abstract class FileTemplate : CodeElementTemplate
  {
    public abstract String FileName
    {
      get;
    }

    public FileTemplate(CodeElementTemplate objOwner)
      : base(objOwner)
    {
    }

    public override void Save(ITemplateGenerator objGenerator, 
                              ITemplateResolver objResolver)
    {
      // Save local.
      base.Save(objGenerator, objResolver);

      if (objResolver.TemplateExists(TemplateResourceName))
      {
        // A null writer from the generator skips rendering. Otherwise the writer is flushed and
        // closed here.
        TextWriter objOutput = objGenerator.CreateFile(FileName);

        if (objOutput != null)
        {
          Save(objOutput, objResolver);
          objOutput.Flush();
          objOutput.Close();
        }
      }
    }

    
  }
}
