using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a group box hosted in a ribbon bar.
	/// </summary>
	[TemplateTheme(new string[] { "RibbonBarGroupBoxStyle", "GroupBoxStyle" })]
	public class BindableRibbonBarGroupBox : BindableGroupBox
	{
		#region Ctor
		/// <summary>
		/// Initializes a new instance of the BindableRibbonBarGroupBox class.
		/// </summary>
		public BindableRibbonBarGroupBox()
		{
			// Without this key the control would take the group box's default style and not its
			// own template.
			this.DefaultStyleKey = typeof(BindableRibbonBarGroupBox);
		}
		#endregion
	}
}
