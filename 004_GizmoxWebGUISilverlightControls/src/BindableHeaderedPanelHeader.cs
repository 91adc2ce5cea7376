using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents the header for the Bindable headered Panel.
	/// </summary>
	[TemplateTheme(new string[] { "HeaderedPanelHeaderStyle" })]
	public class BindableHeaderedPanelHeader : BindableHeaderedContentControl
	{
		#region Ctor
		/// <summary>
		/// Initialized a new instannce of the BindableHeaderedPanelHeader class.
		/// </summary>
		public BindableHeaderedPanelHeader()
		{
			// Without this key the header would take its base control's default style and not its
			// own template.
			this.DefaultStyleKey = typeof(BindableHeaderedPanelHeader);
		} 
		#endregion
	}
}
