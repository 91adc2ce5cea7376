/*
 * A Silverlight tab control whose items come from the "Controls" collection of its data context,
 * with each ControlState item wrapped in a BindableTabItem that shows a dock panel bound to that
 * state's own child controls. When a container is prepared, the state's Tag is set to the tab
 * item, its header element is added to the template's headers panel, and it is selected if its Id
 * matches the data context's Selected value. Selection changes read those Tags back to flip
 * IsSelected, update the header text and create a "ValueChange" event through BindingManager.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableTabControl : BindableSelector
    {
        #region Constructors
        public BindableTabControl()
        {
            ThemeManager.ApplyTheme(this);
            // Items therefore follow whatever DataContext is set, so each item is expected to be a
            // ControlState child.
            this.SetBinding(BindableTabControl.ItemsSourceProperty, new Binding("Controls"));
        }
        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BindableTabItem();
        }
        /// <summary>
        /// An item that is already a BindableTabItem is used as is; any other item gets a new
        /// BindableTabItem from GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BindableTabItem;
        }

        /// <summary>
        /// Null when DataContext is not a ControlState, so no item is auto-selected while
        /// containers are prepared.
        /// </summary>
        private string SelectedTabId
        {
            get
            {
                ControlState objControlState = this.DataContext as ControlState;
                if (objControlState != null)
                {
                    return objControlState.Selected;
                }
                return null;
            }
        }
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var objControlState = item as ControlState;
            if (objControlState != null)
            {
                // This back-link is what OnSelectionChanged uses to find the tab item for added
                // and removed items.
                objControlState.Tag = element;
                var objDockPanel = new BindableDockPanel();
                objDockPanel.ItemsSource = objControlState.Controls;
                var objTabItem = (BindableTabItem) element;
                objTabItem.Content = objDockPanel;
                objTabItem.TabControl = this;

                // The headers panel exists only after OnApplyTemplate, so a container prepared
                // before that gets no header added here.
                if (mobjHeadersPanel != null)
                {
                    mobjHeadersPanel.Children.Add(objTabItem.HeaderElement);
                }

                if (objControlState.Id == SelectedTabId)
                {
                    SelectedItem = item;
                }
            }
        }
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            var objTabItem = element as BindableTabItem;
            if (objTabItem != null && mobjHeadersPanel != null)
            {
                // Mirrors the add in PrepareContainerForItemOverride so headers of removed items
                // do not stay in the panel.
                mobjHeadersPanel.Children.Remove(objTabItem.HeaderElement);
            }
        }


        private Panel mobjHeadersPanel;
        private TextBlock mobjHeaderText;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template lacking either named part leaves the field null, and every use checks for
            // that.
            mobjHeadersPanel = GetTemplateChild("ELEMENT_HeadersRoot") as Panel;
            mobjHeaderText = GetTemplateChild("ELEMENT_TabControlText") as TextBlock;
        }

        #region Binding
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            BindableTabItem objTabItem = null;

            foreach (var item in e.RemovedItems)
            {
                ControlState objControlState = item as ControlState;
                if (objControlState != null)
                {
                    var objPrevTabItem = objControlState.Tag as BindableTabItem;
                    if (objPrevTabItem != null)
                    {
                        objPrevTabItem.IsSelected = false;
                    }
                }
            }

            foreach (var item in e.AddedItems)
            {
                ControlState objControlState = item as ControlState;
                if (objControlState != null)
                {
                    var objNewTabItem = objControlState.Tag as BindableTabItem;
                    if (objNewTabItem != null)
                    {
                        objTabItem = objNewTabItem;
                        objNewTabItem.IsSelected = true;

                        if (mobjHeaderText != null)
                        {
                            mobjHeaderText.Text = objNewTabItem.ItemText;
                        }
                    }
                }
            }

            // objTabItem is the last added item with a tab item; no event is created when nothing
            // was deselected, as on the first selection, or while binding is suspended.
            if (e.RemovedItems.Count > 0 && objTabItem != null && !BindingManager.IsSuspended)
            {
                var objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                objEvent.SetProperty("Value", (FrameworkElement)objTabItem);

                // RaiseEvents is called at once only for a tab not yet loaded or when GotFocus
                // counts as critical.
                if (!objTabItem.IsLoaded || BindingManager.IsCriticalEvent(this, EventTypes.GotFocus))
                    BindingManager.RaiseEvents();
            }
        }
        #endregion        
    }
}
