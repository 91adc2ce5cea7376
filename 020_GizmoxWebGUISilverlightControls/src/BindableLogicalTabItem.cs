/*
 * Declares two tab items built on BindableTabItem. The logical tab item starts collapsed, aligns
 * its content to the top left, and when bound fills itself with a new dock panel that gets its
 * data context. The navigation tab item adds nothing beyond the theme attribute naming its two
 * styles.
 */
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableLogicalTabItem : BindableTabItem
    {

        public BindableLogicalTabItem()
        {
            this.DefaultStyleKey = typeof(BindableLogicalTabItem);
            this.Visibility =  Visibility.Collapsed;
            this.HorizontalContentAlignment =  HorizontalAlignment.Left;
            this.VerticalContentAlignment =  VerticalAlignment.Top;
            ThemeManager.ApplyTheme(this);     
        }

        protected override void ApplyBindings()
        {

            // In the absense of a plan-B we have to build everything crrently from code
            var objBindableDockPanel = new BindableDockPanel();

            // Assining a databinding context to the dock panel
            objBindableDockPanel.DataContext = this.DataContext;
            
            this.Content = objBindableDockPanel;
        }
    }

    [TemplateThemeAttribute(new string[] { "NavigationTabItemStyle", "TabItemStyle" })]
    public class BindableNavigationTabItem : BindableTabItem
    {
        public BindableNavigationTabItem()
        {
        }
    }
}
