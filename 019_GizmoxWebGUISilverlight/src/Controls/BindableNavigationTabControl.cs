using System.Windows;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Provides a bindable Tab control.
    /// </summary>
    public class BindableNavigationTabControl : BindableTabControl
    {
        #region Constructor

        public BindableNavigationTabControl()
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides standard container creation method.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Override standard method to create BindableNavigationTabItem.
            return new BindableNavigationTabItem();
        }

        /// <summary>
        /// True if BindableNavigationTabItem is used.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items already of this type, subclasses included, become their own tab; any other
            // item, even another kind of tab item, is wrapped in a new navigation tab.
            return item is BindableNavigationTabItem;
        }

        #endregion
    }
}
