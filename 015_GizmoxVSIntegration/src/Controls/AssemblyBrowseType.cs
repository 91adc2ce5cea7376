namespace Gizmox.VSIntegration.Controls
{
    /// <summary>
    /// The kind of assembly an AssemblyBrowseDialog picks.
    /// </summary>
    public enum AssemblyBrowseType
    {
        StandardTheme,
        SilverlightTheme
    }
}
