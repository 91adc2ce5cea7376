using System;
using Microsoft.Win32;

namespace Gizmox.WebGUI.Templates.Engine.Resolvers
{
  public class RegisteredDirectoryResolver : DirectoryResolver
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RegisteredDirectoryResolver"/> class.
    /// </summary>
    /// <param name="strKey">The registry key.</param>
    public RegisteredDirectoryResolver(String strKey) :
      base(GetTemplatesPath(strKey))
    {
    }

    /// <summary>
    /// Get the templates path for the registry key from.
    /// </summary>
    /// <param name="strKey">The registry key.</param>
    /// <returns>The path as string.</returns>
    private static String GetTemplatesPath(String strKey)
    {
      // Reads the key's default value. A missing key makes OpenSubKey return null, and the call
      // then throws.
      return (String)Registry.LocalMachine.OpenSubKey(strKey).GetValue("");
    }
  }
}
