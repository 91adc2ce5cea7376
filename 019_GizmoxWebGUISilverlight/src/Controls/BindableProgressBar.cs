/*
 * A themed range control that draws progress by resizing a template element. The delegate reads a
 * percentage from server state and binds it to Value. On each value change, the bar's width is set
 * to that fraction of the container's current width. The range is fixed at 0–100 and the value
 * starts at 50 until the binding supplies one.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System;
namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableProgressBar : RangeBase
    {
        private FrameworkElement mobjProgress;
        private FrameworkElement mobjContainer;
        public BindableProgressBar()
        {
            ThemeManager.ApplyTheme(this);
            this.Minimum = 0;
            this.Maximum = 100;
            this.Value = 50;
            BindingManager.SetDelegate(this, typeof(BindableProgressBarDelegate));
            // The binding path "Delegate.Precent" must match the delegate property name exactly as
            // written.
            this.SetBinding(ValueProperty, new Binding("Delegate.Precent"));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mobjProgress = GetTemplateChild("ELEMENT_Progress") as FrameworkElement;
            mobjContainer = GetTemplateChild("ELEMENT_Container") as FrameworkElement;
        }
        /// <summary>
        /// Width is the container's ActualWidth times newValue/100, so a 300-pixel container at 25
        /// gives a 75-pixel bar. Nothing is resized until both template parts are found, and it
        /// only happens when the value changes, not when the container resizes.
        /// </summary>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (this.mobjProgress != null && mobjContainer != null)
            {
                this.mobjProgress.Width = mobjContainer.ActualWidth * (newValue / 100);
            }
        }
        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
        }
        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);
        }
        public class BindableProgressBarDelegate : BindingDelegate
        {
            public Orientation Orientation
            {
                get
                {
                    string strOri = this.GetValue("ORI", "0");
                    // "1" gives Horizontal and anything else, including the default "0", gives
                    // Vertical.
                    return strOri == "1" ? Orientation.Horizontal : Orientation.Vertical;
                }
            }
            public double Precent
            {
                get
                {
                    return (double)this.GetValue("Precent", default(double));
                }
            }
            /// <summary>
            /// Only "Precent" raises a change notification, so Orientation is read once when first
            /// bound and not refreshed afterwards.
            /// </summary>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                switch (strAttribute)
                {
                    case "Precent":
                        this.OnPropertyChanged("Precent");
                        break;
                }
            }
        }
    }
}
