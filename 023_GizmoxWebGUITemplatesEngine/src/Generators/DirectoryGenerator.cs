using System;
using System.IO;
using System.ComponentModel.Design;
using System.Security.Permissions;

namespace Gizmox.WebGUI.Templates.Engine.Generators
{
  public class DirectoryGenerator : ITemplateGenerator
  {
    /// <summary>
    /// Holds temp dir.
    /// </summary>
    private String mstrDirectory = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="DirectoryGenerator"/> class.
    /// </summary>
    public DirectoryGenerator(String strDirectory)
    {
      // Copy data.
      mstrDirectory = strDirectory;
    }

    /// <summary>
    /// Gets the name of the temp directory.
    /// </summary>
    /// <value>The name of the temp directory.</value>
    public String TempDir
    {
      get { return mstrDirectory; }
    }

    /// <summary>
    /// Any existing file is replaced. The caller must close the returned writer.
    /// </summary>
    public TextWriter CreateFile(String strFileName)
    {
      String strFile = Path.Combine(mstrDirectory, strFileName);

      if (File.Exists(strFile))
      {
        File.Delete(strFile);
      }

      return File.CreateText(strFile);
    }

  }
}
