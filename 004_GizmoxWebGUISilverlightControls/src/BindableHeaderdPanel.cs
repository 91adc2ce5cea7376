#define Framework3

using Gizmox.WebGUI.Silverlight.Common;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// An enhanced HeaderdGroupBox that supports WinForms databindings 
	/// </summary>
	[TemplateTheme(new[] { "HeaderdPanelStyle" })]
	public class BindableHeaderdPanel : BindableGroupBox
	{
		#region Ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableHeaderdPanel"/> class.
		/// </summary>
		public BindableHeaderdPanel()
		{
			// Setting DefaultStyleKey to this type makes the theme look up the style keyed by
			// BindableHeaderdPanel rather than the base group box style.
			this.DefaultStyleKey = typeof(BindableHeaderdPanel);
		}

		#endregion
	}
}
