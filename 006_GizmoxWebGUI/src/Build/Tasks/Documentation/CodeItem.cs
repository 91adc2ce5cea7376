using System;
using Gizmox.WebGUI.Common.Tokens;
using Gizmox.WebGUI.Common.Tokens.JS;
using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Xslt;

namespace Gizmox.WebGUI.Build.Tasks.Documentation

{
  /// <summary>
  /// A code item is a Abstract code base class that represnts a specific line of code in GUI code.
  /// </summary>
  public abstract class CodeItem
  {

    #region Members

    private readonly object mobjItem;
    private readonly IReflectorConsole mobjConsole;
    private readonly IReflectorStorage mobjStorage;
    /// <summary>
    /// -1 marks the line count as not yet computed; any other value, including 0, is treated as
    /// cached and returned as is.
    /// </summary>
    private int mintCodeLines = -1;

    #endregion

    #region Ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="CodeItem"/> class.
    /// </summary>
    /// <param name="objItem">The obj item.</param>
    /// <param name="objConsole">The obj console.</param>
    /// <param name="objStorage">The obj storage.</param>
    protected CodeItem(object objItem, IReflectorConsole objConsole, IReflectorStorage objStorage)
    {
      mobjItem = objItem;
      mobjConsole = objConsole;
      mobjStorage = objStorage;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the console.
    /// </summary>
    /// <value>The console.</value>
    internal IReflectorConsole Console
    {
      get
      {
        return mobjConsole;
      }
    }

    /// <summary>
    /// Gets or sets the storage.
    /// </summary>
    /// <value>The storage.</value>
    internal IReflectorStorage Storage
    {
      get
      {
        return mobjStorage;
      }
    }
    
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        return Storage.GetFileName(mobjItem);
      }
    }

    /// <summary>
    /// Gets or sets the full path.
    /// </summary>
    /// <value>The full path.</value>
    public string FullPath
    {
      get
      {
        return Storage.GetFullPath(mobjItem);
      }
    }

    /// <summary>
    /// Gets or sets the item.
    /// </summary>
    /// <value>The item.</value>
    protected object Item
    {
      get
      {
        return mobjItem;
      }
    }

    /// <summary>
    /// Gets or sets the code lines.
    /// </summary>
    /// <value>The code lines.</value>
    public virtual int CodeLines
    {
      get
      {
        // Counts lines on first read only, so for a file the stream is opened once no matter how
        // often CodeLines is read.
        if (mintCodeLines == -1)
        {
          mintCodeLines = GetCodeLines();
        }
        return mintCodeLines;
      }
      protected set
      {
        mintCodeLines = value;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets the code lines.
    /// </summary>
    /// <returns></returns>
    protected virtual int GetCodeLines()
    {
      // The base item has no source to count, so it reports zero lines.
      return 0;
    }

    /// <summary>
    /// Compiles this instance.
    /// </summary>
    /// <returns></returns>
    public virtual bool Compile()
    {
      // The base item has nothing to parse and always reports success.
      return true;
    }

    #endregion
  }
}
