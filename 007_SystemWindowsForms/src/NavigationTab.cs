namespace System.Windows.Forms
{
    using Gizmox.WebGUI.Common;
    /// <summary>
    /// A NavigationTab control  must be placed on a NavigationTabs control.
    /// </summary>
    public class NavigationTab : TabPage
    {
    }
}
