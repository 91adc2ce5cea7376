using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// The BindableHeaderedPanel class represent a Bindable version for the HeaderedPanel element.
	/// </summary>
	[TemplateTheme(new string[] { "HeaderedPanelStyle" })]
	public partial class BindableHeaderedPanel : BindableGroupBox
	{
		#region Ctor

		/// <summary>
		/// Creates a new instance of the HeaderedPanel class.
		/// </summary>
		public BindableHeaderedPanel()
		{
			this.DefaultStyleKey = typeof(BindableHeaderedPanel);
		}
		#endregion Ctor

		#region Protected Methods
		/// <summary>
		/// Applies the header bindings.
		/// </summary>
		protected override void ApplyHeaderBindings()
		{
			// The delegate must be set before the header is built, because the header's content
			// binds to the delegate's Content.
			BindingManager.SetDelegate(this, typeof(BindableHeaderedPanelDelegate));
			BindableHeaderedPanelHeader oBindableHeaderedPanelHeader = new BindableHeaderedPanelHeader();
			// Both bindings resolve against the panel's data context: Text for the header, the
			// delegate's Content for the body.
			oBindableHeaderedPanelHeader.SetBinding(BindableHeaderedPanelHeader.HeaderProperty, new Binding("Text"));
			oBindableHeaderedPanelHeader.SetBinding(BindableHeaderedPanelHeader.ContentProperty, new Binding("Delegate.Content"));
			this.Header = oBindableHeaderedPanelHeader;
		} 
		#endregion
	}
}
