/*
 * A bare control whose constructor sets its default style key to its own type, so the matching
 * theme style supplies its template.
 */
using System.Windows;
using System.Windows.Controls;


namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableListBoxItemContent : Control
    {
        /// <summary>
        /// New instance
        /// </summary>
        public BindableListBoxItemContent()
        {
            this.DefaultStyleKey = typeof(BindableListBoxItemContent);
        }
    }
}
