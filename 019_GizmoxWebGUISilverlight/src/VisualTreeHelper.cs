/*
 * Searches up an element's Parent chain for the nearest ancestor whose type is, or derives from,
 * the given type; the starting element itself is never tested.
 */
using System;
using System.Windows;

namespace Gizmox.WebGUI.Silverlight
{
    public class VisualTreeHelper
    {
        public static FrameworkElement GetAncestorByType(FrameworkElement objFrameworkElement, Type objType)
        {
            if (objFrameworkElement == null || objFrameworkElement.Parent == null)
            {
                return null;
            }

            if (objType.IsAssignableFrom(objFrameworkElement.Parent.GetType()))
            {
                return (FrameworkElement)objFrameworkElement.Parent;
            }
            // A parent that is not a FrameworkElement becomes null here, so the search stops and
            // returns null.
            return GetAncestorByType(objFrameworkElement.Parent as FrameworkElement, objType);
        }
    }
}
