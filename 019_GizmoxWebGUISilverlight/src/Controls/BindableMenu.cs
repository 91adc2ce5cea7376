using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Menu bar whose items come from "Elements". It tracks the open drop-down so hovering another
    /// item moves the drop-down there.
    /// </summary>
    public class BindableMenu : ItemsControl
    {
        #region fields
        private bool mblnIsActive;
        private BindableMenuItem mobjActiveItem;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableMenu"/> class.
        /// </summary>
        public BindableMenu()
        {
            ThemeManager.ApplyTheme(this);

            // The menu is marked as an RTL layout and each item container as RTL content.
            RTLSupport.SetIsLayout(this);

            this.SetBinding(BindableMenu.ItemsSourceProperty, new Binding("Elements"));
        }
        #endregion Constructor

        #region Method Overrides
        /// <summary>
        /// When implemented in a derived class, creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns>
        /// A new <see cref="T:System.Windows.DependencyObject"/> used to display the given item.
        /// </returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            BindableMenuItem item = new BindableMenuItem();
            RTLSupport.SetIsContent(item);
            return item;
        }
        /// <summary>
        /// When implemented in a derived class, returns a value indicating whether the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>
        /// true if the item is (or is eligible to be) its own container; otherwise, false.
        /// </returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BindableMenuItem;
        }

        /// <summary>
        /// Prepares the specified element to display the specified item. This method is called after the container is fabricated, but before it is displayed.
        /// </summary>
        /// <param name="element">Element used to display the specified item.</param>
        /// <param name="item">The item to display.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            BindableMenuItem menuItem = element as BindableMenuItem;
            if (menuItem != null)
            {
                // The item needs its menu so it can report clicks and mouse entries back.
                menuItem.ParentMenu = this;
            }
        }

        #endregion Method Overrides

        #region Methods
        internal void OnMenuItemClick(BindableMenuItem objBindableMenuItem)
        {
            // A click makes the menu active, so later mouse entries switch the open drop-down.
            mblnIsActive = true;
            mobjActiveItem = objBindableMenuItem;

            // The popup opens below the item, aligned left. The NaN rectangle passes no explicit
            // placement bounds.
            BindableContextMenu.ShowInternal(objBindableMenuItem, BindablePlacementMode.Bottom|BindablePlacementMode.Left, new Rect(double.NaN, double.NaN, double.NaN, double.NaN), objBindableMenuItem);
        }
        internal void OnMenuItemMouseEnter(BindableMenuItem objBindableMenuItem)
        {
            // Only acts while a drop-down is open for a different item.
            if (mblnIsActive &&
                mobjActiveItem != objBindableMenuItem &&
                mobjActiveItem != null)
            {
                // If the previous drop-down has since closed, the menu becomes inactive, and
                // hovering no longer opens drop-downs until the next click.
                if (!App.Popups.HasActivePopup(mobjActiveItem))
                {
                    mblnIsActive = false;
                    mobjActiveItem = null;
                    return;
                }

                mobjActiveItem = objBindableMenuItem;
                BindableContextMenu.ShowInternal(objBindableMenuItem, BindablePlacementMode.Bottom | BindablePlacementMode.Left, new Rect(double.NaN, double.NaN, double.NaN, double.NaN), objBindableMenuItem);
            }
        }
        #endregion Methods
    }
}
