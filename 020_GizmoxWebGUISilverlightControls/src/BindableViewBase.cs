using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// The base class for all view types, such as large icons, small icons and so on.
    /// </summary>
    public abstract class BindableViewBase
    {
        /// <summary>
        /// A view supplies the icon binding, header flag, item content, items panel and item
        /// container for a BindableListView.
        /// </summary>
        protected BindableViewBase()
        {

        }

        /// <summary>
        /// Returns the binding to the Icon property.
        /// </summary>
        /// <value></value>
        /// <returns>A System.Windows.Data.Binding for the Icon property.</returns>
        public abstract System.Windows.Data.Binding Icon { get;}

        /// <summary>
        /// Returns a boolean indicating whether the view will render the headers (only the DetailsView does it currently).
        /// </summary>
        /// <value></value>
        /// <returns><see langword="true"/> if the view is to render headers (only <see cref="BindableListView"/> has this property).</returns>
        public abstract bool ShowHeaders { get; }


        /// <summary>
        /// Creates the item content.
        /// </summary>
        /// <param name="objListView">The BindableListView object.</param>
        /// <returns></returns>
        public abstract Control CreateItemContent(BindableListView objListView);
    
        
        /// <summary>
        /// Creates the items panel template.
        /// </summary>
        /// <returns></returns>
         public abstract ItemsPanelTemplate CreateItemsPanelTemplate();


         /// <summary>
         /// Gets a new instance of the BindableListViewItem.
         /// </summary>
         /// <returns></returns>
         public abstract BindableListViewItem GetContainerForItemOverride();

         /// <summary>
         /// Determines whether the specified item is its own container.
         /// </summary>
         /// <param name="item">The item.</param>
         /// <returns></returns>
         public abstract bool IsItemItsOwnContainerOverride(object item);
    }
}
