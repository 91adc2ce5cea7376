using System.Windows;

namespace Gizmox.WebGUI.Silverlight
{
    /// <summary>
    /// Routed event arguments that carry a settable source.
    /// </summary>
    internal class ExtRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Holds the source of the event
        /// </summary>
        private object mobjSource = null;

        /// <summary>
        /// Gets or sets the source of the event.
        /// </summary>
        public object Source
        {
            // Declared with new over RoutedEventArgs.Source, so it is only seen through a
            // reference typed as ExtRoutedEventArgs.
            get { return mobjSource; }
            set { mobjSource = value; }
        }
    }
}
