using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Media.Imaging;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a tab item
	/// </summary>
	public class BindableTabItem : BindableHeaderedContentControl
	{
		#region Member variables

		private Grid mobjItemGrid;
		private bool mblnSelected;
		private BindableTabItemHeader mobjButtonHeader;
		internal BindableTabControl mobjTabControl;

		#endregion Member variables

		/// <summary>
		/// BindableTabItem type constructor
		/// </summary>
		public BindableTabItem()
		{
			//Applies the theme to this form
			ThemeManager.ApplyTheme(this);

			// The data context is cleared so the header binding resolves against the delegate set
			// by BindingManager rather than an inherited context.
			this.DataContext = null;
			BindingManager.SetDelegate(this, typeof(TabItemBindingDelegate));
			// Header is bound to the delegate's Content, so server changes to TX or IM refresh the
			// header.
			this.SetBinding(BindableTabItem.HeaderProperty, new System.Windows.Data.Binding("Delegate.Content"));

			//Craetes the header object (but doesnt add it as a child)
			mobjButtonHeader = CreateHeaderElement();
			// The header is created but not added as a child; the owning tab control is expected
			// to place HeaderElement.
			mobjButtonHeader.Click += new RoutedEventHandler(OnButtonHeaderClick);
		}

		protected virtual BindableTabItemHeader CreateHeaderElement()
		{
			return new BindableTabItemHeader();
		}

		private void OnButtonHeaderClick(object sender, RoutedEventArgs e)
		{
			//Select this tab once the button is clicked, we cant use the binding here
			//because the data object is actually the content of this control, not this control
			if (mobjTabControl != null)
			{
				// Selection uses the data object, not this control, because the tab control's
				// items are the data objects.
				mobjTabControl.SelectedItem = this.DataContext;
			}
		}

		/// <summary>
		/// Gets and sets the tab control that own the tabpages
		/// </summary>
		internal BindableTabControl TabControl
		{
			get
			{
				return mobjTabControl;
			}
			set
			{
				mobjTabControl = value;
			}
		}

		/// <summary>
		/// Gets the item text 
		/// </summary>
		internal string ItemText
		{
			get
			{
				if (BindingManager.IsBinded(this))
					return BindingManager.GetAttribute(this, "TX");
				// An unbound tab reports an empty text.
				return "";
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			//Attach local variables
			mobjItemGrid = GetTemplateChild("ELEMENT_Root") as Grid;
			if (mobjItemGrid != null)
			{
				// Reapplies the selection stored before the template existed, so a tab selected
				// early still shows its page.
				mobjItemGrid.Visibility = mblnSelected ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Determines if the tab was loaded
		/// </summary>
		internal bool IsLoaded
		{
			get
			{
				//Thanks for nothing, control doesnt have IsLoaded property
				//This returns false because we dont actually need this, we make visible, display to all controls in the begining
				return false;
			}
		}

		/// <summary>
		/// Gets and sets a value indicating whether this tab is selected
		/// </summary>
		internal bool IsSelected
		{
			get
			{
				return mblnSelected;
			}
			// Selection is stored even before the template is applied, and the header's checked
			// state always follows it.
			set
			{
				if (mobjItemGrid != null)
				{
					//Whenever it is active or not, show/hide the page
					if (value)
					{
						mobjItemGrid.Visibility = Visibility.Visible;
					}
					else
					{
						mobjItemGrid.Visibility = Visibility.Collapsed;
					}
				}

				mblnSelected = value;
				// The header is created in the constructor, so it is never null here.
				mobjButtonHeader.IsChecked = value;
			}
		}

		/// <summary>
		/// When the header value of the tab is chnaged (we should get there since we bind to the ubject and not recieve changes)
		/// </summary>
		/// <param name="oldHeader"></param>
		/// <param name="newHeader"></param>
		protected override void OnHeaderChanged(object oldHeader, object newHeader)
		{
			//The content of the button header is the header (combined of text and image)
			mobjButtonHeader.Content = newHeader;
		}

		protected override void OnHeaderTemplateChanged(DataTemplate oldHeaderTemplate, DataTemplate newHeaderTemplate)
		{
			mobjButtonHeader.ContentTemplate = newHeaderTemplate;
		}

		/// <summary>
		/// Gets the element in charge of the header (usually its a button that we then select it's sitautation)
		/// </summary>
		internal FrameworkElement HeaderElement
		{
			get
			{
				return mobjButtonHeader;
			}
		}

		/// <summary>
		/// Tab item binding delegate class
		/// </summary>
		public class TabItemBindingDelegate : BindingDelegate
		{
			/// <summary>
			/// Gets the content which is the image and the tetx in this case
			/// </summary>
			public object Content
			{
				get
				{
					//The reason we use this is that the delegate uses the lazy loading
					//and hence only loads and updates on events set into motion
					//by the "IsAttribute" function. in this case since we use an object, the header
					//is never fully attributed.
					this.State.Parent.IsAttribute("TA", "U");

					//Text the header
					string strText = this.State.Text;
					//Image for the header
					BitmapImage objImage = this.State.Image;
					//Return a custom constructed class (not WPF defined class) to pass both texts and images
					return new BindableTextImageData(strText, objImage);
				}
			}

			/// <summary>
			/// When an attribute is changed on the server side this function is called, we determine which attributes to be aware to an we then
			/// collect all relveant date and raise a property changed event. this way we treat an attribute changed eq a data change.
			/// </summary>
			/// <param name="strAttribute"></param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				//When an attribute that is supposed to change the content is changed we call property change event 
				if (strAttribute == "TX" || strAttribute == "IM")
				{
					OnPropertyChanged("Content");
				}
			}
		}
	}
}
