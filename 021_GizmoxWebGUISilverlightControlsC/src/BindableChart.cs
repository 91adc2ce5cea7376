/*
 * Shows a Visifire chart whose XAML is downloaded from the server. ApplyBindings binds ChartSource
 * to the delegate's ChartSource, which builds a resource name from the component's state id. Each
 * change of ChartSource starts an asynchronous download through the session's resource URI. The
 * completion handler parses the XAML and puts the result into Content.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Visifire.Charts;

namespace Gizmox.WebGUI.Silverlight.Controls.Charts
{
    public class BindableChart : BindableContentControl
    {
        public static readonly DependencyProperty ChartSourceProperty;

        static BindableChart()
        {
            ChartSourceProperty =
                DependencyProperty.Register("ChartSource", typeof (string), typeof (BindableChart),
                                            new PropertyMetadata(OnChartSourcePropertyChanged));
        }

        public BindableChart()
        {
        }

        public string ChartSource
        {
            get { return (string) GetValue(ChartSourceProperty); }
            set { SetValue(ChartSourceProperty, value); }
        }

        protected virtual void OnChartSourceChanged(string oldChartSource, string newChartSource)
        {
            var wc = new WebClient();

            wc.DownloadStringCompleted += w_DownloadStringCompleted;
            // Application.Current must implement IApp or the cast throws. A new WebClient is made
            // per change and earlier downloads are not cancelled, so whichever completes last sets
            // Content.
            wc.DownloadStringAsync(((IApp) Application.Current).Session.GetResourceUri(newChartSource));
        }

        private static void OnChartSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bindableChart = d as BindableChart;
            if (bindableChart != null)
            {
                bindableChart.OnChartSourceChanged((string) e.OldValue, (string) e.NewValue);
            }
        }

        private void w_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A cancelled or failed download leaves the current Content as it was.
            if (e.Cancelled || e.Error != null)
            {
                return;
            }

            // If the XAML root is not a Chart, chart is null and Content is cleared; the chart's
            // size is fixed to the control's size at load time.
            var chart = XamlReader.Load(e.Result) as Chart;
            if (chart != null)
            {
                chart.Height = ActualHeight;
                chart.Width = ActualWidth;
                chart.Watermark = false;
            }

            Content = chart;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Registers BindableChartDelegate, which the binding below reads through the
            // Delegate.ChartSource path.
            BindingManager.SetDelegate(this, typeof(BindableChartDelegate));

            SetBinding(ChartSourceProperty, new Binding("Delegate.ChartSource"));
        }

        public class BindableChartDelegate : BindingDelegate
        {
            #region Public Properties

            public string ChartSource
            {
                // For example, a State.Id of 5 gives "Component.5.VISIFire.swgx".
                get { return string.Format("Component.{0}.VISIFire.swgx", State.Id); }
            }

            #endregion
        }
    }
}
