using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Resources;
using System.Net;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a container for a silverlight object. 
	/// </summary>
	public class BindableXamlBox : ContentControl
	{
		#region Fields

		/// <summary>
		/// Identifies the <see cref="Source"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SourceProperty;
		#endregion

		#region Ctor

		/// <summary>
		/// Initializes the <see cref="BindableXamlBox"/> class.
		/// </summary>
		static BindableXamlBox()
		{
			// The change callback is static, so it forwards to the instance method through a type
			// check.
			SourceProperty = DependencyProperty .Register("Source", typeof(Uri), typeof(BindableXamlBox), new PropertyMetadata(new PropertyChangedCallback(BindableXamlBox.OnSourcePropertyChanged)));
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BindableXamlBox"/> class.
		/// </summary>
		public BindableXamlBox()
		{
			//Apply theme
			ThemeManager.ApplyTheme(this);

			// The delegate must be set before the "Delegate.Source" binding is created below.
			BindingManager.SetDelegate(this, 
				typeof(BindableXamlBoxDelegate));

			//Set binding on the model element
			this.SetBinding(BindableXamlBox.SourceProperty, new Binding("Delegate.Source"));
		}

		#endregion Ctor

		#region Events handling

		private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableXamlBox objXamlBox = d as BindableXamlBox;

			if (objXamlBox != null)
			{
				// Both values are cast straight to Uri; a null old or new value casts to null
				// without error.
				objXamlBox.OnSourceChanged((Uri)e.OldValue, (Uri)e.NewValue);
			}
		}

		/// <summary>
		/// Handles the internal source chagned.
		/// </summary>
		/// <param name="oldSource">The old source.</param>
		/// <param name="newSource">The new source.</param>
		protected virtual void OnSourceChanged(Uri oldSource, Uri newSource)
		{
		}

		#endregion

		#region BindableXamlBoxDelegate

		/// <summary>
		/// Represents the XamlBoxDelegat
		/// </summary>
		public class BindableXamlBoxDelegate : BindingDelegate 
		{
			/// <summary>
			/// Gets the XAML source.
			/// </summary>
			public Uri Source
			{
				get 
				{
                    // A missing "SR" attribute falls back to an empty string, which is still
                    // passed to the session for resolving.
                    return this.Session.GetResourceUri(this.GetValue("SR", "")); 
				}
			}

			/// <summary>
			/// Notify when the Source has been changed.
			/// </summary>
			/// <param name="strAttribute">The attribute key that has been changed.</param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				if (strAttribute == "SR")
				{
					// Raising "Source" makes the binding read the getter again and fire the
					// source-changed callback.
					this.OnPropertyChanged("Source");
				}
			}
		}

		#endregion

		/// <summary>
		/// State object for response handling
		/// </summary>
		public class BindableXamlBoxState
		{
			/// <summary>
			/// The HTTP web request object.
			/// </summary>		
			private HttpWebRequest mobjHttpWebRequest;

			/// <summary>
			/// Initializes a new instance of the State class.
			/// </summary>
			/// <param name="objHttpWebRequest">HTTP web request</param>
			public BindableXamlBoxState(HttpWebRequest objHttpWebRequest)
			{
				// The request is only held here so an asynchronous response handler can get it
				// back.
				mobjHttpWebRequest    = objHttpWebRequest;
			}

			/// <summary>
			/// HTTP web request
			/// </summary>
			public HttpWebRequest Request
			{
				get
				{
					return this.mobjHttpWebRequest;
				}
			}
		}
	}
}
