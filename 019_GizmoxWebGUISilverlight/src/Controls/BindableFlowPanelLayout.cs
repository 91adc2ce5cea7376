using System.Windows;
using System.Windows.Controls;
using System;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.App;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Defines the flow direction.
	/// </summary>
	public enum BindableFlowPanelDirection
	{
		/// <summary>
		/// RightToLeft is 0 and so is the default(enum) value, but the layout's field starts at
		/// LeftToRight.
		/// </summary>
		RightToLeft = 0,

		LeftToRight = 1,

		/// <summary>
		/// BottomUp and TopDown get no placement; children stay at the origin with their desired
		/// size.
		/// </summary>
		BottomUp,

		TopDown

	}

	/// <summary>
	/// Extends the standard Stack panel in Silverlight by supporting RightToLeft ordering.
	/// </summary>
	public class BindableFlowPanelLayout : Panel
	{
		#region Members

		private BindableFlowPanelDirection menmFlowDirection = BindableFlowPanelDirection.LeftToRight;

		#endregion

		#region Ctor...

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableFlowPanelLayout"/> class.
		/// </summary>
		public BindableFlowPanelLayout()
		{
		}

		#endregion

		#region Methods...

		/// <summary>
		/// Provides the behavior for the Arrange pass of Silverlight layout. Classes can override this method to define their own Arrange pass behavior.
		/// </summary>
		/// <param name="objArrangeSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size objArrangeSize)
		{
			// The arrange pass repeats the same walk as measure, so row breaks match between
			// passes.
			return DoLayout(objArrangeSize, true);
		}

        /// <summary>
        /// Does the layout.
        /// </summary>
        /// <param name="objArrangeSize">Size of the arrange.</param>
        /// <param name="blnArrange">if set to <c>true</c> [LN arrange].</param>
        /// <returns></returns>
		private Size DoLayout(Size objArrangeSize, bool blnArrange)
		{
			UIElementCollection objChildren = this.Children;
            int intChildCount = objChildren.Count;

            double dblLeftSpace = 0;
            double dblTopSpace = 0;
            double dblMaxRowHeight = 0;
            double dblMaxBottomCoordinate = 0;
            double dblMaxRightCoordinate = 0;
			for (int intChild = 0; intChild < intChildCount; intChild++)
			{
                FrameworkElement objChild = objChildren[intChild] as FrameworkElement;
				if (objChild != null)
				{
					// Sizes come from the server control state when there is one, not from the
					// child's own DesiredSize.
					Size objSize = GetDesiredSize(objChild);

					if (!blnArrange)
					{
						objChild.Measure(new Size(double.IsNaN(objSize.Width) ? double.PositiveInfinity : objSize.Width, double.IsNaN(objSize.Height) ? double.PositiveInfinity : objSize.Height));
					}
					if (double.IsNaN(objSize.Width)) objSize.Width = objChild.DesiredSize.Width;
					if (double.IsNaN(objSize.Height)) objSize.Height = objChild.DesiredSize.Height;

					var objRect = new Rect(0, 0, objSize.Width, objSize.Height);

					switch (menmFlowDirection)
					{
                        case BindableFlowPanelDirection.LeftToRight:
                            // Wraps when the child would pass the right edge; a child wider than
                            // the whole row still goes first in a new row and overflows it.
                            // Example: width 100, used 70, child 40 gives 110 > 100, so it moves
                            // to the next row.
                            if (objArrangeSize.Width < dblLeftSpace + objRect.Width)
                            {
                                //"Line break"
                                dblTopSpace = dblTopSpace + dblMaxRowHeight;
                                dblLeftSpace = 0;
                                dblMaxRowHeight = 0;
                            }
                            objRect.X = dblLeftSpace;
                            objRect.Y = dblTopSpace;
						
                            //Proceed
                            dblLeftSpace = dblLeftSpace + objRect.Width;
                            dblMaxRowHeight = Math.Max(dblMaxRowHeight, objRect.Height);
						
						
                            break;
                        case BindableFlowPanelDirection.RightToLeft:
                            if (objArrangeSize.Width < dblLeftSpace + objRect.Width)
                            {
                                //"Line break"
                                dblTopSpace = dblTopSpace + dblMaxRowHeight;
                                dblLeftSpace = 0;
                                dblMaxRowHeight = 0;
                            }
                            // Mirrors the X offset: with width 100, used 30 and child 20, X = 100
                            // - 30 - 20 = 50.
                            objRect.X = objArrangeSize.Width - dblLeftSpace - objRect.Width;
                            objRect.Y = dblTopSpace;

                            dblLeftSpace = dblLeftSpace + objRect.Width;
                            dblMaxRowHeight = Math.Max(dblMaxRowHeight, objRect.Height);
                            break;
                        case BindableFlowPanelDirection.BottomUp:
							break;
						case BindableFlowPanelDirection.TopDown:
							break;
					}

					if (blnArrange)
					{
						objChild.Arrange(objRect);
					}
					else
					{
                        dblMaxBottomCoordinate = Math.Max(dblMaxBottomCoordinate, objRect.Y + objRect.Height);
                        // The row width used, not the right edge, so a right-to-left row measured
                        // with an infinite width still reports a finite size.
                        dblMaxRightCoordinate = Math.Max(dblMaxRightCoordinate, Math.Max(dblLeftSpace, objRect.Width));
					}
				}
			}

			if (blnArrange)
			{
				// Arrange claims the whole area given, whatever the rows use.
				return objArrangeSize;
			}

			// Only reached when DoLayout is called for measuring, as MeasureOverride does.
			return new Size(Math.Max(dblMaxRightCoordinate, 0), Math.Max(dblMaxBottomCoordinate,0));
		}

		/// <summary>
		/// Provides the behavior for the Measure pass of Silverlight layout. Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <param name="objConstraint">The available size that was given by the parent layout system.</param>
		/// <returns>The desired size of this element in layout.</returns>
		protected override Size MeasureOverride(Size objConstraint)
		{
			// The measure pass uses the same wrapped walk as arrange, so the desired size
			// covers every row.
			return DoLayout(objConstraint, false);
		}
        /// <summary>
        /// Gets the size of the desired.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        /// <returns></returns>
		public static Size GetDesiredSize(FrameworkElement objElement)
		{
            ControlState objControlState = objElement.DataContext as ControlState;
            if (objControlState != null)
            {
                // A ControlState DataContext wins over the element's own Width and Height, which
                // may be NaN when not set.
                return new Size(objControlState.Width, objControlState.Height);
            }

			return new Size(objElement.Width, objElement.Height);

		}

		#endregion
	}
}
