using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents the tab control of a ribbon bar.
	/// </summary>
	[TemplateTheme(new string[] { "RibbonBarTabControlStyle", "TabControlStyle" })]
	public class BindableRibbonBarTabControl : BindableTabControl
	{
		#region Overrides
		/// <summary>
		/// Creates a ribbon bar tab item.
		/// </summary>
		/// <returns>A new ribbon bar tab item.</returns>
		protected override BindableTabItem CreateTabItem()
		{
			// Overriding the factory makes every tab created by the base control a ribbon tab
			// item, so the ribbon tab styles apply to it.
			return new BindableRibbonBarTabItem();
		}
		#endregion
	}

	/// <summary>
	/// Represents a tab item of a ribbon bar.
	/// </summary>
	[TemplateTheme(new string[] { "RibbonBarTabItemStyle", "TabItemStyle" })]
	public class BindableRibbonBarTabItem : BindableTabItem
	{
	}
}
