/*
 * A Silverlight context-menu item that takes its enabled, checked, radio-check and icon values
 * from a ContextMenuItemDelegate, which reads string attributes and raises property-changed
 * notifications when they change. OnApplyTemplate reads those bound values to show or hide parts
 * of the template. Mouse enter and leave play storyboards, and mouse enter also asks the parent
 * menu to open a submenu. A left click on an item without a submenu clears App.Popups and raises a
 * "MenuClick" event for the parent menu's source element. Submenu and click handling need
 * MenuParent to hold a BindableContextMenu.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableContextMenuItem : ButtonBase
	{
		private Storyboard mobjMouseOverState;
		private Storyboard mobjNormalState;
		private object mobjMenuParent;
		public static readonly DependencyProperty IsCheckedProperty;
		private bool mblnHasMenu = true;
		public static readonly DependencyProperty RadioCheckProperty;
		public static readonly DependencyProperty IconProperty;


		static BindableContextMenuItem()
		{
			RadioCheckProperty = DependencyProperty.Register("RadioCheck", typeof(bool), typeof(BindableContextMenuItem), null);
			IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(BindableContextMenuItem), null);
			IconProperty = DependencyProperty.Register("Icon", typeof(BitmapImage), typeof(BindableContextMenuItem), null);
		}

		public BindableContextMenuItem()
		{
			this.DataContext = null;
			ThemeManager.ApplyTheme(this);
			// Every binding below uses a path under Delegate, so it depends on the delegate type
			// attached here.
			BindingManager.SetDelegate(this, typeof(ContextMenuItemDelegate));

			SetBinding(IsEnabledProperty, new Binding("Delegate.IsEnabled"));
			SetBinding(RadioCheckProperty, new Binding("Delegate.RadioCheck"));
			SetBinding(IconProperty, new Binding("Delegate.Icon"));
			SetBinding(ContentProperty, new Binding("Delegate.Icon"));
			SetBinding(IsCheckedProperty, new Binding("Delegate.IsChecked"));
		}

		/// <summary>
		/// Visibility and opacity are set only when the template is applied, so later changes to
		/// IsChecked, Icon or IsEnabled do not update these parts by themselves.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			FrameworkElement objElement = GetTemplateChild("RootElement") as FrameworkElement;
			if (objElement != null)
			{
				mobjMouseOverState = objElement.Resources["MouseOver State"] as Storyboard;
				mobjNormalState = objElement.Resources["Normal State"] as Storyboard;
			}

			ContentPresenter objBlockItem = GetTemplateChild("ELEMENT_Text") as ContentPresenter;
			if (objBlockItem != null)
			{
				// A disabled item's text is drawn at 20% opacity; an enabled item keeps the
				// template's opacity.
				if (!IsEnabled)
				{
					objBlockItem.Opacity = 0.2;
				}
			}


			// Check for image
			Image objImage = GetTemplateChild("ELEMENT_Image") as Image;
			if (objImage != null && this.HasImage)
			{
				objImage.Visibility = Visibility.Visible;
				objImage.Source = this.GetValue(IconProperty) as ImageSource;
			}

			// Check for checked
			TextBlock objCheck = GetTemplateChild("ELEMENT_Checked") as TextBlock;
			if (objCheck != null && this.IsChecked)
			{
				objCheck.Visibility = Visibility.Visible;
			}

			// check for radio check
			if (!this.IsChecked)
			{
				TextBlock objRadioCheck = GetTemplateChild("ELEMENT_RadioChecked") as TextBlock;
				if (objRadioCheck != null && this.HasRadioCheck)
				{
					objRadioCheck.Visibility = Visibility.Visible;
				}
			}

			// Check for sub menu
			TextBlock objSubMenu = GetTemplateChild("ELEMENT_SubMenu") as TextBlock;
			// The submenu arrow needs a parent menu that reports a submenu for this item.
			if (objSubMenu != null && this.ParentContextMenu != null && this.ParentContextMenu.HasSubMenu(this))
			{
				objSubMenu.Visibility = Visibility.Visible;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			// an item that opens a sub-menu neither closes the menu nor raises a click
			if (this.ParentContextMenu != null && this.ParentContextMenu.HasSubMenu(this))
			{
				return;
			}

			// close the menu
			App.Popups.Items.Clear();

			// raise event on server
			if (this.SourceElement != null)
			{
				BindingManager.CreateEvent(this.SourceElement, "MenuClick", this);
				BindingManager.RaiseEvents();
			}
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			if (mobjMouseOverState != null)
			{
				mobjMouseOverState.Begin();
			}

			if (ParentContextMenu != null)
			{
				// If this item already has an active popup, the submenu is not requested again on
				// re-entry.
				if (App.Popups.HasActivePopup(this))
				{
					return;
				}

				mblnHasMenu = this.ParentContextMenu.ShowSubMenu(this);
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);

			if (mobjNormalState != null)
			{
				mobjNormalState.Begin();
			}
		}

		/// <summary>
		/// Null whenever MenuParent holds anything other than a BindableContextMenu.
		/// </summary>
		public BindableContextMenu ParentContextMenu
		{
			get
			{
				return this.mobjMenuParent as BindableContextMenu;
			}
		}

		internal FrameworkElement SourceElement
		{
			get
			{
				if (this.ParentContextMenu != null)
				{
					return this.ParentContextMenu.SourceElement;
				}

				return null;
			}
		}


		public object MenuParent
		{
			get
			{
				return this.mobjMenuParent;
			}
			set
			{
				this.mobjMenuParent = value;
			}
		}

		/// <summary>
		/// Only a BitmapImage counts; another ImageSource stored in IconProperty gives false.
		/// </summary>
		public bool HasImage
		{
			get
			{
				// Check if image is set
				BitmapImage objImage = this.GetValue(IconProperty) as BitmapImage;
				if (objImage != null)
				{
					return true;
				}

				return false;
			}

		}

		public bool IsChecked
		{
			get
			{
				return (bool)this.GetValue(IsCheckedProperty);
			}
		}

		public bool HasRadioCheck
		{
			get
			{
				return (bool)this.GetValue(RadioCheckProperty);
			}
		}

		public class ContextMenuItemDelegate : BindingDelegate
		{
			public bool IsEnabled
			{
				get
				{
					// A missing "En" attribute defaults to enabled.
					return this.GetValue("En", true);
				}
			}

			public bool RadioCheck
			{
				get
				{
					// The comparison ignores case, so "TRUE" gives true, while a missing attribute
					// or any other text gives false.
					if (this.GetValue("RadioCheck", "false").ToLower() == "true")
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			public BitmapImage Icon
			{
				get
				{
					// Check if image is set
					string strImageUrl = this.GetValue("Icon", "");

					// load image
					if (!string.IsNullOrEmpty(strImageUrl))
					{
						var objImage = new BitmapImage(this.Session.GetResourceUri(strImageUrl));

						return objImage;
					}

					return null;
				}
			}

			public bool IsChecked
			{
				get
				{
					if (this.GetValue("Checked", "false").ToLower() == "true")
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			/// <summary>
			/// Maps raw attribute names to the delegate's property names so the item's bindings
			/// re-read them; only "En", "RadioCheck" and "Checked" are forwarded here.
			/// </summary>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				if (strAttribute == "En")
				{
					this.OnPropertyChanged("IsEnabled");
				}

				if (strAttribute == "RadioCheck")
				{
					this.OnPropertyChanged("RadioCheck");
				}

				if (strAttribute == "Checked")
				{
					this.OnPropertyChanged("IsChecked");
				}
			}
		}
	}
}
