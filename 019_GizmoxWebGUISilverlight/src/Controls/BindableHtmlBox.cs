/*
 * Declares a plain control whose constructor sets no theme, binding or content.
 */
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableHtmlBox : Control
	{
		public BindableHtmlBox()
		{
		}
	}
}
