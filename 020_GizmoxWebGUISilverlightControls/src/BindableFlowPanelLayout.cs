using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Implements a flow panel layout logic.
    /// </summary>
    public class BindableFlowPanelLayout : Panel
    {
        // Using a DependencyProperty as the backing store for .  This enables animation, styling, binding, etc...
        #region FlowDirection DependencyProperty

        /// <summary>
        /// Identifies the FlowDirection DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty FlowDirectionProperty =
            DependencyProperty.RegisterAttached("FlowDirection", typeof(BindableFlowPanelDirection), typeof(BindableFlowPanelLayout), null);

        /// <summary>
        /// Read through the attached property, which is bound to "Delegate.FlowDirection" in the
        /// constructor.
        /// </summary>
        private BindableFlowPanelDirection FlowDirection
        {
            get { return (BindableFlowPanelDirection)GetValue(FlowDirectionProperty); }
        }
        #endregion
        #region RightToLeft DependencyProperty

        private bool mblnRightToLeft = false;
        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="BindableFlowPanelLayout"/> class.
        /// </summary>
        public BindableFlowPanelLayout()
            : base()
        {
            this.SetBinding(BindableFlowPanelLayout.FlowDirectionProperty, new System.Windows.Data.Binding("Delegate.FlowDirection"));
        }

        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement"/>-derived class.
        ///                 </summary>
        /// <param name="objArrangeSize">The available size that the parent element can give to the child elements.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        ///                 </returns>
        protected override Size ArrangeOverride(Size objArrangeSize)
        {
            // Do a measure or an arrange.
            return this.DoLayout(objArrangeSize, true);
        }

        /// <summary>
        /// Does the flow layout for measuring or arranging the flow.
        /// </summary>
        /// <param name="objArrangeSize">Size of the obj available.</param>
        /// <param name="blnArrange">if set to <c>true</c> if this is arrange layout.</param>
        /// <returns></returns>
        private Size DoLayout(Size objArrangeSize, bool blnArrange)
        {
            UIElementCollection objChildren = this.Children;
            int intCount = objChildren.Count;

            double dblX = 0;
            double dblY = 0;

            double dblColumnHeight = 0;
            double dblColumnWidth = 0;

            double dblMaxY = 0;
            double dblMaxX = 0;

            // Iterate children and delegate the arrange or measure to each child.
            for (int intIndex = 0; intIndex < intCount; intIndex++)
            {
                // Children that are not FrameworkElements are skipped and take no space in the
                // flow.
                FrameworkElement objChild = objChildren[intIndex] as FrameworkElement;
                if (objChild != null)
                {
                    // This is the size this child is required to have according to his metadata or actual size.
                    Size objDesiredSize = GetDesiredSize(objChild);

                    // If this is a measure layout
                    if (!blnArrange)
                    {
                        // Pass a measure operation to the child; an unset size leaves it free
                        objChild.Measure(new Size(double.IsNaN(objDesiredSize.Width) ? double.PositiveInfinity : objDesiredSize.Width, double.IsNaN(objDesiredSize.Height) ? double.PositiveInfinity : objDesiredSize.Height));
                    }
                    if (double.IsNaN(objDesiredSize.Width)) objDesiredSize.Width = objChild.DesiredSize.Width;
                    if (double.IsNaN(objDesiredSize.Height)) objDesiredSize.Height = objChild.DesiredSize.Height;

                    // This is the place of the child.
                    Rect objChildRect = new Rect(0, 0, objDesiredSize.Width, objDesiredSize.Height);

                    // An unknown direction leaves the child at 0,0 with its desired size.
                    switch (this.FlowDirection)
                    {
                        case BindableFlowPanelDirection.TopDown:
                            // If the elements can't fit in the top drection, snap to right and create a new line.
                            if (objArrangeSize.Height < (dblY + objChildRect.Height))
                            {
                                // The next column starts right of the widest child seen in the
                                // current column.
                                dblX += dblColumnWidth;
                                dblY = 0;
                                dblColumnWidth = 0;
                            }

                            // Arrange the elements on the right.
                            objChildRect.X = dblX;
                            objChildRect.Y = dblY;

                            // Increase to bottom the size of the element.
                            dblY += objChildRect.Height;

                            // Track the required space to show all elements.
                            dblColumnWidth = Math.Max(dblColumnWidth, objChildRect.Width);

                            break;
                        case BindableFlowPanelDirection.BottomUp:
                            // If the elements can't fit in the bottom direction, snap to right and create a new line.
                            if (objArrangeSize.Height < (dblY + objChildRect.Height))
                            {
                                dblX += dblColumnWidth;
                                dblY = 0;
                                dblColumnWidth = 0;
                            }

                            // Arrange the elements on the top.
                            objChildRect.X = dblX;
                            // Mirrors TopDown from the bottom edge: with height 100, first child
                            // 30 high sits at Y 70, the next 20-high one at Y 50.
                            objChildRect.Y = objArrangeSize.Height - dblY - objChildRect.Height;

                            // Increase to top the size of the element.
                            dblY += objChildRect.Height;

                            // Track the required space to show all elements.
                            dblColumnWidth = Math.Max(dblColumnWidth, objChildRect.Width);

                            break;
                        case BindableFlowPanelDirection.LeftToRight:
                            // If the elements can't fit in the specific line, snap to bottom and start a new line
                            if (objArrangeSize.Width < (dblX + objChildRect.Width))
                            {
                                // The next row starts below the tallest child seen in the current
                                // row.
                                dblY += dblColumnHeight;
                                dblX = 0;
                                dblColumnHeight = 0;
                            }

                            // Arrange the elements on the left.
                            objChildRect.X = dblX;
                            objChildRect.Y = dblY;

                            // Increase to right the size of the element.
                            dblX += objChildRect.Width;
                            dblColumnHeight = Math.Max(dblColumnHeight, objChildRect.Height);

                            break;
                        case BindableFlowPanelDirection.RightToLeft:
                            // If the elements can't fit in the specific line, snap to bottom and start a new line
                            if (objArrangeSize.Width < (dblX + objChildRect.Width))
                            {
                                dblY += dblColumnHeight;
                                dblX = 0;
                                dblColumnHeight = 0;
                            }

                            // Arrange the elements on the right.
                            objChildRect.X = objArrangeSize.Width - dblX - objChildRect.Width;
                            objChildRect.Y = dblY;

                            // Increase to left the size of the element.
                            dblX += objChildRect.Width;
                            dblColumnHeight = Math.Max(dblColumnHeight, objChildRect.Height);

                            break;
                    }


                    // This is an aarange layout
                    if (blnArrange)
                    {
                        // Pass an arrange operation to the child with the specific calculated rect.
                        objChild.Arrange(objChildRect);
                    }
                    else
                    {
                        // Track the max line and column width for measuring the panel desired size,
                        // from the space used, so an infinite available size still gives a finite one.
                        dblMaxY = Math.Max(dblMaxY, dblY + dblColumnHeight);
                        dblMaxX = Math.Max(dblMaxX, dblX + dblColumnWidth);
                    }
                }
            }

            // Arrange fills the whole slot so BottomUp and RightToLeft offsets line up with the
            // panel edges.
            if (blnArrange)
            {
                // Arrange the panel itself so it can stick to the parent size.
                return objArrangeSize;
            }
            else
            {
                // Max with 0 keeps an empty panel at size 0,0.
                return new Size(Math.Max(dblMaxX, 0), Math.Max(dblMaxY, 0));
            }
        }

        /// <summary>
        /// When overridden in a derived class, returns class-specific layout constraints that apply to child elements.
        ///                 </summary>
        /// <param name="objConstraint">The constraints from the parent element.</param>
        /// <returns>
        /// The constraint that this element imposes on child elements.
        ///                 </returns>
        protected override Size MeasureOverride(Size objConstraint)
        {
            // The measure pass runs the same flow as arrange, so the desired size covers every
            // row or column.
            return this.DoLayout(objConstraint, false);
        }

        /// <summary>
        /// Server state takes precedence; without it, unset Width/Height are NaN and pass through
        /// unchanged.
        /// </summary>
        public static Size GetDesiredSize(FrameworkElement objElement)
        {
            // Draw it by its real model coordinates
            ControlState objElementState = objElement.DataContext as ControlState;
            if (objElementState != null)
            {
                return new Size(objElementState.Width, objElementState.Height);
            }
            else
                return new Size(objElement.Width, objElement.Height);
        }
    }
}
