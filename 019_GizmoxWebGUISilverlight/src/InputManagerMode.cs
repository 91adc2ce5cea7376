namespace Gizmox.WebGUI.Silverlight
{
    /// <summary>
    /// Input manager mode.
    /// </summary>
    public enum InputManagerMode
    {
        /// <summary>
        /// Values start at 1, so default(InputManagerMode) is 0 and is not a named member.
        /// </summary>
        None = 1,
        Click = 2
    }
}
