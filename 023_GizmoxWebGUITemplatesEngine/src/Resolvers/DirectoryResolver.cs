using System;
using System.IO;

namespace Gizmox.WebGUI.Templates.Engine.Resolvers
{
  /// <summary>
  /// Resolves template names to files in one directory.
  /// </summary>
  public class DirectoryResolver : ITemplateResolver
  {
    /// <summary>
    /// Holds templates dir.
    /// </summary>
    private String mstrDirectory = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="DirectoryResolver"/> class.
    /// </summary>
    /// <param name="strDirectory">The templates directory.</param>
    public DirectoryResolver(String strDirectory)
    {
      // Copy data.
      mstrDirectory = strDirectory;
    }

    public TextReader GetTemplate(string strTemplateName)
    {
      String strFileName = Path.Combine(mstrDirectory, strTemplateName);

      // Returns null when the file is missing. The caller owns the reader and must close it.
      if (File.Exists(strFileName))
      {
        return File.OpenText(strFileName);
      }

      return null;
    }

    public bool TemplateExists(string strTemplateName)
    {
      return File.Exists(Path.Combine(mstrDirectory, strTemplateName));
    }
  }
}
