/*
 * Lets the user drag a splitter inside a BindableDockPanelLayout to resize the docked sibling
 * before it. When a drag starts, the splitter walks up the visual tree to find the layout panel
 * and the panel child that holds the splitter. It then picks as target the last earlier child with
 * the same dock value, plus a sign taken from that target's dock. Each drag delta adds the signed
 * change to the target's H or W attribute and invalidates the panel's layout, and drag completion
 * sends one SplitterMoved event with the final size and position. The dock of the splitter's own
 * control state decides both the drag axis and the resize cursor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateThemeAttribute(new string[] { "SplitterStyle" })]
    public class BindableSplitter : Control
    {
        #region Private members
        /// <summary>
        /// The starting x location.
        /// </summary>
        private double mdblStartX = 0;

        /// <summary>
        /// The starting y location.
        /// </summary>
        private double mdblStartY = 0;

        /// <summary>
        /// The resizing factor.
        /// </summary>
        private int mintResizingFactor = 1;

        /// <summary>
        /// The layout panel.
        /// </summary>
        private BindableDockPanelLayout mobjLayoutPanel = null;

        /// <summary>
        /// The drag manager.
        /// </summary>
        private DragManager mobjDragManager = null;

        /// <summary>
        /// The resizeing target.
        /// </summary>
        private FrameworkElement mobjResizingTarget = null;

        /// <summary>
        /// The control state.
        /// </summary>
        private ControlState mobjControlState = null;

        #endregion

        #region Constructors

        /// <summary>
        /// New instance.
        /// </summary>
        public BindableSplitter()
        {
            this.DefaultStyleKey = typeof(BindableSplitter);
            ThemeManager.ApplyTheme(this);

            // The drag manager reports start, movement and end. OnDragStarted must run first,
            // because it records the start offsets and picks the target and panel that the other
            // two handlers use.
            mobjDragManager = new DragManager(this);
            if (mobjDragManager != null)
            {
                mobjDragManager.DragDelta += OnDragDelta;
                mobjDragManager.DragStarted += OnDragStarted;
                mobjDragManager.DragCompleted += OnDragCompleted;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets if the resizing is in vertical state.
        /// </summary>
        private bool IsVerticalChange
        {
            // Left and Right docks resize widths, and every other dock value is treated as a
            // height resize. This reads mobjControlState, so it depends on OnApplyTemplate having
            // found a ControlState.
            get
            {
                if (mobjControlState.Dock == StateDock.Left || mobjControlState.Dock == StateDock.Right)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Overrides the default onApplyTemplate method.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The orientation comes from the splitter's own state, not the target's. Subscribing
            // here keeps the cursor in step when that state's dock changes later.
            mobjControlState = BindingManager.GetElementState(this) as ControlState;
            if (mobjControlState != null)
            {
                mobjControlState.PropertyChanged += new PropertyChangedEventHandler(OnControlStatePropertyChanged);
            }

            // With no control state, the vertical cursor is the default.
            if (mobjControlState == null || IsVerticalChange)
            {
                this.Cursor = System.Windows.Input.Cursors.SizeNS;    
            }
            else
            {
                this.Cursor = System.Windows.Input.Cursors.SizeWE;
            }

        }

        /// <summary>
        /// Handles the end of the drag drop operation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            double dblSize = 0;
            double dblSplitX = 0;
            double dblSplitY = 0;
            double dblX = 0;
            double dblY = 0;

            if (mobjResizingTarget != null)
            {
                // The target's DataContext must be a ComponentState. Its Id is sent as TRG so the
                // receiver knows which control was resized.
                string strClientId = ((ComponentState)mobjResizingTarget.DataContext).Id;
                if (IsVerticalChange)
                {
                    double dblRequestedChange = e.VerticalChange;
                    // The size is read back from the H attribute, which the drag deltas have
                    // already updated, so it is the final height rather than the height at drag
                    // start.
                    dblSize = BindingManager.GetAttribute<double>(mobjResizingTarget, "H", 0);
                    // For example, a start offset of (12, 300) and a VerticalChange of -40 give X
                    // 12 and Y 260, so splitY is 260 and splitX is the target's rendered width.
                    dblY = mdblStartY + dblRequestedChange;
                    dblX = mdblStartX;
                    dblSplitX = mobjResizingTarget.ActualWidth;
                    dblSplitY = dblY;
                }
                else
                {
                    double dblRequestedChange = e.HorizontalChange;
                    dblSize = BindingManager.GetAttribute<double>(mobjResizingTarget, "W", 0);
                    // The horizontal case mirrors the vertical one: a start X of 150 and a
                    // HorizontalChange of 25 give X and splitX 175, while splitY is the target's
                    // rendered height.
                    dblX = mdblStartX + dblRequestedChange;
                    dblY = mdblStartY;
                    dblSplitY = mobjResizingTarget.ActualHeight;
                    dblSplitX = dblX;
                 }


                // Create new event
                Event objSplitterMovedEvent = BindingManager.CreateEvent(this, "SplitterMoved", true);
                objSplitterMovedEvent.SetProperty("TRG", strClientId);
                objSplitterMovedEvent.SetProperty("Size", dblSize.ToString());
                // Only the split coordinates are rounded; Size, X and Y are sent unrounded.
                // Math.Round's default rounds halves to even, so 639.5 becomes 640 and 638.5
                // becomes 638.
                objSplitterMovedEvent.SetProperty("splitX", Math.Round(dblSplitX).ToString());
                objSplitterMovedEvent.SetProperty("splitY", Math.Round(dblSplitY).ToString());
                objSplitterMovedEvent.SetProperty("X", dblX.ToString());
                objSplitterMovedEvent.SetProperty("Y", dblY.ToString());
                BindingManager.RaiseEvents();

            }
        }

        /// <summary>
        /// Handles the drag delta event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Only the change along the splitter's axis is used, and a NaN change is ignored.
            double dblRequestedChange = IsVerticalChange ? e.VerticalChange : e.HorizontalChange;
            if (mobjResizingTarget != null)
            {
                if (!Double.IsNaN(dblRequestedChange))
                {
                    if (IsVerticalChange)
                    {
                        double dblNewSize = BindingManager.GetAttribute<double>(mobjResizingTarget, "H", 0);
                        // The factor makes the change grow or shrink the target. A Left-docked
                        // target with W 150 dragged by +40 becomes 190, while a Bottom-docked
                        // target with H 200 dragged by +30 becomes 170.
                        dblNewSize += dblRequestedChange * mintResizingFactor;
                        // A result of zero or less is dropped, so the target keeps its last size.
                        // For example, H 10 with a change of -15 stays 10.
                        if (dblNewSize > 0)
                        {
                            BindingManager.SetAttribute(mobjResizingTarget, "H", dblNewSize.ToString());
                        }
                    }
                    else
                    {
                        double dblNewSize = BindingManager.GetAttribute<double>(mobjResizingTarget, "W", 0);
                        dblNewSize += dblRequestedChange * mintResizingFactor;
                        if (dblNewSize > 0)
                        {
                            BindingManager.SetAttribute(mobjResizingTarget, "W", dblNewSize.ToString());
                        }    
                    }


                    // The panel's measure and arrange are invalidated so its next layout pass
                    // picks up the changed size. mobjLayoutPanel is non-null here, because a
                    // target is only found once a panel has been found.
                    mobjLayoutPanel.InvalidateMeasure();
                    mobjLayoutPanel.InvalidateArrange();
                }
            }
        }

        /// <summary>
        /// Handles the drag delta event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            // The start offsets are kept for OnDragCompleted, which adds the final change to them.
            mdblStartX = e.HorizontalOffset;
            mdblStartY = e.VerticalOffset;

            // We can determain the resizable target by looking at the current splitter.
            object objSplitter = null;
            // objSplitter receives the direct child of the layout panel that contains this
            // splitter. That child may be the splitter itself or an ancestor wrapping it.
            mobjLayoutPanel = GetDockPanel(this, out objSplitter);

            if (mobjLayoutPanel != null)
            {
                mobjResizingTarget = null;
                foreach (var objLayoutControl in mobjLayoutPanel.Children)
                {
                    if (objSplitter == objLayoutControl)
                    {
                        // The factor is only recomputed when a target is found, and it is only
                        // read while a target is set.
                        mobjResizingTarget = this.GetResizingTarget(objLayoutControl);
                        
                        if (mobjResizingTarget != null)
                        {
                            mintResizingFactor = this.GetResizingFactor(mobjResizingTarget);
                        }

                        return;
                    }
                }

                // This is reached when the containing child is not among the panel's children.
                // Drag deltas and completion then do nothing.
                mobjResizingTarget = null;
            }
        }

        /// <summary>
        /// Handles the control state property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnControlStatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This uses the same rule as IsVerticalChange. Any property change on the state
            // re-checks the dock and resets the cursor.
            if (mobjControlState.Dock == StateDock.Left || mobjControlState.Dock == StateDock.Right)
            {
                this.Cursor = System.Windows.Input.Cursors.SizeWE;
            }
            else
            {
                this.Cursor = System.Windows.Input.Cursors.SizeNS;
            }
        }


        /// <summary>
        /// Returns the element's DockPanelLayout object.
        /// </summary>
        /// <param name="objElement"></param>
        /// <returns></returns>
        private BindableDockPanelLayout GetDockPanel(object objElement, out object objSplitter)
        {
            // Recurses one visual parent at a time. A null or non-FrameworkElement ancestor ends
            // the walk with both results null.
            if (objElement != null)
            {
                var objUIElement = objElement as FrameworkElement;
                if (objUIElement != null)
                {
                    var objParentControl = VisualTreeHelper.GetParent(objUIElement) as FrameworkElement;
                    if (objParentControl is BindableDockPanelLayout)
                    {
                        objSplitter = objUIElement;
                        return (BindableDockPanelLayout)objParentControl;
                    }
                    else
                    {
                        return GetDockPanel(objParentControl, out objSplitter);
                    }
                }
            }
            objSplitter = null;
            return null;
        }

        /// <summary>
        /// Gets the control resizing factor.
        /// </summary>
        /// <param name="objResizingTarget"></param>
        /// <returns></returns>
        private int GetResizingFactor(FrameworkElement objResizingTarget)
        {
            ControlState objControlState = BindingManager.GetElementState(objResizingTarget) as ControlState;
            // Right- and Bottom-docked targets sit on the far side of their splitter, so dragging
            // toward them must shrink them, and their delta is negated.
            if (objControlState.Dock == StateDock.Right || objControlState.Dock == StateDock.Bottom)
            {
                // Desceding
                return -1;
            }
            else
            {
                // Ascending
                return 1;
            }
        }

        /// <summary>
        /// Gets the control resizing target.
        /// </summary>
        /// <param name="objSplitter"></param>
        /// <returns></returns>
        private FrameworkElement GetResizingTarget(UIElement objSplitter)
        {
            // Matching is on the D attribute. The splitter's value defaults to N when its state
            // lacks it, and each child's value defaults to empty.
            string strRegion = string.Empty;
            string strResizingFromRegion = string.Empty;
            ElementState objControlState = null;
            FrameworkElement objResizingTarget = null;
            FrameworkElement uiElement = null;

            uiElement = objSplitter as FrameworkElement;
            if (uiElement != null)
            {
                objControlState = uiElement.DataContext as ElementState;
                if (objControlState != null)
                {
                    strResizingFromRegion = objControlState.GetAttribute("D", "N");
                }
            }

            foreach (UIElement objElement in mobjLayoutPanel.Children)
            {
                uiElement = objElement as FrameworkElement;
                if (uiElement != null)
                {
                    objControlState = uiElement.DataContext as ElementState;
                    if (objControlState != null)
                    {
                        strRegion = objControlState.GetAttribute("D", "");

                        // On reaching the splitter, this returns the last matching child seen
                        // before it, or null if none precedes it. Children after the splitter are
                        // never considered, and children without an ElementState are skipped even
                        // in the splitter check.
                        if (objSplitter == objElement)
                        {
                            return objResizingTarget;
                        }

                        if (strResizingFromRegion == strRegion)
                        {
                            objResizingTarget = objElement as FrameworkElement;
                        }
                        
                    }
                }
            }
            // This is only reached when the splitter is not found among children that carry an
            // ElementState.
            return null;
        }
        #endregion
    }
}
