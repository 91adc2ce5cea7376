using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.Controls;

namespace Gizmox.WebGUI.Silverlight
{
    public partial class MainContent : UserControl
    {
        /// <summary>
        /// builds the main objects and layout.
        /// </summary>
        public MainContent()
        {
            // Loads the XAML and sets the mobj fields these properties return. The Grid draws its
            // children in declared order, so later layers sit above earlier ones.
            InitializeComponent();
        }

        /// <summary>
        /// Gets the windows layout panel object.
        /// </summary>
        /// <value>The windows layout panel object.</value>
        internal BindableWindowsLayout Windows
        {
            get { return this.mobjWindows; }
        }

        /// <summary>
        /// Gets the errors layout panel object.
        /// </summary>
        /// <value>The Errors layout panel object.</value>
        internal BindableWindowsLayout Errors
        {
            // Error windows are declared after the popups, so they appear above popups and
            // application windows.
            get { return this.mobjErrors; }
        }
        
        /// <summary>
        /// Gets the popups panel object.
        /// </summary>
        /// <value>The popups panel object.</value>
        internal BindablePopupsPanel Popups
        {
            get { return this.mobjPopups; }
        }

        /// <summary>
        /// Gets the controls panel object.
        /// </summary>
        /// <value>The controls panel object.</value>
        internal BindableDockPanel Controls
        {
            get { return this.mobjControls; }
        }

        /// <summary>
        /// The busy box is the last Grid child, so it is drawn above every other layer.
        /// </summary>
        internal BindableBusyBox BusyBox
        {
            get { return this.mobjBusyBox; }
        }
    }
}
