using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents the ListViewHeaderContent.
    /// </summary>
    [TemplateTheme("ListViewHeaderContentStyle")]
    public class BindableListViewHeaderContent
        : BindableListViewItemCellContent
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the BindableListViewHeaderContent class.
        /// </summary>
        public BindableListViewHeaderContent()
        {
            // Own style key so this header cell takes its theme style instead of the base cell's.
            this.DefaultStyleKey = typeof(BindableListViewHeaderContent);
            ThemeManager.ApplyTheme(this);
        }
        #endregion
    }
}
