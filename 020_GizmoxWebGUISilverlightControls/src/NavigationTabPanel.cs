using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a tab panel that stacks its tab items vertically.
    /// </summary>
	public partial class NavigationTabPanel : TabPanel
	{
        /// <summary>
        /// ArrangeOverride
        /// </summary>
        /// <param name="finalSize">Size of the layout area provided for the children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Stacks the children top to bottom at full width. For example, heights 20 and 30 put
			// the second child at y = 20.
			double dblVertical = 0;
			
            foreach (UIElement objChild in this.Children)
			{
				double dblChildHeight = objChild.DesiredSize.Height;
				objChild.Arrange(new Rect(0, dblVertical, finalSize.Width, dblChildHeight));
				dblVertical = dblVertical + dblChildHeight;
			}
			// Takes all of finalSize, even when the children need less.
			return finalSize;
		}

        /// <summary>
        /// MeasureOverride
        /// </summary>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns></returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			double dblHeight = 0;
			double dblWidth = 0;
			
            foreach (UIElement objChild in this.Children)
			{
				// Every child is measured with the full available size; heights add up and the
				// widest child is kept.
				objChild.Measure(availableSize);
				dblHeight = dblHeight + objChild.DesiredSize.Height;
				dblWidth = System.Math.Max(dblWidth, objChild.DesiredSize.Width);
			}
			// An infinite available width is replaced by the widest child.
			return new Size(double.IsInfinity(availableSize.Width) ? dblWidth : availableSize.Width, dblHeight);
		}
	}
}
