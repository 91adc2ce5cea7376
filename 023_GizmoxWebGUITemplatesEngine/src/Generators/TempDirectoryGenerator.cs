using System;
using System.IO;
using System.ComponentModel.Design;
using System.Security.Permissions;

namespace Gizmox.WebGUI.Templates.Engine.Generators
{
  public class TempDirectoryGenerator : DirectoryGenerator, IDisposable
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TempDirectoryGenerator"/> class.
    /// </summary>
    public TempDirectoryGenerator() : base(GetTempPath())
    {
    }

    private static String GetTempPath()
    {
      // Obtain temp path.
      String objResult = Path.GetTempPath();
      // Obtain temp directory path.
      String strFullPath = Path.Combine(objResult, Guid.NewGuid().ToString());

      Directory.CreateDirectory(strFullPath);
      return strFullPath;
    }

    #region IDisposable Members

    /// <summary>
    /// Deletes the whole directory and everything generated in it. Failures, for example from files
    /// still open, are ignored.
    /// </summary>
    public void Dispose()
    {
      try
      {
        Directory.Delete(this.TempDir, true);
      }
      catch (Exception)
      {}
    }

    #endregion
  }
}
