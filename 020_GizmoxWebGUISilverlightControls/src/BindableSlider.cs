/*
 * Slider that reads its orientation and value from control state through a binding delegate and
 * reports user changes back as server events. IBindableControl.Bind runs ApplyBindings, which
 * installs BindableSliderDelegate and binds Orientation and a two-way Value to it. OnValueChanged
 * then queues a "ValueChange" event carrying the new value under "VLB" and raises pending events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableSlider : Slider, IBindableControl, Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl
    {
        public BindableSlider()
        {
            ThemeManager.ApplyTheme(this);

            // Set defaults.
            this.Minimum = 0;
            // Fixes the range at 0–100 after the theme is applied; nothing in this class changes
            // it later.
            this.Maximum = 100;
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Apply font
            BindingManager.ApplyFont(this);

            // Apply cursor
            BindingManager.ApplyCursor(this);
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // An event is sent only when the slider is bound and binding is not suspended;
            // otherwise the change stays local.
            if (BindingManager.IsBinded(this))
            {
                if (!BindingManager.IsSuspended)
                {
                    Gizmox.WebGUI.Silverlight.State.Event objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                    // double.ToString uses the current culture, so 12.5 may be sent as "12,5"
                    // under some locales.
                    objEvent.SetProperty("VLB", newValue.ToString());
                    BindingManager.RaiseEvents();
                }
            }
        }


        #region IBindableControl Members

        void IBindableControl.Bind()
        {
            ApplyBindings();
        }

        protected virtual void ApplyBindings()
        {
            BindingManager.SetDelegate(this, typeof(BindableSliderDelegate));
            this.SetBinding(Slider.OrientationProperty, new System.Windows.Data.Binding("Delegate.Orientation"));
            this.SetBinding(Slider.ValueProperty, new System.Windows.Data.Binding("Delegate.Value") { Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        #endregion



        public class BindableSliderDelegate : BindingDelegate
        {
            public Orientation Orientation
            {
                get
                {
                    // "1" maps to Horizontal; any other value, including the default "0", maps to
                    // Vertical.
                    return (this.GetValue("ORI", "0") == "1" ? Orientation.Horizontal : Orientation.Vertical);
                }
            }

            public double Value
            {
                get
                {
                    // When "VLB" is absent, the 0d default gives a value of 0.
                    return (double)this.GetValue("VLB", 0d);
                }
                // Ignores writes back from the two-way binding; a user change goes to the server
                // as a ValueChange event.
                set { }
            }
        }

        /// <summary>
        /// Always reports enabled, whatever the slider's IsEnabled state is.
        /// </summary>
        bool Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl.Enabled()
        {
            return true;
        }

        void Gizmox.WebGUI.Silverlight.Common.Interfaces.ITabableControl.Focus()
        {
            this.Focus();
        }
    }
}
