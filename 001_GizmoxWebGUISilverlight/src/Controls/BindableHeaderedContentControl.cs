using System.Windows;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a bindable control which has a header. 
	/// </summary>
	public class BindableHeaderedContentControl : BindableContentControl
	{
		/// <summary>
		/// Value changes are routed to the virtual OnHeaderChanged so subclasses can react without
		/// registering their own metadata.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
			"Header", 
			typeof (object), 
			typeof (BindableHeaderedContentControl), 
			new PropertyMetadata(OnHeaderPropertyChanged));

		/// <summary>
		/// Values that are not DataTemplate reach OnHeaderTemplateChanged as null, because of the
		/// 'as' cast.
		/// </summary>
		public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
			"HeaderTemplate", 
			typeof (DataTemplate), 
			typeof (BindableHeaderedContentControl), 
			new PropertyMetadata(OnHeaderTemplatePropertyChanged));

		#region Ctor

		/// <summary>
		/// Static Ctor
		/// </summary>
		static BindableHeaderedContentControl()
		{
		}

		#endregion

		#region DependencyProperty Callbacks

		/// <summary>
		/// Called when [header property changed].
		/// </summary>
		/// <param name="d">The dependency property object.</param>
		/// <param name="e">The event arguments.</param>
		private static void OnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The callback is static and shared, so the instance is recovered from the dependency
			// object.
			BindableHeaderedContentControl typedSender = d as BindableHeaderedContentControl;

			if (typedSender != null)
			{
				typedSender.OnHeaderChanged(e.OldValue, e.NewValue);
			}
		}

		/// <summary>
		/// Called when [header template property changed].
		/// </summary>
		/// <param name="d">The dependency property object.</param>
		/// <param name="e">The event arguments.</param>
		private static void OnHeaderTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableHeaderedContentControl typedSender = d as BindableHeaderedContentControl;

			if (typedSender != null)
			{
				typedSender.OnHeaderTemplateChanged(e.OldValue as DataTemplate, e.NewValue as DataTemplate);
			}
		}

		#endregion

		/// <summary>
		/// Called when [header template changed].
		/// </summary>
		/// <param name="oldHeaderTemplate"> The old header template.</param>
		/// <param name="newHeaderTemplate">The new header template.</param>
		protected virtual void OnHeaderTemplateChanged(DataTemplate oldHeaderTemplate,DataTemplate newHeaderTemplate)
		{
			// Hook for subclasses; the base does nothing.
			return;
		}

		/// <summary>
		/// Called when [ header changed ].
		/// </summary>
		/// <param name="oldHeader"> The old header.</param>
		/// <param name="newHeader">The new header.</param>
		protected virtual void OnHeaderChanged(
			object oldHeader,
			object newHeader)
		{
			// Hook for subclasses; the base does nothing.
			return;
		}

		#region Properties

		/// <summary>
		/// A header.
		/// </summary>
		public object Header
		{
			get
			{
				return GetValue(HeaderProperty);
			}
			set
			{
				SetValue(HeaderProperty, value);
			}
		}

		/// <summary>
		/// The header template.
		/// </summary>
		public DataTemplate HeaderTemplate
		{
			get
			{
				return (DataTemplate)GetValue(HeaderTemplateProperty);
			}
			set
			{
				SetValue(HeaderTemplateProperty, value);
			}
		}

		#endregion
	}
}
