using System.Windows.Controls;
using System.Windows;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public static class BindableListBoxExtensions
    {
        /// <summary>
        /// Reselects the current index after the first layout pass; later layout updates do nothing
        /// because the flag stays set.
        /// </summary>
        public static void SelectedIndexWorkaround(this ListBox listBox)
        {
            int intSelectedIndex = listBox.SelectedIndex;
            bool blnSet = false;

            // Reapply the selected index once, after the first layout update.
            listBox.LayoutUpdated += (d, e) =>
                {
                    if (!blnSet)
                    {
                        // Clearing first forces a real change, so setting the same index again
                        // still takes effect.
                        listBox.SelectedIndex = -1;
                        listBox.SelectedIndex = intSelectedIndex;
                        blnSet = true;
                    }
                };
        }

        public static void IsSelectedWorkaround(this ListBoxItem listBoxItem)
        {
            // Keep a reference to the actual item, since we are using anonymous methods.
            bool blnIsSelected = listBoxItem.IsSelected;
            bool blnSet = false;

            // Reapply the selection state once, after the first layout update.
            listBoxItem.LayoutUpdated += (d, e) =>
            {
                if (!blnSet)
                {
                    // Toggling to the opposite state first makes the second assignment a real
                    // change, so selection visuals are reapplied.
                    listBoxItem.IsSelected = !blnIsSelected;
                    listBoxItem.IsSelected = blnIsSelected;
                    blnSet = true;
                }
            };
        }
    }
}
