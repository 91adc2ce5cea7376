using System.Windows;
using System.Windows.Controls;

using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Holds an instance of ColorListBox 
    /// </summary>
    public class BindableColorListBox : BindableListBox
    {
        #region IBindableControl Members

        /// <summary>
        /// Applies the bindings between the control's dependency properties and the control state.
        /// </summary>
        protected override void ApplyBindings()
        {
            // This adds no bindings of its own; only the item container type differs from the base
            // list box.
            base.ApplyBindings();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Determines whether the item is a bindable color list box item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // The item check and the container factory must agree on the type, or items would be
            // wrapped in a second container.
            return item is BindableColorListBoxItem;
        }

        /// <summary>
        /// Always creates a bindable color list box item container
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableColorListBoxItem();
        }
        #endregion
     
    }
}
