/*
 * Lays out windows as the containers of an items control: each item becomes a new BindableWindow
 * unless the item is already one. When a container is prepared, it is bound if its item is
 * FormState, then linked back to this layout and registered with the overlay manager. Clearing a
 * container removes the link and the registration, so a window stays registered only while its
 * item is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Resources;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableWindowsLayout : BindableItemsControl
	{
		public BindableWindowsLayout()
		{
			DefaultStyleKey = typeof(BindableWindowsLayout);
		}

		internal void ActivateWindow(BindableWindow objWindow)
		{
		}

		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
			base.ClearContainerForItemOverride(element, item);
			
			// Containers come from GetContainerForItemOverride or are items that are windows
			// themselves, so the cast expects a BindableWindow.
			BindableWindow objWindow = element as BindableWindow;

			//// Clear parent relationship
			objWindow.WindowsLayout = null;

			//// Unregister ourselves to overlay manager
			OverlayManager.UnregisterWindow(objWindow);
		}

		protected override DependencyObject GetContainerForItemOverride()
		{
			return new BindableWindow();
		}

		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is BindableWindow;
		}

		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			BindableWindow objWindow = element as BindableWindow;
			FormState objFormState = item as FormState;
			// Items that are already windows are not bound here; only FormState data items lead to
			// a call to Bind.
			if (objWindow != null && objFormState != null)
			{
				((IBindableControl)objWindow).Bind();
			}	

			//// Set parent relationship
			objWindow.WindowsLayout = this;
			
			//// Register ourselves to overlay manager
			OverlayManager.RegisterWindow(objWindow);
		}

		
	}
}
