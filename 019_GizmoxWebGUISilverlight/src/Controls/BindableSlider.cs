/*
 * Shows a slider with a fixed 0 to 100 range, attached to a BindableSliderDelegate by
 * BindingManager, that reads its orientation and value from the "ORI" and "VLB" state entries. The
 * value binding is two-way, but the delegate discards writes, so a change made on the slider
 * reaches the server only as a "ValueChange" event built in OnValueChanged.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableSlider : Slider
    {
        /// <summary>
        /// A class that provides the slider orientation and value handling.
        /// </summary>
        public class BindableSliderDelegate : BindingDelegate
        {

            public Orientation Orientation
            {
                get
                {
                    // "1" gives Vertical; any other value, including the "0" fallback passed here,
                    // gives Horizontal.
                    return this.GetValue("ORI", "0") == "1" ? Orientation.Vertical : Orientation.Horizontal;
                }
            }

            public double Value
            {
                get
                {
                    return (double)this.GetValue("VLB", 0.0);
                }
                // Ignores writes back from the two-way binding; a user change goes to the server
                // as a ValueChange event.
                set { }
            }

        }


        public BindableSlider()
        {
            ThemeManager.ApplyTheme(this);
            

            BindingManager.SetDelegate(this, typeof(BindableSliderDelegate));
            base.Minimum = 0.0;
            base.Maximum = 100.0;

            base.SetBinding(Slider.OrientationProperty, new Binding("Delegate.Orientation") );
            base.SetBinding(Slider.ValueProperty, new Binding("Delegate.Value") { Mode = BindingMode.TwoWay });
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // No event is queued when the slider has no binding or binding is suspended.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                var objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                // ToString() formats the value with the current culture, not the invariant one.
                objEvent.SetProperty("VLB",newValue.ToString());
                BindingManager.RaiseEvents();
            }
        }
    }
}
