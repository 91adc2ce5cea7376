namespace Gizmox.WebGUI.Silverlight.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Controls;
	using System.Windows.Shapes;
	using System.Windows.Input;
	using System.Windows.Browser;
	using System.Windows.Resources;
	using System.Windows.Markup;
	using System.ComponentModel;
	using Gizmox.WebGUI.Silverlight.State;
	
	public static class BindingManager
	{
		/// <summary>
		/// Registered against FrameworkElement so any element can bind "Revision" from its data
		/// context; changes are routed to OnRevisionPropertyChanged, which only forwards to
		/// IRevisionControl instances.
		/// </summary>
		private static readonly DependencyProperty RevisionProperty = DependencyProperty.Register("Revision", typeof(Int32), typeof(FrameworkElement), new PropertyMetadata(OnRevisionPropertyChanged));

		/// <summary>
		/// Binding Cursor property as dependency property.
		/// </summary>
		public static readonly DependencyProperty CursorTypeProperty = DependencyProperty.Register("CursorType", typeof(Cursor), typeof(FrameworkElement), new PropertyMetadata(OnCursorTypeChanged));
		
		/// <summary>
		/// Set last style as ServerStyle
		/// </summary>
		static string mstrLastServerStyle = null;

		/// <summary>
		/// Format string with list of keys replaced by property values.
		/// </summary>
		/// <param name="objElement"></param>
		/// <param name="strString"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public static string FormatAttributes(FrameworkElement objElement, string strString, params string[] attributes)
		{
			// Each attribute value is HTML-encoded before substitution, so the result can be
			// placed into markup; missing attributes become empty strings. The number of names
			// must cover every {n} placeholder in strString or string.Format throws.
			List<string> lstAttributes = new List<string>();
			foreach (string strAttribute in attributes)
			{
				lstAttributes.Add(HttpUtility.HtmlEncode(GetAttribute(objElement, strAttribute, "")));
			}
			return string.Format(strString, lstAttributes.ToArray());
		}

		/// <summary>
		/// Format string with list of keys replaced by property values.
		/// </summary>
		/// <param name="objElement"></param>
		/// <param name="strString"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public static string Format(FrameworkElement objElement, string strString, params string[] attributes)
		{
			// Same as FormatAttributes but without encoding; values go into the format string
			// verbatim.
			List<string> lstAttributes = new List<string>();
			foreach (string strAttribute in attributes)
			{
				lstAttributes.Add(GetAttribute(objElement, strAttribute, ""));
			}
			return string.Format(strString, lstAttributes.ToArray());
		}


		/// <summary>
		/// Returns the last server style and removes it
		/// </summary>
		/// <returns></returns>
		internal static Style GetLastServerStyle()
		{
			if (mstrLastServerStyle != null)
			{
				string strLast = mstrLastServerStyle;
				// Clear the field before resolving the style so a second call returns null; the
				// style is handed to at most one consumer per value stored.
				mstrLastServerStyle = null;
				return ThemeManager.GetStyle(strLast);
			}

			return null;
		}
		
		/// <summary>
		/// Creates the bindable control based on the name.
		/// </summary>
		/// <param name="objControlState">The OB control state.</param>
		/// <returns></returns>
		public static object CreateBindableControl(ControlState objControlState)
		{
			// Returns null only when objControlState is null; for any non-null state a control is
			// always returned, falling back to the placeholder when no type resolves or
			// instantiation yields null.
			object objControl = null;
			Type oType = null;
			if (objControlState != null)
			{
				//Set last style (don't create new styles).
				mstrLastServerStyle = objControlState.GetAttribute("CT");
				// The try/finally guarantees the stored style name never outlives this creation
				// call, even when type resolution or construction throws; otherwise a later
				// unrelated control could pick it up through GetLastServerStyle.
				try
				{
					string strControlTypeName = GetBindableControlType(objControlState);
					if (strControlTypeName != null)
					{
						//Get bindable control type
						oType = Type.GetType(strControlTypeName);
					}
					if (oType != null)
					{
						//Create bindable control
						objControl = Activator.CreateInstance(oType);
					}

					//Verify that control was created.
					if (objControl == null)
					{
						//Create a placeholder control
						Type objPlaceHolderType = Type.GetType(GetControlTypeName("BindablePlaceHolder"));
						// The placeholder is built with the state's Name as its single constructor
						// argument, so the placeholder type must expose a matching one-string
						// constructor or this call throws.
						objControl = Activator.CreateInstance(objPlaceHolderType, new object[] { objControlState.Name });
					}
				}
				finally
				{
					//Before leaving, set last style to null.
					mstrLastServerStyle = null;
				}

				// Check if control requires scrollviewer
				IRequiresScrollViewer objSRVControl = objControl as IRequiresScrollViewer;
				// Controls implementing IRequiresScrollViewer are returned wrapped, so the caller
				// receives the ScrollViewer, not the control itself; code that casts the result
				// back to the control type must unwrap Content first.
				if (objSRVControl != null)
				{
					ScrollViewer objScrollViewer = new ScrollViewer();
					objScrollViewer.Content = objControl;
					// Hide scrollviewer scroll bars
					objScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
					objScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
					// Apply theme
					ThemeManager.ApplyTheme(objScrollViewer);
					objControl = objScrollViewer;
				}
			}
			return objControl;
		}
		
		/// <summary>
		/// Gets the type of the bindable control.
		/// </summary>
		private static string GetBindableControlType(ControlState objControlState)
		{
			// If control was not loaded
			if (!objControlState.IsTagLoaded)
			{
				//Return placeholder
				return GetControlTypeName("BindablePlaceHolder");
			}

			// Name "H" with a Src pointing at the colour dialog page is special-cased ahead of the
			// manifest, so the manifest is never asked about that element.
			if (objControlState.Name == "H" && objControlState.GetAttribute("Src", "").Contains("Resources.Gizmox.WebGUI.Forms.ColorDialog.htm"))
			{
				// Color dialog
				return GetControlTypeName("BindableColorDialog");
			}

			// A null here means the manifest has no mapping; CreateBindableControl then falls back
			// to the placeholder.
			string strBindableControlType = Session.Current.Manifest.GetMappedControl(objControlState);
			if (strBindableControlType != null)
			{
				return strBindableControlType;
			}

			return null;
		}

		/// <summary>
		/// Gets the name of the complete control type.
		/// </summary>
		/// <param name="strName">Name of the STR.</param>
		/// <returns></returns>
		private static string GetControlTypeName(string strName)
		{
			return string.Format("Gizmox.WebGUI.Silverlight.Controls.{0}, Gizmox.WebGUI.Silverlight.Controls, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", strName);
		}

		/// <summary>
		/// Gets the scrollable control.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		/// <returns>Scrollvierer</returns>
		private static ScrollViewer GetScrollableControl(object objControl)
		{
			ScrollViewer objScrollViewer = new ScrollViewer();
			objScrollViewer.Content = objControl;
			return objScrollViewer;
		}

		/// <summary>
		/// Creates the click event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		public static void CreateClickEvent(FrameworkElement objSourceElement)
		{
			Session.CreateClickEvent(GetElementState(objSourceElement));
		}

		/// <summary>
		/// Creates the double click event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		public static void CreateDoubleClickEvent(FrameworkElement objSourceElement)
		{
			Session.CreateDoubleClickEvent(GetElementState(objSourceElement));
		}

		/// <summary>
		/// Creates the event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		/// <param name="strType">Type of the event.</param>
		/// <param name="blnUnique">if set to <c>true</c> [bln unique].</param>
		/// <returns></returns>
		public static Gizmox.WebGUI.Silverlight.State.Event CreateEvent(FrameworkElement objSourceElement, string strType, bool blnUnique)
		{
			return Session.CreateEvent(GetElementState(objSourceElement), strType, blnUnique);
		}

		/// <summary>
		/// Creates the event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		/// <param name="strType">Type of the event.</param>
		/// <returns></returns>
		public static Gizmox.WebGUI.Silverlight.State.Event CreateEvent(FrameworkElement objSourceElement, string strType)
		{
			return Session.CreateEvent(GetElementState(objSourceElement), strType);
		}

		/// <summary>
		/// Creates the event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		/// <param name="strType">Type of the event.</param>
		/// <param name="objTargetElement">The target element.</param>
		/// <returns></returns>
		public static Gizmox.WebGUI.Silverlight.State.Event CreateEvent(FrameworkElement objSourceElement, string strType, FrameworkElement objTargetElement)
		{
			return Session.CreateEvent(GetElementState(objSourceElement), strType, GetElementState(objTargetElement));
		}

		/// <summary>
		/// Creates the event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		/// <param name="strType">Type of the event.</param>
		/// <param name="objTargetElement">The target element.</param>
		/// <param name="blnUnique">if set to <c>true</c> [bln unique].</param>
		/// <param name="blnTypeUnique">if set to <c>true</c> [bln type unique].</param>
		/// <returns></returns>
		public static Gizmox.WebGUI.Silverlight.State.Event CreateEvent(FrameworkElement objSourceElement, string strType, FrameworkElement objTargetElement, bool blnUnique, bool blnTypeUnique)
		{
			return Session.CreateEvent(GetElementState(objSourceElement), strType, GetElementState(objTargetElement), blnUnique, blnTypeUnique);
		}

		/// <summary>
		/// Creates the event.
		/// </summary>
		/// <param name="objSourceElement">The source element.</param>
		/// <param name="strType">Type of the event.</param>
		/// <param name="objTargetElement">The target element.</param>
		/// <param name="blnUnique">if set to <c>true</c> [bln unique].</param>
		/// <param name="blnTypeUnique">if set to <c>true</c> [bln type unique].</param>
		/// <returns></returns>
		public static Gizmox.WebGUI.Silverlight.State.Event CreateEvent(ElementState objSourceElement, string strType, FrameworkElement objTargetElement, bool blnUnique, bool blnTypeUnique)
		{
			return Session.CreateEvent(objSourceElement, strType, GetElementState(objTargetElement), blnUnique, blnTypeUnique);
		}

		/// <summary>
		/// Gets the element state.
		/// </summary>
		/// <param name="objObject">The obj FrameworkElement.</param>
		/// <returns></returns>
		public static ElementState GetElementState(object objObject)
		{
			// Resolution order for elements: a BindingDelegate data context yields its inner
			// state, otherwise the data context itself if it is an ElementState; anything else
			// yields null.
			FrameworkElement objFrameworkElement;
			objFrameworkElement = objObject  as FrameworkElement;
			if (objFrameworkElement != null)
			{
				if (objFrameworkElement.DataContext is BindingDelegate)
				{
					return ((BindingDelegate)objFrameworkElement.DataContext).StateInternal;
				}

				return objFrameworkElement.DataContext as ElementState;
			}

			// Non-element objects may be passed directly as a state or a delegate; all other
			// inputs, including null, yield null.
			if (objObject != null)
			{
				if (objObject is ElementState)
				{
					return (ElementState)objObject;
				}
				else if (objObject is BindingDelegate)
				{
					return ((BindingDelegate)objObject).StateInternal;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <returns></returns>
		public static string GetId(FrameworkElement objFrameworkElement)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) return objElementState.Id;
			return string.Empty;
		}
		
		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <returns></returns>
		public static string GetAttribute(FrameworkElement objFrameworkElement, string strName)
		{
			return BindingManager.GetAttribute(objFrameworkElement, strName, string.Empty);
		}

		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <param name="strDefault">The STR.</param>
		/// <returns></returns>
		public static string GetAttribute(FrameworkElement objFrameworkElement, string strName, string strDefault)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) return objElementState.GetAttribute(strName, strDefault);
			return strDefault;
		}

		/// <summary>
		/// Checks the value of the attribute against a provided value.
		/// </summary>
		public static bool IsAttribute(FrameworkElement objFrameworkElement, string strName, string strValue)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) return objElementState.GetAttribute(strName, "") == strValue;
			// With no bound state, a null or empty expected value counts as a match, mirroring the
			// "" default used when the state exists.
			return string.IsNullOrEmpty(strValue);
		}

		/// <summary>
		/// Gets the inherited attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <returns></returns>
		public static string GetInheritedAttribute(FrameworkElement objFrameworkElement, string strName)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) return objElementState.GetInheritedAttribute(strName);
			return string.Empty;
		}

		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <param name="dblDefault">The DBL.</param>
		/// <returns></returns>
		public static double GetAttribute(FrameworkElement objFrameworkElement, string strName, double dblDefault)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) return objElementState.GetAttribute(strName,dblDefault);
			return dblDefault;
		}
		
		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <param name="blnDefault">The BLN.</param>
		/// <returns></returns>
		public static bool GetAttribute(FrameworkElement objFrameworkElement, string strName, bool blnDefault)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) return objElementState.GetAttribute(strName,blnDefault);
			return blnDefault;
		}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <param name="strValue">The STR value.</param>
		public static void SetAttribute(FrameworkElement objFrameworkElement, string strName, string strValue)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) objElementState.SetAttribute(strName, strValue);
		}
	
		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <param name="strName">Name of the STR.</param>
		/// <param name="blnValue">if set to <c>true</c> [bln value].</param>
		public static void SetAttribute(FrameworkElement objFrameworkElement, string strName, bool blnValue)
		{
			ElementState objElementState;
			objElementState = GetElementState(objFrameworkElement);
			if (objElementState != null) objElementState.SetAttribute(strName, blnValue);
		}

		/// <summary>
		/// Determines whether the specified element is critical event.
		/// </summary>
		/// <param name="objFrameworkElement">The obj framework element.</param>
		/// <param name="enmEventTypes">The enm event types.</param>
		/// <returns></returns>
		public static bool IsCriticalEvent(FrameworkElement objFrameworkElement, EventTypes enmEventTypes)
		{
			// No null check here: an element without a bound state throws a
			// NullReferenceException, unlike the attribute getters which fall back to defaults.
			return GetElementState(objFrameworkElement).IsCriticalEvent(enmEventTypes);
		}

		/// <summary>
		/// Determines whether the specified element is critical event.
		/// </summary>
		/// <param name="objFrameworkElement">The obj framework element.</param>
		/// <param name="enmEventTypes">The enm event types.</param>
		/// <param name="blnRecursive">if set to <c>true</c> [bln recursive].</param>
		/// <returns>
		/// 	<c>true</c> if the specified element is critical event; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsCriticalEvent(FrameworkElement objFrameworkElement, EventTypes enmEventTypes, bool blnRecursive)
		{
			// Same as above; the element must be bound.
			return GetElementState(objFrameworkElement).IsCriticalEvent(enmEventTypes, blnRecursive);
		}

		/// <summary>
		/// Raises the events.
		/// </summary>
		public static void RaiseEvents()
		{
			Session.Current.RaiseEvents();
		}

		/// <summary>
		/// Raises the events.
		/// </summary>
		/// <param name="intDelayInMiliseconds">The int delay in miliseconds.</param>
		public static void RaiseEvents(int intDelayInMiliseconds)
		{
			Session.Current.RaiseEvents(intDelayInMiliseconds);
		}

		/// <summary>
		/// Gets a value indicating whether the specified Framework Element is binded.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <returns></returns>
		public static bool IsBinded(FrameworkElement objFrameworkElement)
		{
			// Matches the two data context kinds that GetElementState can resolve.
			return objFrameworkElement.DataContext is ElementState || objFrameworkElement.DataContext is BindingDelegate;
		}

		public static void SetDelegate(FrameworkElement objFrameworkElement, Type objBindingDelegateType)
		{
			//Create binding delegate
			BindingDelegate objBindingDelegate = (BindingDelegate)Activator.CreateInstance(objBindingDelegateType);
			
			//Bind to id
			Binding objBinding = new Binding("Id");
			// The delegate instance travels as the converter parameter, so the converter can
			// attach it for the "Id" path; the delegate type must derive from BindingDelegate and
			// have a parameterless constructor, or the cast or creation throws.
			objBinding.Converter = BindingDelegate.ValueConverter;
			objBinding.ConverterParameter = objBindingDelegate;
			objFrameworkElement.SetBinding(BindingDelegate.BindingDelegateProperty, objBinding);
		}

		/// <summary>
		/// Executes the client invocation.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		/// <returns></returns>
		public static bool ExecuteClienInvocation(FrameworkElement objFrameworkElement)
		{
			ElementState objState;
			objState = BindingManager.GetElementState(objFrameworkElement);
			if(objState != null)
			{
				string strMethod;

				//Check if method execution is required
				strMethod = objState.GetAttribute("CIM", "");

				//Get required attributes
				if(!string.IsNullOrEmpty(strMethod))
				{
					string strType;
					List<string> lstArgs = new List<string>();

					//Get rest of required values
					strType = objState.GetAttribute("CIT", "");
										
					//Add arguments
					int intCounter = 0;
					// Arguments are read from "CIA0", "CIA1", ... in order and stop at the first
					// missing index, so a gap (e.g. CIA0 and CIA2 without CIA1) drops every
					// argument after the gap.
					while (objState.HasAttribute(string.Format("{0}{1}", "CIA", intCounter)))
					{
						lstArgs.Add(objState.GetAttribute(string.Format("{0}{1}", "CIA", intCounter)));
						intCounter++;
					}

					//Execute client method
					try
					{
						Session.Current.InvokeMethod(strMethod, strType, lstArgs.ToArray());
					}
					catch(Exception objException)
					{   
						Session.App.ShowError(objException);
					}

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the session.
		/// </summary>
		private static Session Session
		{
			get
			{
				return Session.Current;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is suspended.
		/// </summary>
		public static bool IsSuspended
		{
			get
			{
				return Session.IsSuspended;
			}
		}

		/// <summary>
		/// Suspends the events.
		/// </summary>
		public static void SuspendEvents()
		{
			Session.SuspendEvents();
		}

		/// <summary>
		/// Resumes the events.
		/// </summary>
		public static void ResumeEvents()
		{
			Session.ResumeEvents();
		}

		/// <summary>
		/// Applies the cursor.
		/// </summary>
		/// <param name="objFrameworkElement">The obj FrameworkElement.</param>
		public static void ApplyCursor(FrameworkElement objFrameworkElement)
		{
			// The element's current cursor is captured as the fallback, so a null "Cursor" value
			// from the state restores it; the value reaches the real Cursor through
			// OnCursorTypeChanged.
			objFrameworkElement.SetBinding(CursorTypeProperty, new BindingManager.FallbackBinding("Cursor", objFrameworkElement.Cursor));
		}

		/// <summary>
		/// Applies the border.
		/// </summary>
		/// <param name="objBorder">The obj border.</param>
		public static void ApplyBorder(Border objBorder)
		{
			objBorder.SetBinding(Border.BorderBrushProperty, new BindingManager.FallbackBinding("BorderBrush", objBorder.BorderBrush));
			// Bound to "NullableBorderThickness" so a missing thickness arrives as null and the
			// element's present thickness is kept instead.
			objBorder.SetBinding(Border.BorderThicknessProperty, new BindingManager.FallbackBinding("NullableBorderThickness", objBorder.BorderThickness));
		}
		
		/// <summary>
		/// Applies the border.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyBorder(Control objControl)
		{
			objControl.SetBinding(Control.BorderBrushProperty, new BindingManager.FallbackBinding("BorderBrush", objControl.BorderBrush));
			objControl.SetBinding(Control.BorderThicknessProperty, new BindingManager.FallbackBinding("NullableBorderThickness", objControl.BorderThickness));
		}

		/// <summary>
		/// Applies the padding.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyPadding(Control objControl)
		{
			objControl.SetBinding(Control.PaddingProperty, new BindingManager.FallbackBinding("Padding", objControl.Padding));
		}

		/// <summary>
		/// Applies the background.
		/// </summary>
		/// <param name="objBorder">The obj border.</param>
		public static void ApplyBackground(Border objBorder)
		{
			objBorder.SetBinding(Border.BackgroundProperty, new BindingManager.FallbackBinding("Background", objBorder.Background));
		}
		
		/// <summary>
		/// Applies the background.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyBackground(Control objControl)
		{
			objControl.SetBinding(Control.BackgroundProperty, new BindingManager.FallbackBinding("Background", objControl.Background));
		}

		/// <summary>
		/// Applies the background.
		/// </summary>
		/// <param name="objRectangle">The obj rectangle.</param>
		public static void ApplyBackground(Rectangle objRectangle)
		{
			objRectangle.SetBinding(Rectangle.FillProperty, new BindingManager.FallbackBinding("Background", objRectangle.Fill));
		}

		/// <summary>
		/// Applies the font.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyFont(Control objControl)
		{
			ApplyForeground(objControl);
			ApplyFontSize(objControl);
			ApplyFontFamily(objControl);
			ApplyFontStyle(objControl);
			ApplyFontWeight(objControl);
		}
		
		/// <summary>
		/// Applies the foreground.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyForeground(Control objControl)
		{
			objControl.SetBinding(Control.ForegroundProperty, new BindingManager.FallbackBinding("Foreground", objControl.Foreground));
		}

		/// <summary>
		/// Applies the font weight.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyFontWeight(Control objControl)
		{
			objControl.SetBinding(Control.FontWeightProperty, new BindingManager.FallbackBinding("FontWeight", objControl.FontWeight));
		}
		
		/// <summary>
		/// Applies the size of the font.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyFontSize(Control objControl)
		{
			objControl.SetBinding(Control.FontSizeProperty, new BindingManager.FallbackBinding("FontSize", objControl.FontSize));
		}

		/// <summary>
		/// Applies the font family.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyFontFamily(Control objControl)
		{
			objControl.SetBinding(Control.FontFamilyProperty, new BindingManager.FallbackBinding("FontFamily", objControl.FontFamily));
		}
		
		/// <summary>
		/// Applies the font style.
		/// </summary>
		/// <param name="objControl">The obj control.</param>
		public static void ApplyFontStyle(Control objControl)
		{
			objControl.SetBinding(Control.FontStyleProperty, new BindingManager.FallbackBinding("FontStyle", objControl.FontStyle));
		}

		/// <summary>
		/// Applies the tool tip.
		/// </summary>
		/// <param name="objElement">The element.</param>
		public static void ApplyToolTip(FrameworkElement objElement)
		{
			ApplyToolTip(objElement, "ToolTip");
		}

		/// <summary>
		/// Applies the tool tip.
		/// </summary>
		/// <param name="objElement">The element.</param>
		/// <param name="strBindingPath">The string binding path.</param>
		public static void ApplyToolTip(FrameworkElement objElement, string strBindingPath)
		{
			// Each call replaces any earlier tooltip binding on the element.
			Binding objBinding = new Binding(strBindingPath);
			objBinding.Converter = new ToolTipValueConverter();
			objElement.SetBinding(ToolTipService.ToolTipProperty, objBinding);
		}

		/// <summary>
		/// Registers the revisioned control.
		/// </summary>
		/// <param name="objRevisionControl">The obj revision control.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void RegisterRevisionedControl(IRevisionControl objRevisionControl)
		{
			FrameworkElement objFrameworkElement;
			objFrameworkElement = objRevisionControl as FrameworkElement;
			if (objFrameworkElement != null)
			{
				// Create revision binding
				objFrameworkElement.SetBinding(RevisionProperty, new Binding("Revision"));
			}
		}

		private static void OnRevisionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			IRevisionControl objRevisionControl;
			objRevisionControl = d as IRevisionControl;
			if (objRevisionControl != null)
			{
				// Revisions start from 1
				if ((Int32)e.NewValue > 1)
				{
					// Notify control that there was a revision change
					objRevisionControl.RevisionChanged();
				}
			}
		}

		private static void OnCursorTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FrameworkElement objFrameworkElement;
			objFrameworkElement = d as FrameworkElement;
			if (objFrameworkElement != null)
			{
				objFrameworkElement.Cursor = (Cursor)e.NewValue;
			}
		}

		private class ToolTipValueConverter : IValueConverter
		{
			/// <summary>
			/// Modifies the source data before passing it to the target for display in the UI.
			/// </summary>
			/// <param name="value">The source data being passed to the target.</param>
			/// <param name="targetType">The <see cref="T:System.Type"/> of data expected by the target dependency property.</param>
			/// <param name="parameter">An optional parameter to be used in the converter logic.</param>
			/// <param name="culture">The culture of the conversion.</param>
			/// <returns>
			/// The value to be passed to the target dependency property.
			/// </returns>
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				if (value != null)
				{
					if (value is string)
					{
						// An empty string yields no tooltip at all, so an empty value does not
						// show a blank popup.
						if (string.IsNullOrEmpty((string)value))
						{
							return null;
						}
					}
					ContentControl objTooltip;
					// The tooltip is created from markup each time, so every conversion produces a
					// fresh ToolTip that then gets the "ToolTipStyle" theme.
					objTooltip = XamlReader.Load("<ToolTip xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" />") as ContentControl;
					if (objTooltip != null)
					{
						objTooltip.Content = value;
						ThemeManager.ApplyTheme(objTooltip, "ToolTipStyle");
						return objTooltip;
					}
				}
				return null;
			}

			/// <summary>
			/// Modifies the target data before passing it to the source object.  This method is called only in <see cref="F:System.Windows.Data.BindingMode.TwoWay"/> bindings.
			/// </summary>
			/// <param name="value">The target data being passed to the source.</param>
			/// <param name="targetType">The <see cref="T:System.Type"/> of data expected by the source object.</param>
			/// <param name="parameter">An optional parameter to be used in the converter logic.</param>
			/// <param name="culture">The culture of the conversion.</param>
			/// <returns>
			/// The value to be passed to the source object.
			/// </returns>
			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				// Only used for two-way bindings; the tooltip binding here is one-way, so the
				// value is passed through unchanged.
				return value;
			}
		} //C# _class: ToolTipValueConverter; end

		/// <summary>
		/// A binding that assigns a default value on a null source value.
		/// </summary>
		private class FallbackBinding : Binding
		{
			/// <summary>
			/// The default is captured once, at binding creation, from the element's value at that
			/// moment; later local changes to that property are not picked up as the fallback.
			/// </summary>
			public FallbackBinding(string strPath, object objDefaultValue) : base(strPath)
			{
				this.Converter = new FallbackValueConverter(objDefaultValue);
			}

			private class FallbackValueConverter : IValueConverter
			{
				private object mobjDefault = null;

				public FallbackValueConverter(object objDefault)
				{
					this.mobjDefault = objDefault;
				}

				object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
				{
					// Only null falls back; any non-null value, including an empty string or zero,
					// is passed through as is.
					if (value != null)
					{
						return value;
					}
					else
					{
						return this.mobjDefault;
					}
				}

				object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
				{
					return value;
				}
			}
		}
	} //C# _class: BindingManager; end
} //C# _namespace: Gizmox.WebGUI.Silverlight.Controls; end
