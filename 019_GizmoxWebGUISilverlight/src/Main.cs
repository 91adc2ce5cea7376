using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Input;
using System.Collections.Generic;
using System.Globalization;
using Gizmox.WebGUI.Silverlight.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight
{
	/// <summary>
	/// Represents the main application class.
	/// </summary>
	[ScriptableType]
	public partial class Main : UserControl, IInvocationHandler
	{
		#region Members

		/// <summary>
		/// Holds a Session instance.
		/// </summary>
		private Session mobjSession;

		/// <summary>
		/// The is RTL session property
		/// </summary>
		public static readonly DependencyProperty IsRTLSessionProperty = DependencyProperty.Register("IsRTLSession", typeof(bool), typeof(DependencyObject), null);

		/// <summary>
		/// Holds the drag mode indicator 
		/// </summary>
		private bool mblnIsDragMode;

		/// <summary>
		/// Holds the pending drag mode indicator 
		/// </summary>
		private bool mblnIsDragPendingMode;

		/// <summary>
		/// Holds the drag source object
		/// </summary>
		private FrameworkElement mobjDragSource;

		/// <summary>
		/// Holds the array of possible drag targets
		/// </summary>
		private string[] marrDragTargets = new string[0];

		/// <summary>
		/// Holds the hour glass.
		/// </summary>
		private Canvas mobjHourGlass;

		#endregion //Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Main"/> class.
		/// </summary>
		public Main()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Called when the main control has been loaded.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void OnMainLoad(object sender, RoutedEventArgs e)
		{
			// Registering first lets the invocation manager route "Forms", "Controls",
			// "Bookmarks", "Web" and "Instance" calls to this instance.
			InvocationManager.Register(this);

			this.InitializeSession();

			//Register event handlers
			this.MouseLeftButtonDown += new MouseButtonEventHandler(this.OnMouseLeftButtonDown);
			this.MouseLeftButtonUp += new MouseButtonEventHandler(this.OnMouseLeftButtonUp);
			this.MouseMove += new MouseEventHandler(this.OnMouseMove);

			//Registers key down event
			this.KeyDown += new KeyEventHandler(this.OnKeyDown);
			
			// The same handler is attached three times, to the window's DOMMouseScroll and
			// onmousewheel events and to the document's onmousewheel event, since browsers raise
			// different wheel events.
			HtmlPage.Window.AttachEvent("DOMMouseScroll", this.OnMouseWheelMoved);
			HtmlPage.Window.AttachEvent("onmousewheel", this.OnMouseWheelMoved);
			HtmlPage.Document.AttachEvent("onmousewheel", this.OnMouseWheelMoved);
		}

		private void OnMouseWheelMoved(object sender, HtmlEventArgs args)
		{
			double dblDelta = 0;

			var objEvent = args.EventObject;
			// wheelDelta is used when present; otherwise detail is negated, so both sources end up
			// with a positive value meaning scroll up.
			if (objEvent.GetProperty("wheelDelta") != null)
			{
				dblDelta = (double)objEvent.GetProperty("wheelDelta");
				// Under Opera the wheelDelta sign is flipped before use.
				if (HtmlPage.Window.GetProperty("opera") != null)
				{
					dblDelta = -dblDelta;
				}
			}
			else if (objEvent.GetProperty("detail") != null)
			{
				dblDelta = -(double)objEvent.GetProperty("detail");
			}

			// Only the first ScrollViewer under the pointer is scrolled; subtracting the delta
			// moves content up for a positive value.
			foreach (UIElement objElement in this.HitTest(new Point(args.ClientX, args.ClientY)))
			{
				var objScrollViewer = objElement as ScrollViewer;
				if (objScrollViewer != null)
				{
					//Perform the scroll
					objScrollViewer.ScrollToVerticalOffset(objScrollViewer.VerticalOffset - dblDelta);
					break;
				}
			}

			// The page's default scroll is suppressed only when a delta was read; both
			// PreventDefault and returnValue are set to cover both event models.
			if (dblDelta != 0)
			{
				//Prevent the default action
				args.PreventDefault();
				objEvent.SetProperty("returnValue", false);
			}
		}

		/// <summary>
		/// Called when a key has been pressed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			//Check if <Cntrl+Enter> was selected
			if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.Control)
			{
				Application.Current.Host.Content.IsFullScreen = true;
			}
		}

		#region Drag&Drop
		/// <summary>
		/// Called when the mouse is moving.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
		}


		/// <summary>
		/// Called when the left button has been released.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Any pending drag is cancelled on release, so a click that never left the source
			// never becomes a drag.
			CancelDragPending();

			if (this.mblnIsDragMode)
			{
				//Release mouse capture
				this.ReleaseMouseCapture();
				this.mblnIsDragMode = false;

				//Check the position in which the mouse has been release for posible targets
				IEnumerable<UIElement> objHitList = this.HitTest(e.GetPosition(this));
				foreach (UIElement objHitElement in objHitList)
				{
					var objFrameworkObject = objHitElement as FrameworkElement;
					if (objFrameworkObject != null)
					{
						//Check if the dop target id is in list of targets
						var strId = BindingManager.GetId(objFrameworkObject);
						// A drop only counts on an element whose bound id is listed in the DTS
						// value read at mouse down.
						if (marrDragTargets.Contains(strId))
						{
							//Initialize the key state
							var intKeyState = 0;
							// The switch matches exact modifier sets, so combined modifiers such
							// as Ctrl+Shift leave the key state at 0.
							switch (Keyboard.Modifiers)
							{
								case ModifierKeys.Alt:
									intKeyState |= 32;
									break;
								case ModifierKeys.Control:
									intKeyState |= 8;
									break;
								case ModifierKeys.Shift:
									intKeyState |= 4;
									break;
							}


							//Raise the dragdrop event
							var objEvent = BindingManager.CreateEvent(objFrameworkObject, "DragDrop", true);
							objEvent.SetProperty("DS", BindingManager.GetId(this.mobjDragSource));
							objEvent.SetProperty("KS", intKeyState.ToString());
							// The client position is sent as "X,Y" relative to this control, for
							// example "120,45".
							objEvent.SetProperty("CPS", e.GetPosition(this).X.ToString(CultureInfo.InvariantCulture) + "," + e.GetPosition(this).Y.ToString(CultureInfo.InvariantCulture));
							BindingManager.RaiseEvents();
							break;
						}
					}
				}
			}
		}


		/// <summary>
		/// Called when the left button is down.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			//Check the position in which the mouse has been pressed for posible sources
			IEnumerable<UIElement> objHitList = this.HitTest(e.GetPosition(this));
			// The first hit element with a non-empty inherited DTS becomes the drag source, and
			// its comma separated DTS value becomes the list of valid drop target ids.
			foreach (UIElement objHitElement in objHitList)
			{
				var objFrameworkObject = objHitElement as FrameworkElement;
				if (objFrameworkObject != null)
				{
					//Check if the control has DTS value which desctibe it as drag source
					var strTargetIds = BindingManager.GetInheritedAttribute(objFrameworkObject, "DTS");
					if (!string.IsNullOrEmpty(strTargetIds))
					{
						//Set mode to drag pending and wait for capture
						marrDragTargets = strTargetIds.Split(',');
						this.mobjDragSource = objFrameworkObject;
						// Dragging begins only once the pointer leaves the source while the button
						// is held; until then the state is pending.
						this.mobjDragSource.MouseLeave += this.OnMouseLeave;
						this.mblnIsDragPendingMode = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Cancels the drag pending state
		/// </summary>
		private void CancelDragPending()
		{
			// The flag guards the unsubscribe so MouseLeave is detached at most once for each
			// pending drag.
			if (this.mblnIsDragPendingMode)
			{
				//Disconnect
				this.mobjDragSource.MouseLeave -= this.OnMouseLeave;
				//change mode
				this.mblnIsDragPendingMode = false;
			}
		}

		/// <summary>
		/// Called when the mouse has left the component.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
		private void OnMouseLeave(object sender, MouseEventArgs e)
		{
			//Capture mouse
			if (this.mblnIsDragPendingMode && this.CaptureMouse())
			{
				// Pending mode ends only when mouse capture succeeds; if capture fails the drag
				// stays pending until the button is released.
				CancelDragPending();
				this.mblnIsDragMode = true;
			}
		}
		#endregion
		#endregion //Constructors

		#region JavaScript Methods

		/// <summary>
		/// Called when the right button is clicked
		/// </summary>
		/// <param name="intX">The X coordinate..</param>
		/// <param name="intY">The Y coordinate..</param>
		/// <returns></returns>
		[ScriptableMember]
		public int OnMouseRightButtonClick(double intX, double intY)
		{
			// Returns 1 when a context menu was shown and 0 otherwise, so the calling page can
			// decide whether to suppress its own menu.
			int intHandled = 0;

			IEnumerable<UIElement> arrElements = this.HitTest(new Point(intX, intY));
			foreach (UIElement objElement in arrElements)
			{
				var objFramworkElement = objElement as FrameworkElement;
				// The first hit element whose context menu opens wins; NaN width and height make
				// the rectangle a point at the click.
				if((objFramworkElement != null) && (BindableContextMenu.ShowInternal(objFramworkElement,BindablePlacementMode.AbsolutePoint, new Rect(intX,intY, double.NaN,double.NaN),objFramworkElement)))
				{
					intHandled = 1;
					//Break on first element
					break;
				}
			}

			return intHandled;
		}

		/// <summary>
		/// Called when a bookmark navigation has been requested
		/// </summary>
		/// <param name="intBookmarkId">The int bookmark id.</param>
		[ScriptableMember]
		public void OnBookmarkNavigateUrl(int intBookmarkId)
		{
			// A null target sends the event at session level, and VLB holds the bookmark id.
			Event objEvent = Session.CreateEvent(null, "NavigateBookmark");
			objEvent.SetProperty("VLB", intBookmarkId.ToString());
			Session.RaiseEvents();
		}
		#endregion

		#region Methods


		/// <summary>
		/// Initializes the session.
		/// </summary>
		private void InitializeSession()
		{
			//Create an invalid element in case of fail
			bool blnRaiseException = false;

			//Get the id of the layout
			string strId = (string)HtmlPage.Window.GetProperty("VWGHOST");
			// Without a VWGHOST value on the page no session is created and an "Invalid host"
			// window is shown instead.
			if (!string.IsNullOrEmpty(strId))
			{
				//Get the extension value
				string strExt = (string)HtmlPage.Window.GetProperty("VWGEXT");

				//Get the browser indication
				bool blnIsIE = (bool)HtmlPage.Window.GetProperty("VWGIE");

				//Get the development mode flag
				bool blnDevelopmentMode = (HtmlPage.Window.GetProperty("VWGDBGMODE").ToString() == "1");

				//Initialize the url
				var strUrl = HtmlPage.Document.DocumentUri.AbsolutePath;

				//Get the aspx page name
				string strPageName = strUrl.Substring(strUrl.LastIndexOf("/") + 1);
				// The page name is the last URL segment up to its final dot, for example
				// "Form1.wgx" gives "Form1".
				int intDotIndex = strPageName.LastIndexOf(".");
				if (intDotIndex >= 0)
				{
					strPageName = strPageName.Substring(0, intDotIndex);
				}

				//Check if we're dealing with a post page
				if(strPageName.StartsWith("post.",StringComparison.InvariantCultureIgnoreCase))
				{
					// A "post." prefix of five characters is removed, so "post.Form1" gives
					// "Form1".
					strPageName = strPageName.Substring(5);
				}

				//Create a new session
				this.mobjSession = Session.CreateSession(strId, strPageName, strExt, blnIsIE,blnDevelopmentMode);
				// Binding to server state is deferred to InitializeSessionEnd, which runs once
				// Initialize completes.
				this.mobjSession.Initialize(InitializeSessionEnd);
				// Despite its name, this flag being true means a session was created and the
				// fallback window is skipped.
				blnRaiseException = true;
			}

			if (!blnRaiseException)
			{
				BindableWindow objWindow = new BindableWindow();
				objWindow.SetValue(Canvas.LeftProperty, 300.0);
				objWindow.SetValue(Canvas.TopProperty, 100.0);

				objWindow.Width = 400;
				objWindow.Height = 200;
				this.Windows.Items.Add(objWindow);
				objWindow.Text = "Invalid host...";

				TextBlock objText = new TextBlock();
				objText.Text = "This host was invalid...";

				BindableControlLayout objContent = new BindableControlLayout();
				objContent.Content = objText;


				objWindow.Content = objContent;

				Controls.ItemsSource = new string[] { "fdfd", "fdfd" };
			}
		}

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

		/// <summary>
		/// Called when the session has been initialized.
		/// </summary>
		/// <param name="objResults">The object results.</param>
		private void InitializeSessionEnd(IAsyncResult objResults)
		{
			// When the session state is null, nothing is bound and the layout stays empty.
			if (this.mobjSession.State != null)
			{
				RTLSupport.SetIsLayout(this.Controls);
				// The RTL flag is set before the data context and items source so that bound
				// children see the session direction.
				SetValue(IsRTLSessionProperty, this.mobjSession.IsRTLSession);
				this.Controls.DataContext = this.mobjSession.State;
				this.Controls.ItemsSource = this.mobjSession.State.Controls;
				this.Windows.ItemsSource = this.mobjSession.Forms;
			}
		}

		#endregion //Methods

		#region Properties

		/// <summary>
		/// Gets the layout container.
		/// </summary>
		internal Panel LayoutRoot
		{
			get { return this.mobjLayoutRoot; }
		}
		#region Windows

		/// <summary>
		/// Gets the windows container.
		/// </summary>
		internal BindableWindowsLayout Windows
		{
			get { return this.mobjWindows; }
		}

		#endregion


		#region Errors

		/// <summary>
		/// Gets the error windows container.
		/// </summary>
		internal BindableWindowsLayout Errors
		{
			get { return this.mobjErrors; }
		}

		#endregion



		/// <summary>
		/// Gets the popups.
		/// </summary>
		internal BindablePopupsPanel Popups
		{
			get { return this.mobjPopups; }
		}

		/// <summary>
		/// Gets the Controls.
		/// </summary>
		internal BindableDockPanel Controls
		{
			get { return this.mobjControls; }
		}

		/// <summary>
		/// Gets the session.
		/// </summary>
		internal Session Session
		{
			get { return this.mobjSession; }
		}

		internal BindableBusyBox BusyBox
		{
			get { return this.mobjBusyBox; }
		}


		#region IsRTLSession

		/// <summary>
		/// Gets a value indicating whether [is RTL session].
		/// </summary>
		/// <value><c>true</c> if [is RTL session]; otherwise, <c>false</c>.</value>
		public bool IsRTLSession { get { return (bool)this.GetValue(IsRTLSessionProperty); } }

		#endregion





		#endregion //Properties

        /// <summary>
        /// Invokes a method on the invocation handler
        /// </summary>
        /// <param name="objInvocationInfo">An invocation info object on which to invoke the method</param>
		void IInvocationHandler.InvokeMethod(InvocationInfo objInvocationInfo)
		{
			switch (objInvocationInfo.Prefix)
			{
				case "Forms":
					{
						switch (objInvocationInfo.Member)
						{
							case "OpenLink":
								{
									// The three arguments are passed through unchanged to
									// window.open.
									HtmlPage.Window.Invoke("open", objInvocationInfo[0], objInvocationInfo[1], objInvocationInfo[2]);
									break;
								}
						}
						break;
					}
				case "Controls":
					{
						switch (objInvocationInfo.Member)
						{
							case "ScrollIntoView":
								{
									// The target id is resolved through the session, and an
									// unknown id is ignored.
									FrameworkElement objElement = Session.GetElementById(objInvocationInfo.Target);
									if (objElement != null)
									{
										objElement.ScrollIntoView(ScrollIntoViewOrientation.Vertical);
									}
									break;
								}
						}
						break;
					}
				case "Bookmarks":
					{
						switch (objInvocationInfo.Member)
						{
							case "SetBookmark":
								{
									// SETBOOKMARK and COPYTOCLIPBOARD are functions that the
									// hosting page must define.
									HtmlPage.Window.Invoke("SETBOOKMARK", objInvocationInfo[0], objInvocationInfo[1]);
									break;
								}
						}
						break;

					}
				case "Web":
					{
						switch (objInvocationInfo.Member)
						{
							case "CopyToClipBoard":
								{
									HtmlPage.Window.Invoke("COPYTOCLIPBOARD", objInvocationInfo[0], objInvocationInfo[1]);
									break;
								}
						}
						break;
					}
				case "Instance":
					{
						switch (objInvocationInfo.Member)
						{
							case "exec":
							case "eval":
								{
									// "exec" and "eval" both pass their first argument to the
									// page's eval.
									HtmlPage.Window.Invoke("eval", objInvocationInfo[0]);
									break;
								}
						}
						break;
					}
			}
		}
	}
}
