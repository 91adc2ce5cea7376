using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Drop-down list item that only applies the current theme.
    /// </summary>
    public class BindableComboBoxItem : ListBoxItem
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableComboBoxItem"/> class.
        /// </summary>
        public BindableComboBoxItem()
        {
            ThemeManager.ApplyTheme(this);

        }
        #endregion Constructor
    }
}
