#region Using Directives

using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

#endregion

namespace Gizmox.WebGUI.Silverlight
{
    /// <summary>
    /// InputManager is able to manage all inputs produced by the mouse and keyboard, 
    /// ensuring no browser default behavior take place for Silverlight controls.
    /// </summary>
    public class InputManager
    {
        #region Globals
        /// <summary>
        /// Holds the element registered to the input manager.
        /// </summary>
        private FrameworkElement mobjElement;

        /// <summary>
        /// Holds the element's click mode.
        /// </summary>
        private ClickMode menmClickMode;

        /// <summary>
        /// Holds the input manager mode.
        /// </summary>
        private InputManagerMode menmMode;

        /// <summary>
        /// Holds a value indicating whether the input manager is in pressed mode.
        /// </summary>
        private bool mblnIsPressed;

        /// <summary>
        /// Holds a value indicating whether the element holds the mouse capture from a press.
        /// </summary>
        private bool mblnIsMouseCaptured;

        /// <summary>
        /// Occurs when the element is clicked.
        /// </summary>
        public event RoutedEventHandler Click;

        /// <summary>
        /// Holds the last known mouse position.
        /// </summary>
        private Point mobjMousePosition;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new <b>InputManager</b> class given the FrameworkElement parent this input manager and the input manager mode.
        /// </summary>
        /// <param name="objElement">FrameworkElement.</param>
        /// <param name="enmMode">InputManagerMode.</param>
        public InputManager(FrameworkElement objElement, InputManagerMode enmMode)
        {
            this.mobjElement = objElement;
            this.menmMode = enmMode;

            //Switch according to the mode
            switch (this.menmMode)
            {
                case InputManagerMode.Click:

                    //Register the required events
                    this.mobjElement.MouseLeftButtonDown += OnMouseLeftButtonDown;
                    this.mobjElement.MouseLeftButtonUp += OnMouseLeftButtonUp;
                    this.mobjElement.MouseMove += OnMouseMove;

                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the MouseLeftButtonUp event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Check and handle arguments
            if (e == null)
            {
                // Checked before the Handled test, so a null argument throws instead of being
                // ignored.
                throw new ArgumentNullException("e");
            }

            //Check if not handled
            if (!e.Handled)
            {
                //Check if element is enabled
                //We also need to handle the release mouse behavior for unpressed mode
                if (IsEnabled && ClickMode != ClickMode.Hover)
                {
                    //Handle the event
                    e.Handled = true;

                    //Check if ClickMode Click and mouse was pressed and hover
                    if (!IsSpaceKeyDown && this.IsPressed && (ClickMode == ClickMode.Release))
                    {
                        // Click fires only if the press began on this element and the pointer is
                        // still inside it. IsPressed turns false when the mouse moves outside.
                        OnClick();
                    }

                    //Release mouse capture only if needed
                    if (!IsSpaceKeyDown)
                    {
                        // Released on every qualifying mouse-up, even when no click fired, so the
                        // element never keeps the capture.
                        this.mobjElement.ReleaseMouseCapture();
                        this.mblnIsMouseCaptured = false;
                        IsPressed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseMove event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Check and handle arguments
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            //We need to constantly track the mouse position for IsPressed state
            this.mobjMousePosition = e.GetPosition(this.mobjElement);

            //Check if not handled
            if (!e.Handled &&
                //The mouse button should be pressed
                this.mblnIsMouseCaptured &&
                //Check if element is enabled
                IsEnabled &&
                //We also need to handle the release mouse behavior for unpressed mode
                ClickMode != ClickMode.Hover &&
                //Avoid processing original click raised by space bar
                !IsSpaceKeyDown)
            {
                //Check if the mouse is valid and update the pressed state value
                //This mechanism will allow the button to behave similar to the browser button mechanism 
                //so when you press the button, then move the mouse away and release, the button will turn in non-pressed state.
                this.IsPressed = IsValidMousePosition();

                e.Handled = true;
            }
        }

        /// <summary>
        /// Determines whether the mouse button is currently inside the element boundaries.
        /// </summary>
        internal bool IsValidMousePosition()
        {
            // The bounds are inclusive and taken relative to the element. For example, a 100x20
            // element accepts X from 0 to 100 and Y from 0 to 20.
            return (this.mobjMousePosition.X >= 0 && this.mobjMousePosition.X <= this.mobjElement.ActualWidth && this.mobjMousePosition.Y >= 0 && this.mobjMousePosition.Y <= this.mobjElement.ActualHeight);
        }

        /// <summary>
        /// Handles the LeftMouseButtonDown event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //Check if mouse button wasn't already handled by another control
            if (!e.Handled)
            {
                //Check if element is enabled
                if (IsEnabled && ClickMode != ClickMode.Hover)
                {
                    //Handle mouse event
                    e.Handled = true;
                    try
                    {
                        //Focus control, required to accept LostFocus and GotFocus events
                        Focus();
                        //Capture the the callback will wait for left mouse right hold and not out (LostFocus perspective)
                        if (this.mobjElement.CaptureMouse())
                        {
                            //Set the pressed as true
                            IsPressed = true;
                            this.mblnIsMouseCaptured = true;
                        }
                    }
                    finally
                    {
                        //Update Visual States for IsPressed property
                        UpdateVisualState();
                    }

                    //Check if ClickMode Press
                    if (ClickMode == ClickMode.Press)
                    {
                        //Invoke the Click event handlers within the callback method
                        OnClick();
                    }
                }
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Updates the visual state.
        /// </summary>
        private void UpdateVisualState()
        {
        }

        /// <summary>
        /// Fires the Click event for the associated button.
        /// </summary>
        protected virtual void OnClick()
        {
            if (Click != null)
            {
                RoutedEventArgs objArgs = new RoutedEventArgs();
                objArgs.Source = this.mobjElement;
                // The sender is this manager, not the element. The element is passed as the event
                // args' Source.
                Click(this, objArgs);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether element space key is down.
        /// </summary>
        private bool IsSpaceKeyDown
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Set focus on the element.
        /// </summary>
        private void Focus()
        {
            //Check if element is Control
            Control objControl = this.mobjElement as Control;
            if (objControl != null)
            {
                objControl.Focus();
            }
        }

        /// <summary>
        /// Gets or sets the event type in which the Click action should be triggered, by default being Click.
        /// </summary>
        public ClickMode ClickMode
        {
            get
            {
                return this.menmClickMode;
            }
            set
            {
                this.menmClickMode = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether control is enabled.
        /// </summary>
        private bool IsEnabled
        {
            get
            {
                //Check if element is Control
                Control objControl = this.mobjElement as Control;
                //Current simlulation mechanism to disallow controls to be enabled if one of its containers is disabled. 
                return objControl == null || objControl.IsEnabled;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the element is in the 'Pressed' visual state.
        /// </summary>
        public bool IsPressed
        {
            get
            {
                return this.mblnIsPressed;
            }
            set
            {
                this.mblnIsPressed = value;
            }
        }
        #endregion
    }
}
