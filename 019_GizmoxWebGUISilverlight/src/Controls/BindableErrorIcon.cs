using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a data grid error icon.
	/// </summary>
	public class BindableErrorIcon : Control
	{
	
		/// <summary>
		/// Initializes a new instance of the <see cref="BindableErrorIcon"/> class.
		/// </summary>
		public BindableErrorIcon()
	    {						
			//Apply theme resources
			ThemeManager.ApplyTheme(this);

			// The tooltip shows the bound error message; the theme supplies the icon.
			this.SetBinding(ToolTipService.ToolTipProperty, 
				new Binding("ErrorMessage"));
	    }	    
	}
}
