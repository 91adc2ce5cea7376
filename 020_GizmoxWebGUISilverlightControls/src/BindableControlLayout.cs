using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Only the grid named ELEMENT_Root is a declared template part; the transforms are looked up
    /// by name in OnApplyTemplate and may be absent, which is why every transform handler checks
    /// for null.
    /// </summary>
    [TemplatePart(Name = "ELEMENT_Root", Type = typeof(Grid))]
    public class BindableControlLayout : BindableContentControl, IInvocationHandler, Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl
    {
        /// <summary>
        /// The dependency properties are registered here rather than inline so each change callback
        /// can be wired to a static forwarder that casts the sender back to this class.
        /// </summary>
        static BindableControlLayout()
        {
            // The error message drives whether an error icon exists at all: a null or empty
            // message removes it, any other text creates it.
            ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string), typeof(BindableControlLayout), new PropertyMetadata(new PropertyChangedCallback(BindableControlLayout.OnErrorMessageChanged)));
            RotateProperty = DependencyProperty.Register("Rotate", typeof(double), typeof(BindableControlLayout), new PropertyMetadata(new PropertyChangedCallback(BindableControlLayout.OnRotateChanged)));
            ScaleXProperty = DependencyProperty.Register("ScaleX", typeof(double), typeof(BindableControlLayout), new PropertyMetadata(new PropertyChangedCallback(BindableControlLayout.OnScaleXChanged)));
            ScaleYProperty = DependencyProperty.Register("ScaleY", typeof(double), typeof(BindableControlLayout), new PropertyMetadata(new PropertyChangedCallback(BindableControlLayout.OnScaleYChanged)));
            SkewXProperty = DependencyProperty.Register("SkewX", typeof(double), typeof(BindableControlLayout), new PropertyMetadata(new PropertyChangedCallback(BindableControlLayout.OnSkewXChanged)));
            SkewYProperty = DependencyProperty.Register("SkewY", typeof(double), typeof(BindableControlLayout), new PropertyMetadata(new PropertyChangedCallback(BindableControlLayout.OnSkewYChanged)));
        }

        /// <summary>
        /// The error icon width offset
        /// </summary>
        private const int errorIconWidth = -16;
        /// <summary>
        /// Holds the _obj border.
        /// </summary>
        private Border mobjBorder = null;
        /// <summary>
        /// Holds the _obj grid.
        /// </summary>
        private Grid mobjGrid = null;
        /// <summary>
        /// The obj error icon
        /// </summary>
        private BindableErrorIcon mobjErrorIcon = null;
        /// <summary>
        /// Holds the rotation
        /// </summary>
        private RotateTransform mobjRotate = null;
        /// <summary>
        /// Holds the scale transform
        /// </summary>
        private ScaleTransform mobjScale = null;
        /// <summary>
        /// Holds the skew transform
        /// </summary>
        private SkewTransform mobjSkew = null;

        /// <summary>
        /// Holds the Scale X DP.
        /// </summary>
        public static readonly DependencyProperty ScaleXProperty;
        /// <summary>
        /// Holds the Scale Y DP.
        /// </summary>
        public static readonly DependencyProperty ScaleYProperty;
        /// <summary>
        /// Holds the Skew X DP.
        /// </summary>
        public static readonly DependencyProperty SkewXProperty;
        /// <summary>
        /// Holds the Skew Y DP.
        /// </summary>
        public static readonly DependencyProperty SkewYProperty;
        /// <summary>
        /// Holds the rotate DP.
        /// </summary>
        public static readonly DependencyProperty RotateProperty;
        /// <summary>
        /// Holds the error message dp
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableControlLayout"/> class.
        /// </summary>
        public BindableControlLayout()
        {
            // The default style key must be set before the theme is applied so the theme resolves
            // the template for this class rather than for the base control.
            DefaultStyleKey = typeof(BindableControlLayout);
            ThemeManager.ApplyTheme(this);

        }

        /// <summary>
        /// Applies the bindings between the control's dependency properties and the control states
        /// </summary>
        protected override void ApplyBindings()
        {
            // Base bindings go first so the bindings below override any property the base class
            // also binds.
            base.ApplyBindings();

            // Bind visibility state
            SetBinding(FrameworkElement.VisibilityProperty, new Binding("Visible"));

            // Bind enabled state
            SetBinding(Control.IsEnabledProperty, new Binding("Enabled"));

            //bind the error message
            SetBinding(BindableControlLayout.ErrorMessageProperty, new Binding("ErrorMessage"));

            // Opacity, rotation, scale and skew come straight from the control state, so the
            // server can change them without rebuilding the control.
            SetBinding(FrameworkElement.OpacityProperty, new Binding("Opacity"));

            SetBinding(BindableControlLayout.RotateProperty, new Binding("Rotation"));
            SetBinding(BindableControlLayout.ScaleXProperty, new Binding("ScaleX"));
            SetBinding(BindableControlLayout.ScaleYProperty, new Binding("ScaleY"));
            SetBinding(BindableControlLayout.SkewXProperty, new Binding("SkewX"));
            SetBinding(BindableControlLayout.SkewYProperty, new Binding("SkewY"));

            //sets the tab navigation mode of the content control
            if (this.Content != null)
            {
                // Cycle keeps tab navigation inside the hosted control instead of letting focus
                // leave it at the last child. Content that is not a Control is left untouched.
                if (this.Content is Control)
                {
                    (this.Content as Control).TabNavigation = KeyboardNavigationMode.Cycle;
                }
            }
        }

        /// <summary>
        /// Called when [error message changed].
        /// </summary>
        /// <param name="objD">The d.</param>
        /// <param name="objE">The e.</param>
        private static void OnErrorMessageChanged(DependencyObject objD, DependencyPropertyChangedEventArgs objE)
        {
            BindableControlLayout objControlLayout = objD as BindableControlLayout;
            if (objControlLayout != null)
                objControlLayout.OnErrorMessageChanged((string)objE.OldValue, (string)objE.NewValue);
        }

        /// <summary>
        /// Handle the error message changed event. 
        /// </summary>
        /// <param name="oldContent">old content.</param>
        /// <param name="newContent">new content.</param>
        protected virtual void OnErrorMessageChanged(string oldContent, string newContent)
        {
            // The icon is created or removed only after the template has supplied the root grid;
            // before that the call does nothing and OnApplyTemplate applies the current state.
            UpdateVisuals(!string.IsNullOrEmpty(newContent));
        }

        /// <summary>
        /// Called when [rotate property changed].
        /// </summary>
        /// <param name="objD">The d.</param>
        /// <param name="objE">The e.</param>
        private static void OnRotateChanged(DependencyObject objD, DependencyPropertyChangedEventArgs objE)
        {
            BindableControlLayout objControlLayout = objD as BindableControlLayout;
            if (objControlLayout != null)
                objControlLayout.OnRotateChanged((double)objE.OldValue, (double)objE.NewValue);
        }

        /// <summary>
        /// Handle the rotate changed event. 
        /// </summary>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        protected virtual void OnRotateChanged(double oldValue, double newValue)
        {
            // Before the template is applied there is no transform to update; OnApplyTemplate
            // later copies the values from the control state, so changes made earlier are not
            // lost.
            if (mobjRotate != null)
                mobjRotate.Angle = newValue;
        }

        /// <summary>
        /// Calleds when [scale X changed].
        /// </summary>
        /// <param name="objD">The d.</param>
        /// <param name="objE">The e.</param>
        private static void OnScaleXChanged(DependencyObject objD, DependencyPropertyChangedEventArgs objE)
        {
            BindableControlLayout objControlLayout = objD as BindableControlLayout;
            if (objControlLayout != null)
                objControlLayout.OnScaleXChanged((double)objE.OldValue, (double)objE.NewValue);
        }

          /// <summary>
        /// Handle the scale x changed event. 
        /// </summary>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        protected virtual void OnScaleXChanged(double oldValue, double newValue)
        {
            if (mobjScale != null)
                mobjScale.ScaleX = newValue;
        }

        /// <summary>
        /// Calleds when [scale Y changed].
        /// </summary>
        /// <param name="objD">The d.</param>
        /// <param name="objE">The e.</param>
        private static void OnScaleYChanged(DependencyObject objD, DependencyPropertyChangedEventArgs objE)
        {
            BindableControlLayout objControlLayout = objD as BindableControlLayout;
            if (objControlLayout != null)
                objControlLayout.OnScaleYChanged((double)objE.OldValue, (double)objE.NewValue);
        }

        /// <summary>
        /// Handle the scale Y changed event. 
        /// </summary>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        protected virtual void OnScaleYChanged(double oldValue, double newValue)
        {
            if (mobjScale != null)
                mobjScale.ScaleY = newValue;
        }

        /// <summary>
        /// Calleds when [skew X changed].
        /// </summary>
        /// <param name="objD">The d.</param>
        /// <param name="objE">The e.</param>
        private static void OnSkewXChanged(DependencyObject objD, DependencyPropertyChangedEventArgs objE)
        {
            BindableControlLayout objControlLayout = objD as BindableControlLayout;
            if (objControlLayout != null)
                objControlLayout.OnSkewXChanged((double)objE.OldValue, (double)objE.NewValue);
        }

        /// <summary>
        /// Handle the X skew changed event. 
        /// </summary>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        protected virtual void OnSkewXChanged(double oldValue, double newValue)
        {
            if (mobjSkew != null)
                mobjSkew.AngleX = newValue;
        }

        /// <summary>
        /// Calleds when [skew Y changed].
        /// </summary>
        /// <param name="objD">The d.</param>
        /// <param name="objE">The e.</param>
        private static void OnSkewYChanged(DependencyObject objD, DependencyPropertyChangedEventArgs objE)
        {
            BindableControlLayout objControlLayout = objD as BindableControlLayout;
            if (objControlLayout != null)
                objControlLayout.OnSkewYChanged((double)objE.OldValue, (double)objE.NewValue);
        }

        /// <summary>
        /// Handle the Y skew changed event. 
        /// </summary>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        protected virtual void OnSkewYChanged(double oldValue, double newValue)
        {
            if (mobjSkew != null)
                mobjSkew.AngleY = newValue;
        }

        /// <summary>
        /// Updates the visuals.
        /// </summary>
        /// <param name="blnHasErrorIcon">if set to <c>true</c> [BLN has error icon].</param>
        private void UpdateVisuals(bool blnHasErrorIcon)
        {
            // Check if composed visuals were already set
            if (mobjGrid != null)
            {
                // Check if has error indicator
                if (blnHasErrorIcon)
                {
                    // Check if element was never created
                    if (mobjErrorIcon == null)
                    {
                        // Create new error icon
                        mobjErrorIcon = new BindableErrorIcon();

                        //get the error icon padding
                        int intPadding = this.ErrorIconPadding;

                        //get the rule to align the error icon
                        switch (this.ErrorIconAlignment)
                        {
                            // Each case uses errorIconWidth minus the padding as a negative margin
                            // on the chosen side, which pushes the icon outside the content edge.
                            // With padding 1 the offset is -16 - 1 = -17 pixels.
                            case 4: //LeftBottom
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Left;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Bottom;
                                mobjErrorIcon.Margin = new Thickness(errorIconWidth - intPadding, 0, 0, 0);
                                break;
                            case 5: //RightBottom
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Right;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Bottom;
                                mobjErrorIcon.Margin = new Thickness(0, 0, errorIconWidth - intPadding, 0);
                                break;
                            case 2: //LeftMiddle
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Left;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Center;
                                mobjErrorIcon.Margin = new Thickness(errorIconWidth - intPadding, 0, 0, 0);
                                break;
                            case 3: //RightMiddle
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Right;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Center;
                                mobjErrorIcon.Margin = new Thickness(0, 0, errorIconWidth - intPadding, 0);
                                break;
                            case 0: //LeftTop
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Left;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Top;
                                mobjErrorIcon.Margin = new Thickness(errorIconWidth - intPadding, 0, 0, 0);
                                break;
                            case 1: //RightTop
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Right;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Top;
                                mobjErrorIcon.Margin = new Thickness(0, 0, errorIconWidth - intPadding, 0);
                                break;
                            // Values outside 0 to 5 fall back to the same placement as 1, which is
                            // also the attribute default.
                            default: //default will be RightTop
                                mobjErrorIcon.HorizontalAlignment = HorizontalAlignment.Right;
                                mobjErrorIcon.VerticalAlignment = VerticalAlignment.Top;
                                mobjErrorIcon.Margin = new Thickness(0, 0, errorIconWidth - intPadding, 0);
                                break;
                        }

                        // Add element to visual children
                        mobjGrid.Children.Add(mobjErrorIcon);

                        //binds the error icon
                        ((IBindableControl)mobjErrorIcon).Bind();
                    }
                }
                else
                {
                    // Check if element was created
                    if (mobjErrorIcon != null)
                    {
                        // Remove element from visual children
                        mobjGrid.Children.Remove(mobjErrorIcon);

                        // Set as null
                        mobjErrorIcon = null;
                    }
                }
            }
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">
        /// 	<see cref="P:System.Windows.Controls.Control.Template"/> is not set and the default <see cref="P:System.Windows.Controls.Control.Template"/> is not available. The default <see cref="P:System.Windows.Controls.Control.Template"/> returns null.</exception>
        public override void OnApplyTemplate()
        {
            // The transforms and the root grid exist only after the base template is applied, so
            // the lookups below must follow this call.
            base.OnApplyTemplate();
            //apply the other transforms
             // Get control state
            ControlState objControlState = DataContext as ControlState;
            // These fetches run on every template application, so a new template replaces any
            // transforms held from an earlier one.
            this.mobjRotate = GetTemplateChild("ELEMENT_Rotate") as RotateTransform;
            this.mobjScale = GetTemplateChild("ELEMENT_Scale") as ScaleTransform;
            this.mobjSkew = GetTemplateChild("ELEMENT_Skew") as SkewTransform;

            // The bound properties may not have fired yet when the template arrives, so the values
            // are copied directly from the state here. Without a ControlState data context the
            // transforms keep their template values.
            if (objControlState != null)
            {
                if (this.mobjRotate != null)
                    this.mobjRotate.Angle = objControlState.Rotation;
                if (this.mobjScale != null)
                {
                    this.mobjScale.ScaleX = objControlState.ScaleX;
                    this.mobjScale.ScaleY = objControlState.ScaleY;
                }
                if (this.mobjSkew != null)
                {
                    this.mobjSkew.AngleX = objControlState.SkewX;
                    this.mobjSkew.AngleY = objControlState.SkewY;
                }
            }
            //get the children grid and update the error visual
            mobjGrid = GetTemplateChild("ELEMENT_Root") as Grid;

            // This catches an error message that was set before the grid existed, when
            // UpdateVisuals could not add the icon.
            UpdateVisuals(this.HasErrorIcon);
        }

        /// <summary>
        /// Called when [content changed].
        /// </summary>
        /// <param name="objOldContent">The obj old content.</param>
        /// <param name="objNewContent">The obj new content.</param>
        protected override void OnContentChanged(object objOldContent, object objNewContent)
        {
            // A placeholder that is not yet loaded is swapped for the real control once it loads.
            // One that is already loaded gets no handler and stays as the content.
            if (objNewContent is BindablePlaceHolder)
            {
                //gets the place holder
                BindablePlaceHolder objPlaceHolder = objNewContent as BindablePlaceHolder;

                //we want to wait until the place holder is fully composed so we can add it to the visual tree
                if (!objPlaceHolder.IsLoaded)
                    objPlaceHolder.Loaded += new EventHandler(OnPlaceHolderLoaded);
            }
            // The new content is bound and registered every time the content changes, including
            // when OnPlaceHolderLoaded swaps the placeholder for the real control.
            if (objNewContent is IBindableControl)
            {
                //binds the new content
                ((IBindableControl)objNewContent).Bind();
            }
            if (objNewContent is IRevisionControl)
            {
                //registers the new content as a revisioned control
                BindingManager.RegisterRevisionedControl(((IRevisionControl)objNewContent));
            }
        }

        /// <summary>
        /// Called when [loaded] fires on the placeholder. we then replace it with it the real control which otherwise would create recursions
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnPlaceHolderLoaded(object sender, EventArgs e)
        {
            //get control state wrapper
            ControlState objControlState = DataContext as ControlState;

            //if the optmized content has changed
            if (objControlState != null)
                //recalculate the content from place holder
                Content = this.GetControlContent(objControlState);
        }

        /// <summary>
        /// Gets the control content.
        /// </summary>
        /// <param name="objControlState">State of the control.</param>
        /// <returns></returns>
        protected object GetControlContent(ControlState objControlState)
        {
            // A fresh control is created from the state on every call; nothing is cached.
            return BindingManager.CreateBindableControl(objControlState);
        }

        /// <summary>
        /// gets the amount of padding for the error icon
        /// </summary>
        public int ErrorIconPadding
        {
            get
            {
                // The attribute is read as a double and truncated to an int; when it is missing
                // the padding defaults to 1.
                return (int)BindingManager.GetAttribute(this, "EIP", 1d);
            }
        }

        /// <summary>
        /// gets the rule for error icon alignment
        /// </summary>
        public int ErrorIconAlignment
        {
            get
            {
                // The default of 1 selects the right-top placement in UpdateVisuals.
                return (int)BindingManager.GetAttribute(this, "EIA", 1d);
            }
        }

        /// <summary>
        /// Gets the HasErrorIcon value which indicates wether we need to display an error icon.
        /// </summary>
        private bool HasErrorIcon
        {
            get
            {
                // This uses the same test as OnErrorMessageChanged, so both paths agree on when an
                // icon is shown.
                return !string.IsNullOrEmpty((string)GetValue(ErrorMessageProperty));
            }
        }

        #region IInvocationHandler Members

        /// <summary>
        /// Raises the invoke method.
        /// </summary>
        /// <param name="objInvocationInfo">The <see cref="Gizmox.WebGUI.Silverlight.State.InvocationInfo"/> instance containing the event data.</param>
        void IInvocationHandler.InvokeMethod(InvocationInfo objInvocationInfo)
        {
            // Check invocation target type
            switch (objInvocationInfo.Prefix)
            {
                // Handle controls
                case "Controls":
                    // Check method name
                    switch (objInvocationInfo.Member)
                    {
                        // Focus
                        case "Focus":

                            // Focus is handled here only when the content is a Control. Otherwise
                            // the invocation stays unhandled and is passed on to the content
                            // below.
                            Control objControl = Content as Control;
                            if (objControl != null)
                            {
                                objControl.Focus();

                                // Mark as handled
                                objInvocationInfo.Handled = true;
                            }

                            break;
                    }
                    break;
            }

            // Check if unhandled
            if (!objInvocationInfo.Handled)
            {
                // Get invocation handler
                IInvocationHandler objInvocationHandler = Content as IInvocationHandler;
                // Any invocation this layout did not handle is forwarded to content that can
                // handle invocations itself; if the content cannot, the invocation is dropped.
                if (objInvocationHandler != null)
                {
                    // Invoke method using handler
                    objInvocationHandler.InvokeMethod(objInvocationInfo);
                }
            }
        }

        #endregion

        #region ITabableControl Members

        /// <summary>
        /// Gets a value indicating whether the element is enabled in the user interface (UI).
        /// </summary>
        /// <returns>
        /// true if the element is enabled; otherwise, false.
        /// </returns>
        bool Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl.Enabled()
        {
            //gets the content
            Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl objControl = this.Content as Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl;
            if (objControl != null)
                return objControl.Enabled();

            // With no tabbable content the layout reports itself as disabled, so tab navigation
            // skips it.
            return false;
        }
        /// <summary>
        /// Sets input focus to the content control.
        /// </summary>
        void Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl.Focus()
        {
            Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl objControl = this.Content as Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl;
            if (objControl != null)
                objControl.Focus();
        }
        #endregion

    }
}
