/*
 * Adds a Header value and a HeaderTemplate to a plain ContentControl as dependency properties, so
 * both can be set through data binding. Each property's change callback checks that the changed
 * object is this control type and passes the old and new values to a protected virtual hook. The
 * hooks do nothing here; derived controls override them to react to header changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableHeaderedContentControl : ContentControl
    {
        /// <summary>
        /// Registered with a change callback, so every value change, including one made by a
        /// binding, reaches OnHeaderChanged.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header",
                typeof(object), typeof(BindableHeaderedContentControl), new PropertyMetadata(new PropertyChangedCallback(OnHeaderPropertyChanged)));

        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register("HeaderTemplate",
                typeof(DataTemplate), typeof(BindableHeaderedContentControl), new PropertyMetadata(new PropertyChangedCallback(OnHeaderTemplatePropertyChanged)));

        static BindableHeaderedContentControl()
        {
        }

        private static void OnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableHeaderedContentControl headerContentControl = d as BindableHeaderedContentControl;
            // The callback is static and shared by the registration, so it casts the sender back
            // and ignores any other object type.
            if (headerContentControl != null)
            {
                headerContentControl.OnHeaderChanged(e.OldValue, e.NewValue);
            }
        }

        private static void OnHeaderTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableHeaderedContentControl headerContentControl = d as BindableHeaderedContentControl;
            if (headerContentControl != null)
            {
                // Both values are converted with as, so a value that is not a DataTemplate reaches
                // the hook as null instead of throwing.
                headerContentControl.OnHeaderTemplateChanged(e.OldValue as DataTemplate, e.NewValue as DataTemplate);
            }
        }

        protected virtual void OnHeaderTemplateChanged(DataTemplate oldHeaderTemplate, DataTemplate newHeaderTemplate)
        {
        }

        protected virtual void OnHeaderChanged(object oldHeader, object newHeader)
        {
        }


        /// <summary>
        /// Thin wrapper over HeaderProperty; setting it goes through the same change callback that
        /// a binding would trigger.
        /// </summary>
        public object Header
        {
            get
            {
                return base.GetValue(HeaderProperty);
            }
            set
            {
                base.SetValue(HeaderProperty, value);
            }
        }

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

    }
}
