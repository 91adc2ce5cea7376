/*
 * Declares a schedule day control that adds nothing to its headered items control base.
 */
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableScheduleBoxDay : BindableHeaderedItemsControl
	{
		public BindableScheduleBoxDay()
			:base()
		{
		}
	}
}
