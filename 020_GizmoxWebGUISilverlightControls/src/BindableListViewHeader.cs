using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;
using ListControl = Gizmox.WebGUI.Silverlight.Controls.BindableListView;
using Gizmox.WebGUI.Silverlight.Common.Types;
using System.Windows.Controls.Primitives;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a bindable ListView header.
    /// </summary>
    [TemplateTheme("ListViewHeaderStyle")]
    public class BindableListViewHeader
        : Button
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the BindableListViewHeader class.
        /// </summary>
        public BindableListViewHeader()
        {
            ThemeManager.ApplyTheme(this);

            this.Click += new RoutedEventHandler(OnHeaderClick);
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(OnIsEnabledChanged);
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// The resize grip; hidden while the header is disabled so a disabled column cannot be
        /// resized.
        /// </summary>
        private FrameworkElement mobjResizingElement = null;
        #endregion
     
        private void ChangeVisualState(bool useTransitions)
        {
            if (this.mobjResizingElement != null)
            {
                if(this.IsEnabled)
                    this.mobjResizingElement.Visibility = Visibility.Visible;
                else
                    this.mobjResizingElement.Visibility = Visibility.Collapsed;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no "ResizingElement", the header can only be clicked for
            // sorting, not resized.
            this.mobjResizingElement = this.GetTemplateChild("ResizingElement") as FrameworkElement;
            if (this.mobjResizingElement != null)
            {
                Gizmox.WebGUI.Silverlight.DragManager objDragManager = new DragManager(this.mobjResizingElement);
                objDragManager.DragDelta += new DragDeltaEventHandler(OnHeaderResizing);
                objDragManager.DragCompleted += new DragCompletedEventHandler(OnHeaderResized);
            }

            ChangeVisualState(false);
        }

        /// <summary>
        /// Handles the mouse click event for the sort header and raises the Sort event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderClick(object sender, RoutedEventArgs e)
        {
            // Any click sends a Sort event to the server; the sort order is decided there.
            Event objEvent = BindingManager.CreateEvent(this, "Sort");
            BindingManager.RaiseEvents();
        }

        /// <summary>
        /// Handles the completion of the header resizing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderResized(object sender, DragCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the mouse drag event for the sort header.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHeaderResizing(object sender, DragDeltaEventArgs e)
        {
            ListControl.BindableListViewColumnDelegate oDelegate = base.DataContext as ListControl.BindableListViewColumnDelegate;

            if (oDelegate != null)
            {
                // Each drag step adds its horizontal change to the column width, so dragging 15 px
                // right on a 100 px column gives 115.
                oDelegate.Width += e.HorizontalChange;
            }
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.ChangeVisualState(true);
        }
    }
}
