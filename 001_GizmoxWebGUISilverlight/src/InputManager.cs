using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Controls;
using System.ComponentModel;
using System.Windows.Input;

namespace Gizmox.WebGUI.Silverlight
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class InputManager
    {
        /// <summary>
        /// Holds the manager's mode
        /// </summary>
        private InputManagerMode menmMode;
        
        /// <summary>
        /// Holds the button state
        /// </summary>
        private bool mblnIsPressed = false;

        /// <summary>
        /// Holds whether the element holds the mouse capture
        /// </summary>
        private bool mblnIsMouseCaptured = false;
        
        /// <summary>
        /// Holds a current mouse position
        /// </summary>
        private Point mobjMousePosition;

        /// <summary>
        /// Holds a current click mode
        /// </summary>
        private System.Windows.Controls.ClickMode menmClickMode = ClickMode.Release;
        
        /// <summary>
        /// Holds a reference to the sender object
        /// </summary>
        private FrameworkElement mobjElement = null;

        /// <summary>
        /// Initializes the InputManager control
        /// </summary>
        /// <param name="objElement">The element to be managed</param>
        /// <param name="enmMode">The manager's mode</param>
        public InputManager(FrameworkElement objElement, InputManagerMode enmMode)
        {
            mobjElement = objElement;
            menmMode = enmMode;
            // Only Click mode hooks mouse events; any other mode builds a manager that never
            // raises Click.
            if (menmMode == InputManagerMode.Click)
            {
                mobjElement.MouseLeftButtonDown += OnMouseLeftButtonDown;
                mobjElement.MouseLeftButtonUp += OnMouseLeftButtonUp;
                mobjElement.MouseMove += OnMouseMove;
                mobjElement.LostMouseCapture += OnLostMouseCapture;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the button is enabled.
        /// </summary>
        private bool IsEnabled
        {
            get
            {
                Control objControl = mobjElement as Control;
                if (objControl != null)
                {
                    // Any Control can report disabled; other elements always count as enabled.
                    return objControl.IsEnabled;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the space key was down when the button was pressed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the space key was down when the button was pressed; otherwise, <c>false</c>.
        /// </value>
        private bool IsSpaceKeyDown
        {
            // Always false, so every space-key condition in the mouse handlers passes.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ButtonBase is currently pressed.
        /// </summary>
        public bool IsPressed
        {
            get { return mblnIsPressed; }
            set { mblnIsPressed = value; }
        }

        /// <summary>
        /// Gets or sets the way to handle mouse click.
        /// </summary>
        public System.Windows.Controls.ClickMode ClickMode
        {
            get { return menmClickMode; }
            set { menmClickMode = value; }
        }

        /// <summary>
        /// Occurs when a System.Windows.Controls.Button is clicked.
        /// </summary>
        public event RoutedEventHandler Click;

        /// <summary>
        /// Raises the Click event.
        /// </summary>
        protected virtual void OnClick()
        {
            if (Click != null)
            {
                ExtRoutedEventArgs objRoutedEventArgs = new ExtRoutedEventArgs();
                // Handlers read the managed element from this Source, since the sender is the
                // manager itself.
                objRoutedEventArgs.Source = mobjElement;
                
                Click(this, objRoutedEventArgs);
            }
        }

        /// <summary>
        /// Handles input events that occur when the control is clicked.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops other handlers and a second manager from treating
            // the same press.
            if (!e.Handled && IsEnabled && (ClickMode != ClickMode.Hover))
            {
                e.Handled = true;

                try
                {
                    // Focus is taken before capture so the pressed state depends only on capture
                    // succeeding.
                    Focus();

                    // Needs to be called last as a click handler can actually cause this code
                    // to get skipped.
                    if (mobjElement.CaptureMouse())
                    {
                        // Without mouse capture the control is not marked pressed, so the release
                        // produces no Release-mode click.
                        IsPressed = true;
                        mblnIsMouseCaptured = true;
                    }
                }
                finally
                {
                    // Runs even if focusing or capture throws.
                    UpdateVisualState();
                }

                // Raise the Click event if necessary
                if (ClickMode == ClickMode.Press)
                {
                    // Press mode clicks on the way down, after the pressed state is set.
                    OnClick();
                }
            }
        }

        /// <summary>
        /// Handles input events that occur when the mouse is released.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            if (!e.Handled && IsEnabled && (ClickMode != ClickMode.Hover))
            {
                e.Handled = true;
                // Release mode clicks only if the button is still pressed, that is the pointer has
                // not left the element while held.
                if (!IsSpaceKeyDown && IsPressed && (ClickMode == ClickMode.Release))
                {
                    OnClick();
                }
                if (!IsSpaceKeyDown)
                {
                    // Capture is dropped and the pressed state cleared after any click, on every
                    // unhandled release.
                    mobjElement.ReleaseMouseCapture();
                    mblnIsMouseCaptured = false;
                    IsPressed = false;
                }
            }
        }

        /// <summary>
        /// Handles input events that occur when the mouse pointer moves.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Position is relative to the element, so inside means 0..ActualWidth and
            // 0..ActualHeight.
            mobjMousePosition = e.GetPosition(mobjElement);
            if (mblnIsMouseCaptured && IsEnabled && !IsSpaceKeyDown && (ClickMode != ClickMode.Hover))
            {
                // Leaving the bounds clears the pressed state; moving back in while captured sets
                // it again.
                IsPressed = IsValidMousePosition();
            }
        }

        /// <summary>
        /// Handles the loss of mouse capture.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            mblnIsMouseCaptured = false;
        }

        /// <summary>
        /// Focuses the button.
        /// </summary>
        private void Focus()
        {
            Control objControl = mobjElement as Control;
            if (objControl != null)
            {
                objControl.Focus();
            }
        }

        /// <summary>
        /// Updates the visual state.
        /// </summary>
        private void UpdateVisualState()
        {
        }

        /// <summary>
        /// Determines whether the mouse position is valid.
        /// </summary>
        /// <returns>true if valid, otherwise false.</returns>
        internal bool IsValidMousePosition()
        {
            // Edges are inclusive, so a point exactly on the width or height still counts as
            // inside.
            return (mobjMousePosition.X >= 0 && mobjMousePosition.X <= mobjElement.ActualWidth && mobjMousePosition.Y >= 0 && mobjMousePosition.Y <= mobjElement.ActualHeight);
        }

        /// <summary>
        /// Handles Shift key navigation.
        /// </summary>
        /// <param name="objCurrentElementState">Currenet element state</param>
        /// <param name="blnShiftKey">If shift was pressed.</param>
        public static void HandleTabKeyBehavior(FrameworkElement objCurrentElementState, bool blnShiftKey)
        {
            ElementState objState = BindingManager.GetElementState(objCurrentElementState);
            if (objState != null)
            {
                
                //Get target element based on current state and direction.
                FrameworkElement objTargetElement = GetTabKeyTargetElement(objState, blnShiftKey);
                if (objTargetElement != null)
                {
                    // The target found is focused if it or its content implements ITabableControl;
                    // otherwise Tab does nothing.
                    ITabableControl objTabableControl = objTargetElement as ITabableControl;
                    if (objTabableControl == null && objTargetElement is ContentControl)
                    {
                        objTabableControl = ((ContentControl)objTargetElement).Content as ITabableControl;
                    }
                    if (objTabableControl != null)
                    {
                        objTabableControl.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the tab key target element.
        /// </summary>
        /// <param name="objCurrentElementState">State of the current element.</param>
        /// <param name="blnBackwards">Shift key was pressed.</param>
        /// <returns></returns>
        private static FrameworkElement GetTabKeyTargetElement(ElementState objCurrentElementState, bool blnBackwards)
        {
            bool blnIsValid = false;
            FrameworkElement objTargetElement = null;
            ElementState objTargetState = GetTabKeyTargetState(objCurrentElementState, blnBackwards);

            //While target element not found.
            while (objTargetState != null)
            {
                objTargetElement = Session.GetElementByState(objTargetState);
                blnIsValid = false;
                if (objTargetElement != null)
                {
                    // Assumes every element Session returns for a state is a ContentControl; any
                    // other type throws an InvalidCastException here.
                    if (!(((ContentControl)objTargetElement).Content is ITabableControl) || !IsSelectableTabControl(objTargetState))
                    {
                        objTargetState = GetTabKeyTargetState(objTargetState, blnBackwards);
                        blnIsValid = true;
                    }
                }

                // Stops on an unmapped state, on an accepted target or when no further candidate
                // exists; the last element looked up is returned even if it was rejected.
                if (!blnIsValid || objTargetState == null)
                {
                    break;
                }
            }

            return objTargetElement;
        }

        /// <summary>
        /// Gets the tab key target element.
        /// </summary>
        /// <param name="objSourceState">Source element state.</param>
        /// <param name="blnBackwards">Shift key was pressed</param>
        private static ElementState GetTabKeyTargetState(ElementState objSourceState, bool blnBackwards)
        {
            ElementState objTargetState = null;

            //Iterating on sibling controls.
            objTargetState = GetTabKeyNextTargetState(objSourceState, blnBackwards);
            
            if (objTargetState != null)
            {
                objTargetState = GetTabKeyContentTargetStateOfSelf(objTargetState, blnBackwards);
            }

            if (objTargetState == null)
            {
                // No parent throws here, so the source must always sit under an "F" state or below
                // one.
                ElementState objParentState = objSourceState.Parent;
                // Climbs parents recursively until an "F" state is reached, where the search wraps
                // to the first or last child.
                if (objParentState.Name != "F")
                {
                    //Get parent by recursive call.
                    objTargetState = GetTabKeyTargetState(objParentState, blnBackwards);
                }
                else
                {
                    // At the "F" level, running past the end wraps round to the start, or the end
                    // when going backwards.
                    objTargetState = GetTabKeyFirstTargetState(objParentState, blnBackwards);
                    if (objTargetState != null)
                    {
                        objTargetState = GetTabKeyContentTargetStateOfSelf(objTargetState, blnBackwards);
                    }
                }
            }

            return objTargetState;
        }

        /// <summary>
        /// Gets the tab key target element or returns null.
        /// </summary>
        /// <param name="objSourceState">The parent state</param>
        /// <param name="blnBackwards">Shift key was pressed</param>
        private static ElementState GetTabKeyNextTargetState(ElementState objSourceState, bool blnBackwards)
        {
            bool blnFoundSource = false;
            bool blnIsFirst = true;
            int intSourceTabIndex;
            int intTabIndex = -1;

            ControlState objTargetElementState = null;
            string strStateId = string.Empty;

            if (objSourceState != null)
            {
                // A missing TI attribute counts as tab index 0.
                intSourceTabIndex = (int)objSourceState.GetAttribute("TI", 0);
                strStateId = objSourceState.Id;

                //If forwards
                if (!blnBackwards)
                {
                    // Forward search tracks the smallest index above the source, so it starts from
                    // the highest possible value.
                    intTabIndex = int.MaxValue;
                }

                ElementState objParentState = objSourceState.Parent;
                if (objParentState != null)
                {
                    if (blnBackwards)
                    {
                        // Copied into a list so it can be walked from the end by index.
                        List<ControlState> objControls = new List<ControlState>(((ControlState)objParentState).Controls);
                        //Looping on all controls of parent from end to start
                        for (int intIndex = objControls.Count - 1; intIndex >= 0; intIndex--)
                        {
                            ControlState objControlState = objControls[intIndex];
                            int intControlTabIndex = (int)objControlState.GetAttribute("TI", 0);
                            // The source itself is never a candidate; seeing it only marks that
                            // later siblings follow it in order.
                            if (strStateId != objControlState.Id)
                            {
                                if (intControlTabIndex <= intSourceTabIndex && intControlTabIndex >= intTabIndex)
                                {
                                    //Found source element
                                    if (blnFoundSource)
                                    {
                                        // A sibling after the source with the same tab index wins
                                        // at once, so equal indices keep document order.
                                        if (intControlTabIndex == intSourceTabIndex)
                                        {
                                            return objControlState;
                                        }
                                        else
                                        {
                                            //If its the first item in the list and its the same one
                                            bool blnSameTabIndex = blnIsFirst && blnFoundSource != false && intControlTabIndex == intTabIndex;
                                            if (!(intControlTabIndex <= intTabIndex && !blnSameTabIndex))
                                            {
                                                intTabIndex = intControlTabIndex;
                                                objTargetElementState = objControlState;
                                                blnIsFirst = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Before the source, only siblings with a different tab
                                        // index are kept, the highest one not above the source.
                                        if (intControlTabIndex > intTabIndex && intSourceTabIndex != intControlTabIndex)
                                        {
                                            intTabIndex = intControlTabIndex;
                                            objTargetElementState = objControlState;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                blnFoundSource = true;
                            }
                        }
                    }
                    else
                    {
                        //Looping on all controls of parent from start to end
                        foreach (ControlState objControlState in ((ControlState)objParentState).Controls)
                        {
                            int intControlTabIndex = (int)objControlState.GetAttribute("TI", 0);
                            if (strStateId != objControlState.Id)
                            {
                                // Forward range: siblings with a tab index from the source's up to
                                // the best so far.
                                if (intControlTabIndex >= intSourceTabIndex && intControlTabIndex <= intTabIndex)
                                {
                                    //Found source element
                                    if (blnFoundSource)
                                    {
                                        if (intControlTabIndex == intSourceTabIndex)
                                        {
                                            // The first later sibling with the same tab index is
                                            // taken at once, e.g. source TI 2 goes to the next TI
                                            // 2 sibling.
                                            return objControlState;
                                        }
                                        else
                                        {
                                            //If its the first item in the list and its the same one
                                            bool blnSameTabIndex = blnIsFirst && blnFoundSource && intControlTabIndex == intTabIndex;
                                            if (!(intControlTabIndex >= intTabIndex && !blnSameTabIndex))
                                            {
                                                intTabIndex = intControlTabIndex;
                                                objTargetElementState = objControlState;
                                                blnIsFirst = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Before the source, an equal tab index is skipped, since
                                        // it comes earlier in tab order.
                                        if (intControlTabIndex < intTabIndex && intSourceTabIndex != intControlTabIndex)
                                        {
                                            intTabIndex = intControlTabIndex;
                                            objTargetElementState = objControlState;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                blnFoundSource = true;
                            }
                        }
                    }
                }
            }

            return objTargetElementState;
        }

        /// <summary>
        /// Validates if element state is selectable control.
        /// </summary>
        /// <param name="objElementState">Element state to validate.</param>
        /// <returns></returns>
        private static bool IsSelectableTabControl(ElementState objElementState)
        {
            // Needs no SA attribute and nonzero En and V; missing En or V count as 1, that is
            // enabled and visible.
            if (!objElementState.HasAttribute("SA") 
                && objElementState.GetAttribute("En", 1.0) != 0.0
                && objElementState.GetAttribute("V", 1.0) != 0.0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the tab key target state.
        /// </summary>
        /// <param name="objTargetState">State of the target.</param>
        /// <param name="blnBackwards">Shift key was pressed.</param>
        private static ElementState GetTabKeyContentTargetStateOfSelf(ElementState objTargetState, bool blnBackwards)
        {
            ElementState objState = GetTabKeyFirstTargetState(objTargetState, blnBackwards);
            if (objState != null)
            {
                // Recurses until the state has no selectable child, so Tab lands on a leaf; a deep
                // tree gives a deep recursion.
                return GetTabKeyContentTargetStateOfSelf(objState, blnBackwards);
            }
            else
            {
                return objTargetState;
            }
        }

        /// <summary>
        /// Gets the tab key target first child element or returns null.
        /// </summary>
        /// <param name="objParentState">The parent state</param>
        /// <param name="blnBackwards">Shift Key Was Pressed</param>
        /// <returns></returns>
        private static ElementState GetTabKeyFirstTargetState(ElementState objParentState, bool blnBackwards)
        {
            int intLowestIndex = int.MaxValue;
            int intHighestIndex = -1;
            int intTabIndex;
            ElementState objTargetElementState = null;

            //Iterating on child controls.
            if (objParentState != null)
            {
                foreach (ControlState objControlState in ((ControlState)objParentState).Controls)
                {
                    if (IsSelectableTabControl(objControlState))
                    {
                        if (!blnBackwards)
                        {
                            // A missing TI sorts last going forward, while TI 1 is taken at once
                            // as the lowest possible first stop.
                            intTabIndex = (int)objControlState.GetAttribute("TI", int.MaxValue);
                            if (intTabIndex == 1)
                            {
                                return objControlState;
                            }
                            if (intTabIndex < intLowestIndex)
                            {
                                intLowestIndex = intTabIndex;
                                objTargetElementState = objControlState;
                            }
                        }
                        else
                        {
                            // Backwards picks the highest tab index, and a missing TI sorts first
                            // as -1.
                            intTabIndex = (int)objControlState.GetAttribute("TI", -1);
                            if (intTabIndex > intHighestIndex)
                            {
                                intHighestIndex = intTabIndex;
                                objTargetElementState = objControlState;
                            }
                        }
                    }
                }
            }

            return objTargetElementState;
        }
    }
}
