/*
 * Defines small, medium and big ribbon bar buttons on BindableButton, each tagged with an ordered
 * list of theme style names; only the medium one changes behavior, stretching its image-and-text
 * content and left-aligning the text after the base bindings run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateTheme(new string[] { "RibbonBarSmallButtonStyle", "RibbonBarBigButtonStyle", "ButtonStyle" })]
    public class BindableRibbonBarSmallButton : BindableButton
    {
    }
    [TemplateTheme(new string[] { "RibbonBarMediumButtonStyle", "RibbonBarBigButtonStyle", "ButtonStyle" })]
    public class BindableRibbonBarMediumButton : BindableButton
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Any other content type, or a null Content, fails the cast and keeps the base layout.
            BindableImageTextContent content = Content as BindableImageTextContent;
            if (content != null)
            {
                content.HorizontalAlignment = HorizontalAlignment.Stretch;
                content.HorizontalTextAlignment = HorizontalAlignment.Left;
            }
        }
    }
    [TemplateTheme(new string[] { "RibbonBarBigButtonStyle", "ButtonStyle" })]
    public class BindableRibbonBarBigButton : BindableButton
    {
    }
}
