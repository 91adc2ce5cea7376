  /*
   * Displays a bound list of child control states as an items control, wrapping each item in a
   * BindableControlLayout container. The constructor binds the item source, padding, background
   * and both scrollbar visibilities to paths on the data context. While each container is
   * prepared, a ControlState item is linked to its container through Tag, and BindingManager
   * creates the content shown in it. Applying the template looks up the scroll viewer part and
   * themes it.
   */
  #region " Imports "


using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Managers;
using Gizmox.WebGUI.Silverlight.Controls;

#endregion

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindablePanel : ItemsControl
	{
		#region Fields

		/// <summary>
		/// These are registered with null metadata, so each starts at its type's default value
		/// until the binding supplies one.
		/// </summary>
		public static readonly DependencyProperty BackgroundProperty;
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty;
		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty;

		/// <summary>
		/// Stays null until a template is applied, and after that too if the template has no
		/// ELEMENT_ScrollViewer part or that part is not a ScrollViewer.
		/// </summary>
		private ScrollViewer mobjScrollViewer;

		#endregion

		#region Ctor
		static BindablePanel()
		{
			BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush), typeof(BindablePanel), null);
			HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(BindablePanel), null);
			VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(BindablePanel), null);

		}

		public BindablePanel()
		{
			ThemeManager.ApplyTheme(this);

			//Bindings 
			SetBinding(ItemsSourceProperty, new Binding("Controls"));
			SetBinding(PaddingProperty, new Binding("Padding"));
			SetBinding(BackgroundProperty, new Binding("Background"));
			// The source paths end in ScrollBarsVisibility while the target properties end in
			// ScrollBarVisibility, so renaming either side separately breaks the binding.
			SetBinding(HorizontalScrollBarVisibilityProperty, new Binding("HorizontalScrollBarsVisibility"));
			SetBinding(VerticalScrollBarVisibilityProperty, new Binding("VerticalScrollBarsVisibility"));

			//RTL
			RTLSupport.SetIsLayout(this);
		}
		/// <summary>
		/// Gets or sets the background of the item.
		/// </summary>
		public Brush Background
		{
			get
			{
				return (Brush)GetValue(BackgroundProperty);
			}
			set
			{
				SetValue(BackgroundProperty, value);
			}
		}

		/// <summary>
		/// Gets or set horizontal scrollbar visibility.
		/// </summary>
		public ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get
			{
				return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
			}
			set
			{
				SetValue(HorizontalScrollBarVisibilityProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets vertical scrollbar visibility.
		/// </summary>
		public ScrollBarVisibility VerticalScrollBarVisibility
		{
			get
			{
				return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
			}
			set
			{
				SetValue(VerticalScrollBarVisibilityProperty, value);
			}
		}
		#endregion

		#region Methods

		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			// Items that are already a BindableControlLayout are shown as they are; any other
			// item, such as a ControlState, gets a new container from GetContainerForItemOverride.
			return item is BindableControlLayout;
		}

		/// <summary>
		/// Gets the BindableControlLayout container for an item.
		/// </summary>
		/// <returns>The BindableControlLayout element that is used to display the given item.</returns>
		protected override DependencyObject GetContainerForItemOverride()
		{
			BindableControlLayout objBindableControlLayout = new BindableControlLayout();

			//Support RTL
			RTLSupport.SetIsContent(objBindableControlLayout);

			return objBindableControlLayout;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			mobjScrollViewer = GetTemplateChild("ELEMENT_ScrollViewer") as ScrollViewer;

			if (mobjScrollViewer != null)
			{
				ThemeManager.ApplyTheme(mobjScrollViewer);
			}
		}

		/// <summary>
		/// Prepares the specified element to display the specified item.
		/// </summary>
		/// <param name="element"> Element used to display the specified item.</param>
		/// <param name="item"> Specified item.</param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			BindableControlLayout objBindableControlLayout = element as BindableControlLayout;
			// Elements that are not a BindableControlLayout, and items that are not a
			// ControlState, are left unprepared and stay empty.
			if (objBindableControlLayout != null)
			{
				ControlState objControlState = item as ControlState;
				if (objControlState != null)
				{
					// Tag lets the state reach the visual container that shows it.
					objControlState.Tag = objBindableControlLayout;
					objBindableControlLayout.Content = GetControlContent(objControlState);
				}
			}
		}

		/// <summary>
		/// Protected, so derived panels can build content for a state; it only delegates to
		/// BindingManager.
		/// </summary>
		protected object GetControlContent(ControlState objControlState)
		{
			//Create the control
			return BindingManager.CreateBindableControl(objControlState);
		}
		#endregion
	}
}
