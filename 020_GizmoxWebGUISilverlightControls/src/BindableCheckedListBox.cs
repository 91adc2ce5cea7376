using System.Windows;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Provides a binding based list box control.
    /// </summary>
    public class BindableCheckedListBox : BindableListBox
    {
        
 
        /// <summary>
        /// Determines whether the specified element is item container
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns><c>true</c> if the specified element is item container; otherwise, <c>false</c>.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An item that is already a BindableCheckedListBoxItem is used as its own container.
            return item is BindableCheckedListBoxItem;
        }

        /// <summary>
        /// Gets the container for item override.
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Other items are wrapped in a checked item container, not the plain list box
            // container.
            return new BindableCheckedListBoxItem();
        }
    }
}
