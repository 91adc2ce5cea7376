using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a context menu.
	/// </summary>
	public class BindableContextMenu : ItemsControl
	{	
		/// <summary>
		/// A handle to the popup of the context menu.
		/// </summary>
		private BindablePopup mobjPopup;

		/// <summary>
		/// Indicates whether the context menu has already been rendered.
		/// </summary>
		private bool mblnIsOpen;

        /// <summary>
        /// A context menu parent object.
        /// </summary>
        private object mobjMenuParent;

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableContextMenu"/> class.
		/// </summary>
		public BindableContextMenu()
		{	
			// Items come from the bound "Components" collection of the menu state.
			ThemeManager.ApplyTheme(this);						

			this.SetBinding(BindableContextMenu.ItemsSourceProperty,
				new Binding("Components"));

			// A new instance never has a popup yet, so each menu creates exactly one popup that
			// holds itself.
			if (this.mobjPopup == null)
			{
				//Create new popup instance
				this.mobjPopup = new BindablePopup();

				//Set its content to be the context menu
				this.mobjPopup.Content = this;
				// IsOpen follows these popup events rather than the Show and Hide calls.
				this.mobjPopup.Closed += new EventHandler(OnPopupClosed);
                this.mobjPopup.Opened += new EventHandler(OnPopupOpened);
			}
		}

		#region Overrides

		/// <summary>
		/// Returns a <see cref="BindableContextMenu"/> 
		/// to check whether it is its own item container (or) if it requires a 
		/// wrapper item around the generating container. 
		/// </summary>
		/// <returns>BindableContextMenu instance</returns>
		protected override DependencyObject GetContainerForItemOverride()
		{			
			// Each entry is wrapped in a BindableContextMenuItem whose MenuParent points back to
			// this menu.
			return new BindableContextMenuItem();
		}

		/// <summary>
		/// Prepares an element to display the specified item.
		/// </summary>
		/// <param name="element">Produces used to display item.</param>
		/// <param name="item">The data item to be displayed in the cell.</param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			base.PrepareContainerForItemOverride(element, item);

			BindableContextMenuItem objMenuItem = element as BindableContextMenuItem;
			if (objMenuItem != null)
			{
				objMenuItem.MenuParent = this;
				//Set the item as the item content
				objMenuItem.Content = item;
			}
		}

        /// <summary>
        /// Occurs when popup has been opened
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnPopupOpened(object sender, EventArgs e)
        {
            mblnIsOpen = true;
        }

		/// <summary>
		/// Occurs when popup has been closed
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnPopupClosed(object sender, EventArgs e)
		{
			mblnIsOpen = false;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}			

		#endregion

		#region Public Methods

		/// <summary>
		/// Shows the context menu.
		/// </summary>
		/// <param name="objPlacementTarget">The placement target element.</param>
		/// <param name="enmPlacementMode">The placement mode.</param>
		/// <param name="objPlacementRect">The placement rectangle.</param>
		public void Show(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
		{
			//Show popup
			if (this.mobjPopup != null)
			{				
				//Set the parent popup if exists.
				if (this.ParentContextMenu != null)
				{
					// Linking to the parent popup lets nested submenus be tracked as one chain.
					this.mobjPopup.ParentPopup = this.ParentContextMenu.mobjPopup;
				}

				this.mobjPopup.Show(objPlacementTarget, enmPlacementMode, objPlacementRect);
			}
		}

		/// <summary>
		/// Shows a sub menu.
		/// </summary>
		/// <param name="objMenuItem">The menu item.</param>
		/// <returns></returns>
		internal bool ShowSubMenu(BindableContextMenuItem objMenuItem)
		{			
			// A submenu opens to the right of its item, with this menu as its parent.
			if(!ShowInternal(objMenuItem, BindablePlacementMode.Right, this))
			{
				//Clear invalids popups
				App.Popups.ClearInvalidPopups(this.mobjPopup);
				// When the item has no "M" menu, stray popups below this one are cleared and false
				// is returned.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Hides the context menu.
		/// </summary>
		public void Hide()
		{
			//Hide popup
			if (this.mobjPopup != null)
			{
				this.mobjPopup.Close();
			}
		}

        /// <summary>
        /// Shows internally the context menu.
        /// </summary>
        /// <param name="objOwnerElement">The owner element of the element.</param>
        /// <param name="enmPlacementMode">The placement mode of the popup.</param>
        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode)
        {
            // A NaN rectangle means no explicit placement rectangle was given.
            return ShowInternal(objOwnerElement, enmPlacementMode, new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN));                
        }

        /// <summary>
        /// Shows internally the context menu.
        /// </summary>
        /// <param name="objOwnerElement">The owner element of the element.</param>
        internal static bool ShowDropDownInternal(FrameworkElement objOwnerElement)
        {
            // Drop-downs read the "DD" attribute instead of "M", open below the owner and use the
            // owner itself as the menu parent.
            return ShowInternal(objOwnerElement, BindablePlacementMode.Bottom, new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN), objOwnerElement, false);
        }

		/// <summary>
		/// Shows internally the context menu.
		/// </summary>
		/// <param name="objOwnerElement">The owner element of the element.</param>
		/// <param name="enmPlacementMode">The placement mode of the popup.</param>
        /// <param name="objMenuParent">A context menu parent object.</param>
        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, object objMenuParent)
        {
            return ShowInternal(objOwnerElement, enmPlacementMode, new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN), objMenuParent);
        }

		/// <summary>
		/// Shows internally the context menu.
		/// </summary>
		/// <param name="objOwnerElement">The owner element of the element.</param>
		/// <param name="enmPlacementMode">The placement mode of the popup.</param>
		/// <param name="objPlacementRec">The placement rectangel.</param>
		internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec)
        {
            return ShowInternal(objOwnerElement, enmPlacementMode, objPlacementRec, null);
        }

		/// <summary>
		/// Shows internally the context menu.
		/// </summary>
		/// <param name="objOwnerElement">The owner element of the element.</param>
		/// <param name="enmPlacementMode">The placement mode of the popup.</param>
        /// <param name="objPlacementRec">The placement rectangle.</param>
        /// <param name="objMenuParent">A context menu parent object.</param>
        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec, object objMenuParent)
		{
            return ShowInternal(objOwnerElement, enmPlacementMode, objPlacementRec, objMenuParent, true);
        }

        /// <summary>
        /// Shows internally the context menu.
        /// </summary>
        /// <param name="objOwnerElement">The owner element of the element.</param>
        /// <param name="enmPlacementMode">The placement mode of the popup.</param>
        /// <param name="objPlacementRec">The placement rectangle.</param>
        /// <param name="objMenuParent">A context menu parent object.</param>
        /// <param name="blnIsMenu">if set to <c>true</c> [is menu].</param>
        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec, object objMenuParent, bool blnIsMenu)
        {
            // "M" is read first and then replaced by "DD" when not in menu mode, so only one
            // attribute decides which menu loads.
            string strMenu = BindingManager.GetAttribute(objOwnerElement, "M");
            //If is menu mode then retrieve menu by M attribute
            if (!blnIsMenu)
            {
                //Get menu by DD attribute
                strMenu = BindingManager.GetAttribute(objOwnerElement, "DD");
            }

			//Check if context menu exists
            if (!string.IsNullOrEmpty(strMenu))
            {
				//Load the context menu
				App.Session.InitializeMenuState(new AsyncCallback(OnContextMenuLoaded), 
					new BindableContextMenuData(objOwnerElement, objPlacementRec, enmPlacementMode, objMenuParent), strMenu);
                // True only means the load was requested; the menu appears later in the callback.
                return true;				
            }
            return false;
		}

		/// <summary>
		/// Determines whether the specified menu item has a sub menu item.
		/// </summary>
		/// <param name="objMenuItem">The menu item.</param>
		/// <returns>
		/// 	<c>true</c> if the specified menu item has a sub menu item; otherwise, <c>false</c>.
		/// </returns>
		internal bool HasSubMenu(BindableContextMenuItem objMenuItem)
		{
			// A menu item has a submenu exactly when its "M" attribute is not empty.
			string strMenu = BindingManager.GetAttribute(objMenuItem, "M");

			//Check whether context menu exists
			if (!string.IsNullOrEmpty(strMenu))
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// Gets whether the context menu is opened.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return this.mblnIsOpen;
            }
        }

        /// <summary>
        /// Gets parent context menu instance.
        /// </summary>
        internal BindableContextMenu ParentContextMenu
        { 
            get 
            {
                return this.mobjMenuParent as BindableContextMenu; 
            }
        }

		/// <summary>
		/// Gets parent menu item instance.
		/// </summary>
		internal BindableMenuItem ParentMenuItem
		{
			get
			{
				return this.mobjMenuParent as BindableMenuItem;
			}
		}

        #endregion

        #region Internal methods

		/// <summary>
		/// Occurs when context menu has been loaded.
		/// </summary>
		/// <param name="objResults">The async result.</param>
		private static void OnContextMenuLoaded(IAsyncResult objResults)
		{
			// Results that are not a StateCallback, or lack placement data, are dropped and
			// nothing is shown.
			StateCallback objStateCallback = objResults as StateCallback;

			//Check that asynchronous algorithm is done
			if (objStateCallback != null)
			{
				//Get the referenced context menu
				BindableContextMenuData objReferencedContextMenu = objStateCallback.Parameters as BindableContextMenuData;
				if(objReferencedContextMenu != null)
				{
					//Create a new context menu instance
					BindableContextMenu objContextMenu = new BindableContextMenu();
					// Each load creates a new menu instance bound to the loaded state, so menus
					// are not reused between openings.
					objContextMenu.DataContext = objStateCallback.Results;
					objContextMenu.MenuParent = objReferencedContextMenu.MenuParent;

					objContextMenu.Show(objReferencedContextMenu.PlacementTarget,
						objReferencedContextMenu.PlacementMode, 
						objReferencedContextMenu.PlacementRect);
				}
			}
		}

		/// <summary>
		/// Gets the source element of the context menu.
		/// </summary>
		internal FrameworkElement SourceElement
		{
			get
			{
				//Get from parent context menu
				if (this.ParentContextMenu != null)
				{
					// Walks up through parent menus and menu items until it reaches the element
					// that opened the root menu.
					return this.ParentContextMenu.SourceElement;
				}

				//Get from parent menu item
				if (this.ParentMenuItem != null)
				{
					return this.ParentMenuItem.SourceElement;
				}

				//Return the parent element
				return this.MenuParent as FrameworkElement;
			}
		}

        /// <summary>
        /// Gets the parent of the menu.
        /// </summary>
        internal object MenuParent 
        {
            get 
            {
                return mobjMenuParent; 
            }
            set
            {
                mobjMenuParent = value;
            }
        }

		#endregion Internal methods

		#region BindableContextMenuData

		/// <summary>
		/// Represents an object that holds element and placement data.
		/// </summary>
		private class BindableContextMenuData
		{
			//The placement target element.
			private FrameworkElement mobjPlacementTarget;

			//The placement rectangle.
			private Rect mobjPlacementRect;

			//The placement mode.
			private BindablePlacementMode menmPlacementMode;

            //A context menu parent object.
            private object mobjMenuParent;

			/// <summary>
			/// Initializes a new instance of the <see cref="BindableContextMenuData"/> class.
			/// </summary>
			/// <param name="objPlacementTarget">The placement target element.</param>
			/// <param name="objPlacementRect">The placement rectangle.</param>
			/// <param name="enmPlacementMode">The placement mode.</param>
            /// <param name="objMenuParent">A context menu parent object.</param>
            public BindableContextMenuData(FrameworkElement objPlacementTarget, Rect objPlacementRect, BindablePlacementMode enmPlacementMode, object objMenuParent)
			{
				this.mobjPlacementTarget = objPlacementTarget;
				this.mobjPlacementRect = objPlacementRect;
				this.menmPlacementMode = enmPlacementMode;
                this.mobjMenuParent = objMenuParent;
			}

			/// <summary>
			/// Gets the placement target.
			/// </summary>
			public FrameworkElement PlacementTarget
			{
				get
				{
					return this.mobjPlacementTarget;
				}
			}

			/// <summary>
			/// Gets the placement rectangle.
			/// </summary>
			public Rect PlacementRect
			{
				get
				{
					return this.mobjPlacementRect;
				}
			}


			/// <summary>
			/// Gets the placement mode.
			/// </summary>
			public BindablePlacementMode PlacementMode
			{
				get
				{
					return this.menmPlacementMode;
				}
			}


            /// <summary>
            /// Gets the A context menu parent object.
            /// </summary>
            public object MenuParent
            {
                get 
                {
                    return this.mobjMenuParent; 
                }
            }

        }
        #endregion BindableContextMenuData
    }
}
