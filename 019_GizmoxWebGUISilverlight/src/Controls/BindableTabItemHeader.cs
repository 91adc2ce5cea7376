namespace Gizmox.WebGUI.Silverlight.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    #region Class :: BindableTabItemHeader

    /// <summary>
    /// BindableTabItemHeader
    /// </summary>
    public class BindableTabItemHeader : ToggleButton
    {
        #region C'Tor :: Public

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableTabItemHeader"/> class.
        /// </summary>
        public BindableTabItemHeader()
        {
            // The theme is applied in the constructor, so the derived navigation header gets the
            // same theming without code of its own.
            Gizmox.WebGUI.Silverlight.ThemeManager.ApplyTheme(this);
        }
        #endregion C'Tor 
    }

    #endregion Class :: BindableTabItemHeader

    #region Class :: BindableNavigationTabItemHeader

    /// <summary>
    /// Bindable navigation tab item.
    /// </summary>
    public class BindableNavigationTabItemHeader : BindableTabItemHeader
    {
        #region C'Tor :: Public

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableNavigationTabItemHeader"/> class.
        /// </summary>
        public BindableNavigationTabItemHeader()
        {
        }

        #endregion C'Tor
    }
    #endregion Class :: BindableNavigationTabItemHeader 
}
