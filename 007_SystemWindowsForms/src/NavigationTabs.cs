using System.Runtime;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Gizmox.WebGUI.Common;


namespace System.Windows.Forms
{
    /// <summary>
    /// The NavigationTabs gives you the ability to
    /// place several NavigationTab controls and switch
    /// those controls  at run time by showing and hiding
    /// one NavigationTab at a time at the same location.
    /// The different controls being switched onto this location
    /// are NavigationTab controls.
    /// A tab appears on the  with the text assigned to the
    /// Text property. multiline text is not supported.
    /// NavigationTab controls must be placed directly on the  control.
    /// When placed on a non-selected page, they will be made
    /// invisible when selecting a page. Any other control
    /// must be placed on NavigationTab controls.
    /// </summary>
    public class NavigationTabs : TabControl
    {
    }
}
