using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Provides a binding based content for the <see cref="BindableListViewItem" /> control.
    /// </summary>
    public class BindableListViewItemContent : BindableControl
    {
        #region Private members

        /// <summary>
        /// The item presenter
        /// </summary>
        private StackPanel mobjItemLayout = null;

        /// <summary>
        /// The list view service.
        /// </summary>
        private BindableListView mobjListView = null;

        /// <summary>
        /// The check box.
        /// </summary>
        private CheckBox mobjCheckBox = null;
        #endregion

        /// <summary>
        /// New instance.
        /// </summary>
        public BindableListViewItemContent(BindableListView objListView)
        {
            // The list view supplies the columns, the check-box visibility and the icon binding
            // used when the row is built.
            this.mobjListView = objListView;
            this.DefaultStyleKey = typeof(BindableListViewItemContent);
        }

        /// <summary>
        /// Overrides the default OnApplyTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.mobjItemLayout = this.GetTemplateChild("ItemLayout") as StackPanel;

            // The row is built from here and from ApplyBindings, because either can run first.
            // Nothing is built until the template part exists.
            this.UpdateBindings();
        }

        /// <summary>
        /// Apply data bindings on the presenter's target properties.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            this.UpdateBindings();
        }

        /// <summary>
        /// Updates the bindings.
        /// </summary>
        private void UpdateBindings()
        {
            if (this.mobjItemLayout != null)
            {
                

                // Clearing first keeps a rebuild from adding a second copy of the check box and
                // cells.
                this.mobjItemLayout.Children.Clear();

                // Create the Check Box
                this.mobjCheckBox = new CheckBox() { Width = 20, ClickMode = ClickMode.Press, VerticalAlignment = VerticalAlignment.Center };
                this.mobjCheckBox.SetBinding(CheckBox.VisibilityProperty,  mobjListView.CheckBoxesVisibility);
                // TwoWay, so toggling the box writes IsChecked back to the item's data.
                this.mobjCheckBox.SetBinding(CheckBox.IsCheckedProperty, this.GetBinding("IsChecked", BindingMode.TwoWay));
                ThemeManager.ApplyTheme(this.mobjCheckBox, new string[] { "CheckBoxStyle" });
                this.mobjItemLayout.Children.Add(this.mobjCheckBox);

                //Build all the child columns for the listView
                var intCount = 0;
                // Column position maps to the data path: the first column reads "c0", the third
                // reads "c2". The column order must therefore match the item's value order.
                foreach (BindableListView.BindableListViewColumnDelegate objColumn in this.mobjListView.Columns)
                {

                    //Creating new content for each cell
                    BindableListViewItemCellContent objContent = new BindableListViewItemCellContent();

                    //Setting the the content values per the column type and column names. for icon type we need to bind the converter as well
                    if (objColumn.Type == "Icon")
                    {
                        ((FrameworkElement)objContent).HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        // Icon cells bind OneTime through ImageConverter, which turns a resource
                        // path into an image.
                        objContent.SetBinding(BindableListViewItemCellContent.ImageProperty, GetBinding("c" + intCount, BindingMode.OneTime, new ImageConverter()));
                    }
                    else
                    {
                        ((FrameworkElement)objContent).HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        objContent.SetBinding(BindableListViewItemCellContent.TextProperty, GetBinding("c" + intCount));

                        // The column named "c0" also shows the view's icon beside its text.
                        if (objColumn.Name == "c0")
                        {
                            objContent.SetBinding(BindableListViewItemCellContent.ImageProperty, mobjListView.View.Icon);
                        }
                    }

                    //Creating the container for the content and binding it to its corresponding column
                    var objItemContainer = new BindableListViewItemCell();
                    // Each cell's width follows its column, so resizing a column resizes the cell
                    // in every row.
                    objItemContainer.SetBinding(BindableListViewItemCell.WidthProperty, objColumn.GetBinding("Width"));
                    objItemContainer.Content = objContent;

                    //Adding the container to the main panel
                    this.mobjItemLayout.Children.Add(objItemContainer);

                    intCount++;
                }
            }
        }

        #region Data Binding

        /// <summary>
        /// Text cells use this overload, so they are also OneTime and do not follow later changes
        /// to the value.
        /// </summary>
        internal Binding GetBinding(string strPath)
        {
            return GetBinding(strPath, BindingMode.OneTime, null);
        }

        internal Binding GetBinding(string strPath, BindingMode enmBindingMode)
        {
            return this.GetBinding(strPath, enmBindingMode, null);
        }

        internal Binding GetBinding(string strPath, BindingMode enmBindingMode, IValueConverter objConverter)
        {
            return new Binding(strPath) { Mode = enmBindingMode, Converter = objConverter };
        }

        /// <summary>
        /// Represents Path converter.
        /// </summary>
        /// <para>Converts the icon path to the bitmapImage to be set as the image source</para>
        /// 
        protected class ImageConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The value must be a string or null. Any other type makes this cast throw.
                String strPath = (String)value;
                if (!String.IsNullOrEmpty(strPath))
                {
                    return new System.Windows.Media.Imaging.BitmapImage(Session.Current.GetResourceUri(strPath));
                }
                else
                {
                    // A null or empty path gives no image.
                    return null;
                }



            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The value is returned unchanged. Icon bindings here are OneTime, so nothing is
                // converted back.
                return value;
            }
        }
        #endregion
    }
}
