using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    ///<summary>
    /// Represents the LargeIcons view.
    ///</summary>
    internal class BindableLargeIconsView : BindableViewBase
    {
        #region Properties

        /// <summary>
        /// Returns the binding to the Icon property.
        /// </summary>
        /// <value></value>
        /// <returns>A System.Windows.Data.Binding for the Icon property.</returns>
        public override System.Windows.Data.Binding Icon
        {
            get
            {
                // Large icons are the only view that binds LargeImage.
                return new Binding("LargeImage");
            }
        }


        /// <summary>
        /// Returns a boolean indicating whether the view will render the headers (only the DetailsView does it currently).
        /// </summary>
        /// <value></value>
        /// <returns><see langword="true"/> if the view is to render headers (only <see cref="BindableListView"/> has this property).</returns>
        public override  bool ShowHeaders
        {
            get
            {
                return false;
            }
        }


        #endregion

        #region ItemTemplate

        /// <summary>
        /// Creates the item content.
        /// </summary>
        /// <param name="objListView">The BindableListView object.</param>
        /// <returns></returns>
        public override Control CreateItemContent(BindableListView objListView)
        {
           return new BindableListViewItemContent(objListView);
        }


        /// <summary>
        /// Creates the items panel template.
        /// </summary>
        /// <returns></returns>
        public override ItemsPanelTemplate CreateItemsPanelTemplate()
        {
            // The panel cells are 150 by 32 and wrap horizontally; the 32 must match the item
            // Height set below, or rows will overlap or leave gaps.
            ItemsPanelTemplate objItemsPanelTemplate = (ItemsPanelTemplate)XamlReader.Load(@"<ItemsPanelTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" xmlns:wc=""clr-namespace:Gizmox.WebGUI.Silverlight.Controls;assembly=Gizmox.WebGUI.Silverlight.Controls""><wc:BindableWrapPanel ItemHeight=""32"" ItemWidth=""150"" Orientation=""Horizontal""></wc:BindableWrapPanel></ItemsPanelTemplate>");

            return objItemsPanelTemplate;
        }


        #endregion


        /// <summary>
        ///  Gets the new BindableListViewItem instace.
        /// </summary>
        /// <returns></returns>
        public override BindableListViewItem GetContainerForItemOverride()
        {
            // The height of 32 fits the wrap panel's ItemHeight, and a zero border keeps the icon
            // tiles free of row lines.
            return new BindableListViewItem {BorderThickness = new Thickness(0), Height = 32};
        }

        /// <summary>
        /// Determines whether the specified item is its own container.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BindableListViewItem;
        }
    }
}
