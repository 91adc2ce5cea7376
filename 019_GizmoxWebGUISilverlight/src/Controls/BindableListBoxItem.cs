#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Common;

#endregion

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// BindableListBoxItem class.
	/// Implement a themed list box item.
	/// </summary>
    public class BindableListBoxItem : ListBoxItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BindableListBoxItem"/> class.
		/// The C'tor.
		/// </summary>
		public BindableListBoxItem()
		{
			// Applies the theme in the constructor, before any template is applied.
			ThemeManager.ApplyTheme(this);
        }
    }
}
