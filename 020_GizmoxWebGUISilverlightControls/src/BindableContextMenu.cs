/*
 * Builds a popup menu whose items come from bound state, and opens it either from a menu model
 * loaded by id or from a control's default menu. The static ShowInternal overloads fill in
 * defaults (an all-NaN rect, no parent, the "M" attribute) and all reach one method that reads the
 * menu id from the owner element. When an id is found, it asks the session to load the menu state,
 * and the callback builds a new menu with the loaded results as its DataContext and shows it. Each
 * instance owns a BindablePopup whose Opened and Closed events keep IsOpen current. Submenus
 * record their parent so SourceElement can walk back to the element that opened the chain.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateTheme(new string[] { "ContextMenuStyle" })]
    public class BindableContextMenu : BindableItemsControl
    {
        // Chains to the connected form, so ItemsSource is bound to "Components" and each item
        // container is bound as it is prepared.
        public BindableContextMenu() : this(false)
        {
        }

        private bool mblnIsOpen = false;
        private BindablePopup mobjPopup = null;
        private object mobjMenuParent = null;
        // Set once in the constructor; when true, the menu skips the ItemsSource binding and
        // PrepareContainerForItemOverride does not call Bind on its items.
        private bool mblnDisconnected = false;

        public BindableContextMenu(bool blnDisconnected)
        {
            mblnDisconnected = blnDisconnected;

            ThemeManager.ApplyTheme(this);

            if (!blnDisconnected)
            {
                SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("Components"));
            }


            // The field was just initialized to null, so this branch always runs and every
            // instance gets its own popup hosting the menu as its content.
            if (mobjPopup == null)
            {
                mobjPopup = new BindablePopup();
                mobjPopup.Content = this;
                mobjPopup.Closed += OnPopupClosed;
                mobjPopup.Opened += OnPopupOpened;
            }
        }

        // Changes only when the popup raises Opened or Closed, so it can lag behind a Show or Hide
        // call until that event arrives.
        public bool IsOpen
        {
            get
            {
                return mblnIsOpen;
            }
        }


        internal BindableContextMenu ParentContextMenu
        {
            get
            {
                return mobjMenuParent as BindableContextMenu;
            }
        }

        internal BindableMenuItem ParentMenuItem
        {
            get
            {
                return mobjMenuParent as BindableMenuItem;
            }
        }

        // Recurses up the parent chain. A submenu opened by ShowSubMenu has its parent menu as
        // MenuParent, so it defers to that menu; the top menu returns its own MenuParent cast to
        // FrameworkElement, or null if it is not one.
        internal FrameworkElement SourceElement
        {
            get
            {
                if (ParentContextMenu != null)
                    return ParentContextMenu.SourceElement;
                else if (ParentMenuItem != null)
                    return ParentMenuItem.SourceElement;
                else
                    return this.MenuParent as FrameworkElement;
            }
        }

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

        // Completion callback for InitializeMenuState. Results that are not a StateCallback, or
        // that lack BindableContextMenuData parameters, are ignored. Otherwise a new connected
        // menu is created for each load and shown with the placement that was captured when the
        // request started.
        private static void OnContextMenuLoaded(IAsyncResult objResults)
        {
            StateCallback objStateCallback = objResults as StateCallback;
            if (objStateCallback != null)
            {
                BindableContextMenuData objData = objStateCallback.Parameters as BindableContextMenuData;
                if (objData != null)
                {
                    new BindableContextMenu { DataContext = objStateCallback.Results, MenuParent = objData.MenuParent }.Show(objData.PlacementTarget, objData.PlacementMode, objData.PlacementRect);
                }
            }
        }

        internal static bool ShowDropDownInternal(FrameworkElement objOwnerElement)
        {
            // Drop-down form: the owner is also the menu parent, and passing false makes the id
            // come from the "DD" attribute instead of "M".
            return BindableContextMenu.ShowInternal(objOwnerElement, BindablePlacementMode.DropDown, new Rect(double.NaN, double.NaN, double.NaN, double.NaN), objOwnerElement, false);
        }

        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode)
        {
            // An all-NaN Rect is passed in place of a placement rectangle; BindablePopup.Show
            // decides how that rect is read.
            return BindableContextMenu.ShowInternal(objOwnerElement, enmPlacementMode, new Rect(double.NaN, double.NaN, double.NaN, double.NaN));
        }

        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, object objMenuParent)
        {
            return BindableContextMenu.ShowInternal(objOwnerElement, enmPlacementMode, new Rect(double.NaN, double.NaN, double.NaN, double.NaN), objMenuParent);
        }

        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec)
        {
            return ShowInternal(objOwnerElement, enmPlacementMode, objPlacementRec, null);
        }

        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec, object objMenuParent)
        {
            return ShowInternal(objOwnerElement, enmPlacementMode, objPlacementRec, objMenuParent, true);
        }

        // Returns true when a menu was either requested or shown. On the id path the menu appears
        // only after the asynchronous load, so true does not mean it is visible yet. Returns false
        // when there is no id and the owner is not an IMenuableControl.
        internal static bool ShowInternal(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec, object objMenuParent, bool blnIsMenu)
        {
            string strMenuModelID = BindingManager.GetAttribute(objOwnerElement, "M");
            // With blnIsMenu false, the "DD" value replaces the "M" value outright; an empty "DD"
            // does not fall back to "M".
            if (!blnIsMenu)
                strMenuModelID = BindingManager.GetAttribute(objOwnerElement, "DD");

            if (!string.IsNullOrEmpty(strMenuModelID))
            {
                Session.Current.InitializeMenuState(OnContextMenuLoaded, new BindableContextMenuData(objOwnerElement, objPlacementRec, enmPlacementMode, objMenuParent), strMenuModelID);
                return true;
            }
            else
            {
                // Fallback path: the control's default menu is shown at once against the owner
                // element, with no state load.
                IMenuableControl objMenuable = objOwnerElement as IMenuableControl;
                if (objMenuable != null)
                {
                    BindableContextMenu objContextMenu = objMenuable.DefaultContextMenu();
                    objContextMenu.Show(objOwnerElement, enmPlacementMode, objPlacementRec);
                    return true;
                }
            }

            return false;
        }

        // Public entry point that always reads the "M" attribute.
        public static bool ShowPublic(FrameworkElement objOwnerElement, BindablePlacementMode enmPlacementMode, Rect objPlacementRec, object objMenuParent)
        {
            return ShowInternal(objOwnerElement, enmPlacementMode, objPlacementRec, objMenuParent);
        }

        /// <summary>
        /// When overridden in a derived class, returns a new instance of <see cref="T:System.Windows.DependencyObject"/>.
        /// </summary>
        /// <returns>
        /// A new instance of <see cref="T:System.Windows.DependencyObject"/>.
        ///                 </returns>
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new BindableContextMenuItem();
        }


        // Items that are already BindableContextMenuItem serve as their own containers; any other
        // item is wrapped in a new one.
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is BindableContextMenuItem);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Apply font
            BindingManager.ApplyFont(this);
        }

        // Each container gets this menu as its MenuParent, which lets SourceElement and
        // ShowSubMenu reach back from the item.
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            BindableContextMenuItem objMenuItem = element as BindableContextMenuItem;
            if (objMenuItem != null)
            {
                objMenuItem.MenuParent = this;
                if (!mblnDisconnected)
                {
                    objMenuItem.Bind();
                }
            }
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            mblnIsOpen = false;
        }

        private void OnPopupOpened(object sender, EventArgs e)
        {
            mblnIsOpen = true;
        }


        public void Hide()
        {
            if (mobjPopup != null)
            {
                mobjPopup.Close();
            }
        }

        // The parent popup link is set before showing, and only when the parent is a context menu;
        // top-level menus keep whatever ParentPopup they had.
        public void Show(FrameworkElement objPlacementTarget, BindablePlacementMode enmPlacementMode, Rect objPlacementRect)
        {
            if (mobjPopup != null)
            {
                if (ParentContextMenu != null)
                {
                    mobjPopup.ParentPopup = ParentContextMenu.mobjPopup;
                }

                mobjPopup.Show(objPlacementTarget, enmPlacementMode, objPlacementRect);
            }
        }

        // Checks only the item's "M" attribute, so it can return false for an item that
        // ShowSubMenu could still open through the IMenuableControl fallback.
        internal bool HasSubMenu(BindableContextMenuItem objMenuItem)
        {
            string strSubMenuModelID = BindingManager.GetAttribute(objMenuItem, "M");

            if (!string.IsNullOrEmpty(strSubMenuModelID))
            {
                return true;
            }

            return false;
        }

        // Opens the submenu in SubMenu mode with this menu as its parent. On failure, the popup
        // container is asked to clear invalid popups relative to this menu's popup before
        // returning false.
        internal bool ShowSubMenu(BindableContextMenuItem objMenuItem)
        {
            // If we could not show the submenu thent cancel and remove the popup container ownership
            if (!ShowInternal(objMenuItem, BindablePlacementMode.SubMenu, this))
            {
                BindablePopup.Container.ClearInvalidPopups(mobjPopup);
                return false;
            }

            return true;
        }

        // Holds the placement values while the asynchronous state request runs, so
        // OnContextMenuLoaded can rebuild the Show call; the values are read-only after
        // construction.
        private class BindableContextMenuData
        {
            private FrameworkElement mobjPlacementTarget;
            private Rect mobjPlacementRect;
            private BindablePlacementMode menmPlacementMode;
            private object mobjMenuParent;

            public BindableContextMenuData(FrameworkElement objPlacementTarget, Rect objPlacementRect, BindablePlacementMode enmPlacementMode, object objMenuParent)
            {
                mobjPlacementTarget = objPlacementTarget;
                mobjPlacementRect = objPlacementRect;
                menmPlacementMode = enmPlacementMode;
                mobjMenuParent = objMenuParent;
            }

            public FrameworkElement PlacementTarget
            {
                get
                {
                    return mobjPlacementTarget;
                }
            }

            public Rect PlacementRect
            {
                get
                {
                    return mobjPlacementRect;
                }
            }

            public BindablePlacementMode PlacementMode
            {
                get
                {
                    return menmPlacementMode;
                }
            }

            public object MenuParent
            {
                get
                {
                    return mobjMenuParent;
                }
            }
        }
    }
}
