using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a custom Silverlight panel that works with BindableStates
    /// </summary>
	[TemplatePart(Name = "ELEMENT_ScrollViewer", Type = typeof(ScrollViewer))]
	public partial class BindablePanel : BindableItemsControl
	{
        /// <summary>
        /// The Horizontal and Vertical ScrollBarVisibility dependency properties
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.RegisterAttached(
			"HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(BindablePanel), null);

        /// <summary>
        /// The Vertical ScrollBarVisibility dependency properties
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.RegisterAttached(
			"VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(BindablePanel), null);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindablePanel"/> class.
        /// </summary>
		public BindablePanel()
		{
			ThemeManager.ApplyTheme(this);
		    
            //The RTL System will point to this layout as the IsLayout element of this panel.
            RTLSupport.SetIsLayout(this);
            
			// Both scroll bars start hidden; a style or binding set later can still override these
			// local values.
			this.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
			this.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
		}

        /// <summary>
        /// CLR wrapper over the attached HorizontalScrollBarVisibilityProperty, so it can be read
        /// and written like an ordinary property.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get
			{
				return (ScrollBarVisibility)this.GetValue(BindablePanel.HorizontalScrollBarVisibilityProperty);
			}
			set
			{
				this.SetValue(BindablePanel.HorizontalScrollBarVisibilityProperty, value);
			}
		}

		/// <summary>
		/// CLR wrapper over the attached VerticalScrollBarVisibilityProperty; the constructor sets
		/// it to Hidden.
		/// </summary>
		public ScrollBarVisibility VerticalScrollBarVisibility
		{
			get
			{
				return (ScrollBarVisibility)this.GetValue(BindablePanel.VerticalScrollBarVisibilityProperty);
			}
			set
			{
				this.SetValue(BindablePanel.VerticalScrollBarVisibilityProperty, value);
			}
		}

        #region Protected

		/// <summary>
        /// OnApplyTemplate method
        /// </summary>
		public override void OnApplyTemplate()
		{
			// The template part is looked up only after the base template is applied, so the
			// scroll viewer exists by then.
			base.OnApplyTemplate();
            
            //Obtain theme of scroll viewer child item
			mobjScrollViewer = this.GetTemplateChild("ELEMENT_ScrollViewer") as ScrollViewer;
            // The template may leave out ELEMENT_ScrollViewer; in that case no theme is applied to
            // it and nothing fails.
            if (mobjScrollViewer != null)
			{
				ThemeManager.ApplyTheme(mobjScrollViewer);
			}
		}

        #endregion

        #region Private

        /// <summary>
        /// The private mobjScrollViewer field
        /// </summary>
        private ScrollViewer mobjScrollViewer = null; 

        #endregion

    }
}
