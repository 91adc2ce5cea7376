/*
 * An items control that lists the bound "Controls" collection as toolbar entries. Each item that
 * is not already a BindableToolBarItem is wrapped in one, and that wrapper is flagged as
 * right-to-left content.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableToolBar : ItemsControl
    {
        public BindableToolBar()
        {
            ThemeManager.ApplyTheme(this);
            RTLSupport.SetIsLayout(this);
            // The relative path "Controls" resolves against the toolbar's DataContext.
            this.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Controls"));
        }
        protected override DependencyObject GetContainerForItemOverride()
        {
            var objBindableToolBarItem = new BindableToolBarItem();
            RTLSupport.SetIsContent(objBindableToolBarItem);
            return objBindableToolBarItem;
        }
        /// <summary>
        /// Items that already are BindableToolBarItem act as their own container, so they skip the
        /// wrapper and the RTL content flag set in GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BindableToolBarItem;
        }
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
        }
    }
}
