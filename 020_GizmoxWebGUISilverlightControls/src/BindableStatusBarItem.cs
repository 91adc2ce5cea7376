using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// The Silverlight implementation of the StatusBarItem.
    /// </summary>
    [TemplateTheme("StatusBarItemStyle")]
    public class BindableStatusBarItem : BindableContentControl
    {
       
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableStatusBarItem"/> class.
        /// </summary>
        public BindableStatusBarItem()
        {
            // The theme is applied per instance, using the StatusBarItemStyle named in the
            // attribute.
            ThemeManager.ApplyTheme(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the bindings.
        /// </summary>
        protected override void ApplyBindings()
        {
            // The base bindings are applied first, then Content is bound to Text, the only
            // property of the status bar item shown here.
            base.ApplyBindings();

            //Bind the only correspondant attribute 
            SetBinding(ContentProperty, new System.Windows.Data.Binding("Text"));
        }

        #endregion


    }
}
