using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight.Communication;
using System.Collections.Generic;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Hosts the open popups of the application.
	/// </summary>	
	public class BindablePopupsPanel : BindableItemsControl, IPopupContainer
	{
		#region Fields
		/// <summary>
		/// Set by IgnoreClick and consumed by the next layout-root mouse down, whether or not that
		/// click lands inside a popup, so it suppresses at most one outside-click close.
		/// </summary>
		private bool mblnIgnoreClick = false;
		private FrameworkElement mobjRootElement = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of the BindablePopupsPanel class
		/// </summary>
		public BindablePopupsPanel()			
		{
			DefaultStyleKey = typeof(BindablePopupsPanel);
			ThemeManager.ApplyTheme(this);
		}
		#endregion

		#region Functions
		/// <summary>
		/// Invoked when the ClearContainerForItem method is called.
		/// </summary>
		/// <param name="element">The DependencyObject element returned from the method.</param>
		/// <param name="item">The item being used to generate the container.</param>
		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
            // Closed is raised and the window unregistered for every removed container, including
            // the whole set at once when Items.Clear runs on an outside click.
            base.ClearContainerForItemOverride(element, item);
            
            BindablePopup objPopup = element as BindablePopup;
            
            if (objPopup != null)
            {                
				objPopup.FireClosed();
				OverlayManager.UnregisterWindow(objPopup);
            }
		}
		/// <summary>
		/// Invoked when the GetContainerForItem method is called.
		/// </summary>
		/// <returns>The element that is returned.</returns>
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new BindablePopup();
		}
		/// <summary>
		/// function that is invoked when the template is applied
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}
		/// <summary>
		/// Invoked when the panel is loaded; starts listening to mouse clicks on the application's layout root.
		/// </summary>
		protected override void OnLoadedNormalized(object sender, RoutedEventArgs e)
		{
			base.OnLoadedNormalized(sender, e);
			// Assumes Application.Current implements IApp and exposes a non-null LayoutRoot;
			// otherwise the cast or the event subscription throws.
			mobjRootElement = ((IApp)Application.Current).LayoutRoot;
			// Listening on the layout root lets every left click anywhere in the application
			// decide whether open popups should close.
			mobjRootElement.MouseLeftButtonDown += OnEveryMouseDown;
		}
		/// <summary>
		/// Prepares the specified element to display the specified item.
		/// </summary>
		/// <param name="element">Element that is used to display the given item.</param>
		/// <param name="item">Specified item.</param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			BindablePopup objPopup = element as BindablePopup;
			if (objPopup != null)
			{
				// Opened is raised before the content and placement are set up, so handlers see
				// the popup without its final content or position.
				objPopup.FireOpened();

				FormState objState = item as FormState;
				if (objState != null)
				{
					BindableDockPanel objPanel = new BindableDockPanel();
					objPanel.DataContext = item;
					
					// "AT" holds the id of the state whose element the popup anchors to; a missing
					// element falls back to form-size binding below.
					FrameworkElement objTarget = Session.GetElementByState(Session.Current.GetStateById(objState.GetAttribute("AT")));
					if (objTarget != null)
					{					
						// Left and top stay NaN so only the size comes from the form; the position
						// comes from the target and the placement mode.
						objPopup.SetParameters(objTarget, GetPlacementMode(objState.GetAttribute("ATP")), new Rect(double.NaN, double.NaN, objState.Width, objState.Height));
					}
					else
					{
						//If no specific target is set - set sizing according to form size
						objPopup.SetBinding(BindablePopup.HeightProperty, new Binding("Height"));
						objPopup.SetBinding(BindablePopup.WidthProperty, new Binding("Width"));
					}

					//Add client as content
					objPopup.Content = objPanel;

					//Bind to all binded elements
					((IBindableControl)objPopup).Bind();
				}
				else
				{
					base.PrepareContainerForItemOverride(element, item);
				}
				
				// Opening a popup closes every other popup outside its parent chain, so only one
				// branch of nested popups stays open.
				ClearInvalidPopups(objPopup);
			}
			else
			{
				base.PrepareContainerForItemOverride(element, item);
			}
			
			// Runs for non-popup containers too, in which case a null popup is passed to
			// RegisterWindow.
			OverlayManager.RegisterWindow(objPopup);
		}		
		private BindablePlacementMode GetPlacementMode(string strAlignTo)
		{
			// The alignment string is ignored; every server popup opens below its target with
			// right edges aligned.
			return BindablePlacementMode.Bottom | BindablePlacementMode.AlignRight;
		}		
		#region IgnoreClick Logic
		private void OnEveryMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Hit-testing at the click point tells whether the click fell on any popup, regardless
			// of which element received the event.
			foreach (UIElement objElement in VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(mobjRootElement), mobjRootElement))
			{
				//In Any place inside a popup
				if (objElement is BindablePopup)
				{
					mblnIgnoreClick = false;
					return;
				}
			}

			//In Any place outside a popup
			if (mblnIgnoreClick == false)
			{
				//Close all popups					
				Items.Clear();
			}
			
			// Reset after every outside click so an ignore request covers just the click that
			// opened the popup.
			mblnIgnoreClick = false;
		}		
		#endregion
		#region ClearInvalidPopups
		/// <summary>
		/// Closes all popups that are neither the given popup nor one of its parent popups
		/// </summary>
		/// <param name="objPopup">The popup whose parent chain stays open.</param>
		public void ClearInvalidPopups(BindablePopup objPopup)
		{
			// The given popup and all its ancestors via ParentPopup; a null argument leaves this
			// empty, and all popups are then closed.
			List<BindablePopup> objValid = new List<BindablePopup>();			
			BindablePopup objCurrent = objPopup;
			while (objCurrent != null)
			{
				objValid.Add(objCurrent);
				objCurrent = objCurrent.ParentPopup;			
			}
			
			// Collected first and removed afterwards, because removing from Items while
			// enumerating it would invalidate the enumerator.
			List<BindablePopup> objInvalid = new List<BindablePopup>();
			foreach (object objItem in Items)
			{
				objCurrent = objItem as BindablePopup;
				
				if (objCurrent != null)
				{
					if (objValid.Contains(objCurrent) == false)
					{
						objInvalid.Add(objCurrent);
					}
				}
			}

			foreach (BindablePopup objItem in objInvalid)
			{
				Items.Remove(objItem);
			}			
		}
		#endregion
		/// <summary>
		/// Checks to see if there is a popup that current is associated with the given target.
		/// </summary>
		/// <param name="objTarget">target to check for an active popup.</param>
		public bool HasActivePopup(FrameworkElement objTarget)
		{
			foreach (object objItem in Items)
			{
				BindablePopup objPopup = objItem as BindablePopup;
				if (objPopup != null)
				{
					if (objPopup.PlacementTarget == objTarget)
					{
						return true;
					}
				}
			}

			return false;
		}
		/// <summary>
		/// Finds a popup that is associated with the given placement target.
		/// </summary>
		/// <param name="objPlacementTarget">target to check for an active popup.</param>
		/// <returns>The popup if found or null.</returns>
		internal BindablePopup GetActivePopup(FrameworkElement objPlacementTarget)
		{
			foreach (object objItem in Items)
			{
				BindablePopup objPopup = objItem as BindablePopup;
				if (objPopup != null && objPopup.PlacementTarget == objPlacementTarget)
				{
					return objPopup;
				}
			}

			return null;
		}
		/// <summary>
		/// Causes the next click outside the popups not to close them.
		/// </summary>
		internal void IgnoreClick()
		{
			mblnIgnoreClick = true;
		}
		#region IPopupContainer Members
		void IPopupContainer.SendClick(DependencyObject objSource)
		{
			// Walks up the visual tree from the source; reaching a BindablePopup means the click
			// was inside a popup and nothing closes.
			if (Items.Count > 0)
			{
				//If source is not inside a popup - clear popups
				DependencyObject objObject = objSource;
				while (objObject != null && (objObject is BindablePopup) == false)
				{
					objObject = VisualTreeHelper.GetParent(objObject);
				}

				if (objObject is BindablePopup)
				{
					return;
				}

				Items.Clear();
			}
		}
		#endregion
		#endregion
	}
}
