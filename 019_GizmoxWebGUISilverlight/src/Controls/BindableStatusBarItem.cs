/*
 * Shows a themed content control whose content is bound to the Text property of its data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableStatusBarItem :  ContentControl
	{
		public BindableStatusBarItem()
		{
			ThemeManager.ApplyTheme(this);
			this.SetBinding(ContentControl.ContentProperty, new Binding("Text"));
		}
	}
}
