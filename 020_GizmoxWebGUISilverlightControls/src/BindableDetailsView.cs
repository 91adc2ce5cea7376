using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents the details view.
    /// </summary>
    internal class BindableDetailsView : BindableViewBase
    {
        #region Properties

        /// <summary>
        /// Returns the binding to the Icon property
        /// </summary>
        /// <value></value>
        /// <returns>A System.Windows.Data.Binding for the Icon property</returns>
        public override System.Windows.Data.Binding Icon
        {
            get
            {
                // The details view binds its icon to the small Image property, not LargeImage.
                return new Binding("Image");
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
                // This is the only view that returns true, so only the details layout renders
                // column headers.
                return true;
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
            // A null template leaves the list view's default items panel in place.
            return null;
        }



        #endregion

        /// <summary>
        /// Gets the new BindableListViewItem instace.
        /// </summary>
        /// <returns></returns>
        public override BindableListViewItem GetContainerForItemOverride()
        {
            return new BindableListViewItem();
        }

        /// <summary>
        /// Determines whether the specified item is its own container.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already BindableListViewItem are used as they are, without being
            // wrapped again.
            return item is BindableListViewItem;
        }
    }
}
