/*
 * Makes a label look and act like a hyperlink, with blue underlined text and a hand cursor, and
 * sends its clicks as click events through the binding manager. The base BindableLabel constructor
 * runs first, so the theme, delegate and text bindings are already in place when the link styling
 * is applied.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableLinkLabel : BindableLabel
    {
        #region Fields
        private InputManager mobjInputManager;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableLinkLabel"/> class.
        /// </summary>
        public BindableLinkLabel()
        {
            // These are local values set after the base constructor applies the theme, so they
            // take precedence over theme styles for these three properties.
            this.Foreground = new SolidColorBrush(Colors.Blue);
            this.Cursor = System.Windows.Input.Cursors.Hand;
            this.TextDecorations = System.Windows.TextDecorations.Underline;

            mobjInputManager = new InputManager(this, InputManagerMode.Click);
            mobjInputManager.Click += new RoutedEventHandler(OnClick);
        }
        #endregion Constructor

        #region Event Management

        private void OnClick(object sender, RoutedEventArgs e)
        {
            // Same click path as the image box: create the click event for this control, then
            // raise the pending events.
            BindingManager.CreateClickEvent(this);

            BindingManager.RaiseEvents();
        }

        #endregion Event Management

    }
}
