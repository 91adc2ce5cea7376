using System;
using System.Windows.Controls;
using System.Windows;
using Gizmox.WebGUI.Silverlight;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using Gizmox.WebGUI.Silverlight.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// ToolBar Button Style 
    /// </summary>
    public enum BindableToolBarButtonStyle
    {
        /// <summary>
        /// Button will look like a regular push button.
        /// </summary>
        PushButton = 1,
        /// <summary>
        /// Uses the dropdown button Style.
        /// </summary>
        DropDownButton = 4,
        /// <summary>
        /// Separator.
        /// </summary>
        Separator = 3,
        /// <summary>
        /// Button will turn into a toggle button after being clicked.
        /// </summary>
        ToggleButton = 2
    }

    /// <summary>
    /// Toolbar button bound to server state through ToolBarItemDelegate; the ButtonStyle decides
    /// whether it acts as a push button, a toggle, a dropdown opener or a separator.
    /// </summary>
    public class BindableToolBarItem : ToggleButton
    {
        private FrameworkElement mobjBackgroundElement;
        private FrameworkElement mobjContentElement;
        private FrameworkElement mobjDisabled;
        private FrameworkElement mobjRootElement;
        private FrameworkElement mobjSeperatorElement;

        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(BindableToolBarButtonStyle), typeof(BindableToolBarItem), new PropertyMetadata(new PropertyChangedCallback(OnButtonStylePropertyChanged)));

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableToolBarItem"/> class.
        /// </summary>
        public BindableToolBarItem()
        {
            ThemeManager.ApplyTheme(this);

            // DataContext is cleared before the delegate is attached, so the "Delegate.*" bindings
            // below resolve against the binding manager's context rather than one inherited from
            // the parent.
            this.DataContext = null;
            BindingManager.SetDelegate(this, typeof(ToolBarItemDelegate));

            this.SetBinding(ContentControl.ContentProperty, new Binding("Delegate.Content"));
            this.SetBinding(ToolTipService.ToolTipProperty, new Binding("ToolTip"));

            // ButtonStyle has only a getter, so this binding is the only way its value changes;
            // every change goes through OnButtonStylePropertyChanged.
            this.SetBinding(BindableToolBarItem.ButtonStyleProperty, new Binding("Delegate.ButtonStyle"));
            // IsChecked follows the server "PU" attribute; OnChecked still forces it back to false
            // unless the style is ToggleButton.
            this.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Delegate.IsChecked"));
            this.SetBinding(ContentControl.IsEnabledProperty, new Binding("Delegate.IsEnabled"));

        }

        /// <summary>
        /// Called when [Button Style] property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableToolBarItem objToolBarItem = d as BindableToolBarItem;
            if (objToolBarItem != null)
            {
                // The cast to the enum is safe only because the property is registered with the
                // BindableToolBarButtonStyle type; the first change arrives with the default value
                // 0 as OldValue, which matches no named member.
                objToolBarItem.OnButtonStyleChanged((BindableToolBarButtonStyle)e.OldValue, (BindableToolBarButtonStyle)e.NewValue);
            }
        }

        /// <summary>
        /// Called when [Button Style changed].
        /// </summary>
        /// <param name="oldIsSeperator">The old button style.</param>
        /// <param name="newIsSeperator">The new button style.</param>
        protected virtual void OnButtonStyleChanged(BindableToolBarButtonStyle oldIsSeperator, BindableToolBarButtonStyle newIsSeperator)
        {
            // Visualy update the visuals
            UpdateVisuals(this.IsSeperator);
        }

        /// <summary>
        /// Updates the visuals.
        /// </summary>
        /// <param name="blnIsSeperator">if set to <c>true</c> [is seperator].</param>
        private void UpdateVisuals(bool blnIsSeperator)
        {
            // Template parts can be missing, or not yet applied when the style binding first
            // fires, so each part is null-checked; OnApplyTemplate calls this again once the parts
            // exist.
            if (this.mobjBackgroundElement != null)
            {
                this.mobjBackgroundElement.Visibility = blnIsSeperator ? Visibility.Collapsed : Visibility.Visible;
            }
           
            if (this.mobjContentElement != null)
            {
                this.mobjContentElement.Visibility = blnIsSeperator ? Visibility.Collapsed : Visibility.Visible;
            }

            if (this.mobjDisabled != null)
            {
                this.mobjDisabled.Visibility = blnIsSeperator ? Visibility.Collapsed : Visibility.Visible;
            }

            if (this.mobjRootElement != null)
            {
                // A separator is not clickable, so it shows the arrow cursor instead of the hand.
                this.mobjRootElement.Cursor = blnIsSeperator ? Cursors.Arrow : Cursors.Hand;
            }

            if (this.mobjSeperatorElement != null)
            {
                this.mobjSeperatorElement.Visibility = blnIsSeperator ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Primitives.ButtonBase.Click"/> event.
        /// </summary>      
        protected override void OnClick()
        {
            // The base call runs first so the toggle state is already updated before the server is
            // told about the click.
            base.OnClick();

            // Unbound items, with no server state, do nothing beyond the base click.
            if (BindingManager.IsBinded(this))
            {
                string drop = BindingManager.GetAttribute(this, "DD", "");
                // A non-empty "DD" attribute means the button owns a dropdown menu, so the click
                // opens it locally and sends no click event.
                if (string.IsNullOrEmpty(drop))
                {
                    BindingManager.CreateClickEvent(this);
                    // The click event is queued and then flushed to the server at once.
                    BindingManager.RaiseEvents();
                }
                else
                {
                    BindableContextMenu.ShowDropDownInternal(this);
                }
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.mobjBackgroundElement = this.GetTemplateChild("BackgroundElement") as FrameworkElement;
            this.mobjContentElement = this.GetTemplateChild("ContentElement") as FrameworkElement;
            this.mobjDisabled = this.GetTemplateChild("Disabled") as FrameworkElement;
            this.mobjRootElement = this.GetTemplateChild("RootElement") as FrameworkElement;
            this.mobjSeperatorElement = this.GetTemplateChild("SeperatorElement") as FrameworkElement;

            // The style may have been set before the template existed, so the visuals are
            // refreshed here with the current style.
            this.UpdateVisuals(this.IsSeperator);
        }

        private bool IsSeperator
        {
            get
            {
                return this.ButtonStyle == BindableToolBarButtonStyle.Separator;
            }
        }

        private bool IsToggleButton
        {
            get
            {
                return this.ButtonStyle == BindableToolBarButtonStyle.ToggleButton;
            }
        }

        /// <summary>
        /// Gets the button style.
        /// </summary>
        /// <value>The button style.</value>
        public BindableToolBarButtonStyle ButtonStyle
        {
            get { return (BindableToolBarButtonStyle)GetValue(BindableToolBarItem.ButtonStyleProperty); }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Primitives.ToggleButton.Checked"/> event.     
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)           
        {
            // The base OnChecked is never called, so the Checked event is not raised. Non-toggle
            // styles cannot stay checked: a click that sets IsChecked is undone at once.
            if (!this.IsToggleButton)
            {
                IsChecked = false;
            }         
        }

        public class ToolBarItemDelegate : BindingDelegate
        {
            /// <summary>
            ///Gets the content.
            /// </summary>
            /// <value>Content</value>
            public object Content
            {

                get
                {
                    // The result of this call is discarded.
                    this.State.Parent.IsAttribute("TA", "U");
                    string strText = this.State.Text;
                    BitmapImage objIcon = this.State.Icon;
                    return new BindableTextImageData(strText, objIcon);
                }
            }

            /// <summary>
            ///Gets the Checked state.
            /// </summary>
            /// <value>Checked state</value>
            public bool? IsChecked        
            {
                get
                {
                    // A missing "PU" attribute reads as unchecked.
                    return GetValue("PU", false);
                }
            }

            /// <summary>
            ///Gets the Enabled state of the ToolBarItem.
            /// </summary>
            /// <value>Enabled state</value>
            public bool IsEnabled
            {
                get
                {
                    return GetValue("En", true);
                }
            }

           /// <summary>
            ///Gets the ButtonStyle.
            /// </summary>
            /// <value>The button style.</value>
            public BindableToolBarButtonStyle ButtonStyle
            {
                get
                {
                    // Style codes match the numeric values of BindableToolBarButtonStyle; a
                    // missing attribute reads as "1".
                    string strStyle = GetValue("S", "1");
                    switch (strStyle)
                    {
                                            
                        case "1":
                            return BindableToolBarButtonStyle.PushButton;
                        case "2":
                            return BindableToolBarButtonStyle.ToggleButton;
                        case "3":
                            return BindableToolBarButtonStyle.Separator;
                        case "4":
                            return BindableToolBarButtonStyle.DropDownButton;
                    }
                    // Unknown codes fall back to PushButton rather than failing.
                    return BindableToolBarButtonStyle.PushButton;
                }
            }

            /// <summary>
            /// Called when [attribute change].
            /// </summary>
            /// <param name="strAttribute">The STR attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);

                // Text ("TX") and icon ("I") both feed Content, so a change to either rebuilds the
                // text-and-image data.
                if (strAttribute == "TX" || strAttribute == "I")
                {
                    OnPropertyChanged("Content");
                }
                else if (strAttribute == "S")
                {
                    OnPropertyChanged("ButtonStyle");
                }
                else if (strAttribute == "PU")
                {
                    OnPropertyChanged("IsChecked");
                }
                else if (strAttribute == "En")
                {
                    OnPropertyChanged("IsEnabled");
                }
            }
        }
    }
}
