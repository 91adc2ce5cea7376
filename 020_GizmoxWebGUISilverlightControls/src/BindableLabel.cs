using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.Common;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a simple text label control.
	/// </summary>	
	[TemplateTheme("LabelStyle")]
	public class BindableLabel : BindableContentControl
	{
		#region Classes
		/// <summary>
		/// Represents the binding delegate of a label
		/// </summary>
		public class LabelDelegate : BindingDelegate
		{
			/// <summary>
			/// Represents the text alignment.
			/// </summary>
			public TextAlignment TextAlignment
			{
				get
				{
					// All three alignments come from the single "TA" value, defaulting to centred
					// on both axes.
					return AlignmentConvertor.ConvertToTextAlignment(GetValue("TA", "MiddleCenter"));
				}
			}
			/// <summary>
			/// Represents the horizontal alignment of the text.
			/// </summary>
			public HorizontalAlignment HorizontalAlignment
			{
				get
				{
					return AlignmentConvertor.ConvertToHorizontalAlignment(GetValue("TA", "MiddleCenter"));
				}
			}
			/// <summary>
			/// Represents the vertical alignment of the text.
			/// </summary>
			public VerticalAlignment VerticalAlignment
			{
				get
				{
					return AlignmentConvertor.ConvertToVerticalAlignment(GetValue("TA", "MiddleCenter"));
				}
			}

			/// <summary>
			/// Represents whether the label sizes itself to its text.
			/// </summary>
			public bool AutoSize
			{
				get
				{
					return GetValue("AS", false);
				}
			}
			/// <summary>
			/// Represents the label text.
			/// </summary>
			public string Text
			{
				get
				{
					string strText = GetValue("TX", "");
					// With no "TX" text, the label concatenates the "VLB" values of its child
					// elements in order; with no children the result stays empty.
					if (string.IsNullOrEmpty(strText))
					{
						if (State.Elements.Count > 0)
						{
							StringBuilder objSB = new StringBuilder();
							foreach (ElementState objElementState in State.Elements)
							{
								objSB.Append(objElementState.GetAttribute("VLB", ""));
							}
							strText = objSB.ToString();
						}
					}
					return strText;
				}
			}

			#region OnAttributeChange
			/// <summary>
			/// When implemented in a derived class, evokes an attribute change.
			/// </summary>
			/// <param name="strAttribute"></param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				switch (strAttribute)
				{
					// Changes to the child elements or the font also raise a Text change, since
					// Text can depend on them.
					case "Elements":
					case "TX":
					case "FN":
						OnPropertyChanged("Text");
						break;
				}
			}
			#endregion
		}
		#endregion
		#region Fields
		public static readonly DependencyProperty AutoSizeProperty;
		static BindableLabel()
		{
			AutoSizeProperty = DependencyProperty.Register("AutoSize", typeof(bool), typeof(BindableLabel), null);
		}

		private TextBlock mobjWrapTextBlock = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of the BindableLabel class
		/// </summary>
		public BindableLabel()
		{
			// Virtual so derived labels install their own style key before the theme is applied.
			ApplyDefaultStyleKey();
			
			ThemeManager.ApplyTheme(this);
		}
		#endregion

		#region Functions
		protected virtual void ApplyDefaultStyleKey()
		{
			DefaultStyleKey = typeof(BindableLabel);
		}
		protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			
			if (BindingManager.IsBinded(this))
			{
				//Suspended state will not go to the server
				if (BindingManager.IsSuspended == false)
				{
					//Event fired on client
					BindingManager.CreateClickEvent(this);

					//If Critical, bind now.
					if (BindingManager.IsCriticalEvent(this, EventTypes.Client))
					{
						BindingManager.RaiseEvents();
					}
				}				 
			}
			 
		}
		/// <summary>
		/// Applies the binding by using the binding manager.
		/// </summary>
		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			BindingManager.SetDelegate(this, typeof(LabelDelegate));
			// A TextBlock is created on every ApplyBindings, replacing the previous content, so
			// wrapping can be switched in OnApplyTemplate.
			mobjWrapTextBlock = new TextBlock();
			mobjWrapTextBlock.SetBinding(TextBlock.TextProperty, new Binding("Delegate.Text"));
			Content = mobjWrapTextBlock;

			SetBinding(VerticalContentAlignmentProperty, new Binding("Delegate.VerticalAlignment"));
			SetBinding(HorizontalContentAlignmentProperty, new Binding("Delegate.HorizontalAlignment"));

			SetBinding(AutoSizeProperty, new Binding("Delegate.AutoSize"));
		}
		/// <summary>
		/// When overridden in a derived class, responds when the OnApplyTemplate method is called.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// AutoSize labels align top-left without wrapping so they size to their text; others
			// stretch and wrap inside their bounds.
			if (AutoSize == true)
			{
				VerticalAlignment = VerticalAlignment.Top;
				HorizontalAlignment = HorizontalAlignment.Left;

				// The text block exists only after ApplyBindings; if the template is applied
				// earlier, wrapping is left unchanged.
				if (mobjWrapTextBlock != null)
				{
					mobjWrapTextBlock.TextWrapping = TextWrapping.NoWrap;
				}
			}
			else
			{
				VerticalAlignment = VerticalAlignment.Stretch;
				HorizontalAlignment = HorizontalAlignment.Stretch;

				if (mobjWrapTextBlock != null)
				{
					mobjWrapTextBlock.TextWrapping = TextWrapping.Wrap;
				}
			}

			BindingManager.ApplyFont(this);
			BindingManager.ApplyCursor(this);
		}		
		/// <summary>
		/// Returns whether the label sizes itself to its text
		/// </summary>
		private bool AutoSize
		{
			get
			{
				return (bool)GetValue(AutoSizeProperty);				
			}
		}
		#endregion
	}
}
