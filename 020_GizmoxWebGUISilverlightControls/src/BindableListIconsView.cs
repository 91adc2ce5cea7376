using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents the List view type.
    /// </summary>
    internal class BindableListIconsView : BindableViewBase
    {
       
        #region Properties

        /// <summary>
        /// Returns the binding to the Icon property.
        /// </summary>
        /// <value></value>
        /// <returns>A System.Windows.Data.Binding for the Icon property.</returns>
        public override Binding Icon
        {
            get
            {
                return new Binding("Image");
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the view will render the headers (only the DetailsView does it currently).
        /// </summary>
        /// <value></value>
        /// <returns><see langword="true"/> if the view is to render headers (only <see cref="BindableListView"/> has this property).</returns>
        public override bool ShowHeaders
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
            // The vertical orientation fills a column first, then starts a new column, which is
            // what separates list mode from small icons.
            ItemsPanelTemplate objItemsPanelTemplate = (ItemsPanelTemplate)XamlReader.Load(@"<ItemsPanelTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" xmlns:wc=""clr-namespace:Gizmox.WebGUI.Silverlight.Controls;assembly=Gizmox.WebGUI.Silverlight.Controls""><wc:BindableWrapPanel ItemHeight=""23"" ItemWidth=""150"" Orientation=""Vertical""></wc:BindableWrapPanel></ItemsPanelTemplate>");

            return objItemsPanelTemplate;
        }


        #endregion


        /// <summary>
        /// Gets the new BindableListViewItem instace.
        /// </summary>
        /// <returns></returns>
        public override BindableListViewItem GetContainerForItemOverride()
        {
            // No height is set here, so the item takes its natural height inside the 23-unit cell.
            return new BindableListViewItem {BorderThickness = new System.Windows.Thickness(0)};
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
