using System.Windows;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;


namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a simple hyperlink text control.
	/// </summary>	
	[TemplateTheme("LinkLabelStyle")]
	public class BindableLinkLabel : BindableLabel
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of the BindableLinkLabel class
		/// </summary>
		public BindableLinkLabel()
			: base()
		{			
		}
		#endregion
				
		#region Functions
		protected override void ApplyDefaultStyleKey()
		{
			// Points the label at the link style instead of the plain label style; called by the
			// base constructor before the theme is applied.
			DefaultStyleKey = typeof(BindableLinkLabel);
		}		
		#endregion
	}
}
