using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Items control with a header and header template whose changes are routed to overridable
	/// methods.
	/// </summary>
	public class BindableHeaderedItemsControl : ItemsControl
	{
		/// <summary>
		/// Wraps header property
		/// </summary>
		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(object), typeof(BindableHeaderedItemsControl), new PropertyMetadata(new PropertyChangedCallback(OnHeaderPropertyChanged)));

		/// <summary>
		/// Wraps header template
		/// </summary>
		public static readonly DependencyProperty HeaderTemplateProperty =
			DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(BindableHeaderedItemsControl), new PropertyMetadata(new PropertyChangedCallback(OnHeaderTemplatePropertyChanged)));

		/// <summary>
		/// Called when the header property is changed
		/// </summary>
		private static void OnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Callbacks may be raised for other types; a failed cast is ignored.
			BindableHeaderedItemsControl objBindableHeaderedContentControl = d as BindableHeaderedItemsControl;
			if (objBindableHeaderedContentControl != null)
			{
				objBindableHeaderedContentControl.OnHeaderChanged(e.OldValue, e.NewValue);
			}
		}

		/// <summary>
		/// Called when the header template property is changed
		/// </summary>
		private static void OnHeaderTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableHeaderedItemsControl objBindableHeaderedContentControl = d as BindableHeaderedItemsControl;
			if (objBindableHeaderedContentControl != null)
			{
				// A non-template value is passed as null rather than throwing.
				objBindableHeaderedContentControl.OnHeaderTemplateChanged(e.OldValue as DataTemplate, e.NewValue as DataTemplate);
			}
		}

		/// <summary>
		/// This is a method that fires on header template changed and can be overiden
		/// </summary>
		/// <param name="oldHeaderTemplate"></param>
		/// <param name="newHeaderTemplate"></param>
		protected virtual void OnHeaderTemplateChanged(DataTemplate oldHeaderTemplate, DataTemplate newHeaderTemplate)
		{
		}

		/// <summary>
		/// This is a method that fires on header changed and can be overiden
		/// </summary>
		/// <param name="oldHeader"></param>
		/// <param name="newHeader"></param>
		protected virtual void OnHeaderChanged(object oldHeader, object newHeader)
		{
		}

		#region Public properties

		public object Header
		{
			get { return (object)this.GetValue(HeaderProperty); }
			set { this.SetValue(HeaderProperty, value); }
		}

		public DataTemplate HeaderTemplate
		{
			get { return (DataTemplate)this.GetValue(HeaderTemplateProperty); }
			set { this.SetValue(HeaderTemplateProperty, value); }
		}

		#endregion Public properties
	}
}
