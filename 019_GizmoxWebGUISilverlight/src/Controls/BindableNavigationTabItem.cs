/*
 * Specializes the bindable tab item only by overriding its header factory, which returns a
 * BindableNavigationTabItemHeader instead of the base header.
 */
using System.Windows;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableNavigationTabItem : BindableTabItem
	{
		public BindableNavigationTabItem()
			: base()
		{

		}

		protected override BindableTabItemHeader CreateHeaderElement()
		{
			return new BindableNavigationTabItemHeader();
		}
	}
}
