/*
 * Button that keeps BindableButton's click handling and bindings, changing only its default style
 * key and reapplying the theme in its constructor.
 */
using System.Windows;
using System.Windows.Controls;

using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateTheme("FlatButtonStyle")]
    public class BindableFlatButton : BindableButton
    {
        public BindableFlatButton()
        {
            DefaultStyleKey = typeof(BindableFlatButton);
            // The base constructor has already applied the theme once; it is applied again here
            // after the style key changes.
            ThemeManager.ApplyTheme(this);
        }
        }
}
