using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a standard Windows button.
	/// </summary>
	public class BindableButton : Button
	{	
		/// <summary>
		/// Initializes a new instance of the <see cref="BindableButton"/> class.
		/// </summary>
		public BindableButton()
		{
			//Apply theme
			ThemeManager.ApplyTheme(this);

			// The delegate type is registered first so the bindings below can resolve the
			// "Delegate." path against it.
			BindingManager.SetDelegate(this, 
				typeof(ButtonBindingDelegate));

			this.SetBinding(ContentControl.IsEnabledProperty, new Binding("Enabled"));
			this.SetBinding(ContentControl.ContentProperty, new Binding("Delegate.Content"));
		}

		/// <summary>
		/// Provides class handling for the Click event that occurs when 
		/// the user clicks the button.
		/// </summary>
		/// <remarks>Overrides the Click event in base class (ButtonBase)
		/// to create an event for the server.</remarks>
		protected override void OnClick()
		{
			// The base call raises the Click event before any server event is queued.
			base.OnClick();
			
			//If the associated state object exists
			if (BindingManager.IsBinded(this))
			{	
				//Get the associated context menu in reference to the button
				string strDropDown = BindingManager.GetAttribute(this, "DD", "");

				//No context menu event was defined
				if(string.IsNullOrEmpty(strDropDown))
				{
					// Only a button with no "DD" attribute sends a click to the server; a
					// drop-down button opens its menu instead.
					BindingManager.CreateClickEvent(this);
					BindingManager.RaiseEvents();				
				}
				//Context menu drop down event
				else
				{
					//Show drop down menu
					BindableContextMenu.ShowDropDownInternal(this);					
				}						
			}
		}

		/// <summary>
		/// Implements the binding delegate
		/// </summary>		
		public class ButtonBindingDelegate : BindingDelegate
		{
			/// <summary>
			/// Creates and returns the content of the button.
			/// </summary>
			public object Content
			{
				get
				{
					ElementState objParent = this.State.Parent;
					// The result of this check is discarded, so the call only matters for any side
					// effect it has.
					objParent.IsAttribute("TA", "U");

					string strText = this.State.Text;
					BitmapImage objImage = this.State.Image;

					// A new content object is built on every read, so each "Content" change
					// notification yields a fresh instance.
					return new BindableTextImageData(strText, objImage);
				}
			}

			/// <summary>
			/// Notify when the image source or text has been changed.
			/// </summary>
			/// <param name="strAttribute">The attribute key that has been changed.</param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				// Only text ("TX") and image ("IM") changes refresh the content; other attributes
				// leave it as is.
				if (strAttribute == "TX" || strAttribute == "IM")
				{
					this.OnPropertyChanged("Content");
				}
			}
		}
	}
}
