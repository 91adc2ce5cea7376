/*
 * Builds a Silverlight group box: a headered content control whose content is a dock panel and
 * whose header is bound to a Text property, with border and foreground brushes as dependency
 * properties. The constructor sets black brushes, applies the theme and marks the box for
 * right-to-left layout. Applying the template marks the header and content parts as right-to-left
 * content.
 */
using Gizmox.WebGUI.Silverlight;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Controls;
namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableGroupBox : BindableHeaderedContentControl
	{
		public static readonly DependencyProperty BorderBrushProperty;
		public static readonly DependencyProperty ForegroundProperty;
		static BindableGroupBox()
		{
			// Registered with null metadata, so there is no default value or change callback; the
			// constructor supplies the black brushes.
			BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(BindableGroupBox), null);
			ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(BindableGroupBox), null);
		}
		public BindableGroupBox()
		{
			BorderBrush = new SolidColorBrush(Colors.Black);
			Foreground = new SolidColorBrush(Colors.Black);
			ThemeManager.ApplyTheme(this);
			base.Content = new BindableDockPanel();
			// The binding has no Source, so "Text" resolves against the DataContext.
			base.SetBinding(BindableHeaderedContentControl.HeaderProperty, new Binding("Text"));
			RTLSupport.SetIsLayout(this);
		}
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Either template part may be absent; each lookup is null-checked so other templates
			// still apply.
			FrameworkElement frameworkElement = base.GetTemplateChild("ELEMENT_Header") as FrameworkElement;
			if (frameworkElement != null)
			{
				RTLSupport.SetIsContent(frameworkElement);
			}
			FrameworkElement frameworkElement2 = base.GetTemplateChild("ELEMENT_Content") as FrameworkElement;
			if (frameworkElement2 != null)
			{
				RTLSupport.SetIsContent(frameworkElement2);
			}
		}
		public Brush BorderBrush
		{
			get
			{
				return (Brush)base.GetValue(BindableGroupBox.BorderBrushProperty);
			}
			set
			{
				base.SetValue(BindableGroupBox.BorderBrushProperty, value);
			}
		}
		public Brush Foreground
		{
			get
			{
				return (Brush)base.GetValue(BindableGroupBox.ForegroundProperty);
			}
			set
			{
				base.SetValue(BindableGroupBox.ForegroundProperty, value);
			}
		}
	}
}
