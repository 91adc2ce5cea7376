using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a cell of a list view item.
	/// </summary>	
	[TemplateTheme("ListViewItemCellStyle")]
	public class BindableListViewItemCell : BindableContentControl
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of the BindableListViewItemCell class
		/// </summary>
		public BindableListViewItemCell()			
		{
			// Only the theme is applied; no DefaultStyleKey is set, so the cell keeps the one
			// inherited from its base.
			ThemeManager.ApplyTheme(this);
		}
		#endregion
	}
}
