using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.State;


namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Base class for controls that relay on Html elements
    /// </summary>
    [TemplateTheme("HtmlElementStyle")]
    public abstract class BindableHtmlElement : BindableControl, IOverlayControl
    {

        #region Ctor

        /// <summary>
        /// Runs once per type, before any instance exists, so every control shares the same page
        /// body as the parent of its floating elements.
        /// </summary>
        static BindableHtmlElement()
        {
            mobjHtmlHost = HtmlPage.Document.Body;
        }


        /// <summary>
        /// The style key and theme are set here so the template that supplies the ContentElement
        /// rectangle is found before OnApplyTemplate runs.
        /// </summary>
        public BindableHtmlElement()
        {
            //Set the style key for XAML searching
            DefaultStyleKey = typeof(BindableHtmlElement);
            ThemeManager.ApplyTheme(this);

        }


        #endregion
        #region Properties

        #region HtmlElement

        /// <summary>
        /// Gets the value that references the AJAX element.
        /// </summary>
        protected HtmlElement TargetElement
        {
            // The getter builds the element lazily, so the first read creates it and adds it to
            // the page. Reading it again after the state is terminated builds a fresh one.
            get
            {
                //If null, means we are in middle of manged code;
                if (mobjHtmlElement == null)
                {
                    //We have to create the HTML element as once the user requested for this element a new one has to be build
                    //for the managed code
                    CreateHtmlElement();

                    //Init the element
                    InitializeElement();
                }

                // This can still be null when the page body is null, because CreateManagedElement
                // then returns null.
                return mobjHtmlElement;
            }
        }


        /// <summary>
        /// The target html element to wrap.
        /// </summary>
        protected abstract string HtmlElementName { get; }



        #endregion

        #endregion

        #region Methods

        #region Abstract

        /// <summary>
        /// Should be implemented by the control if event attaching handler related actions are required.
        /// </summary>
        protected virtual void OnAttachEvents()
        {
        }


        /// <summary>
        /// Called before the target element is loaded to the element, but before attributes were set.
        /// </summary>
        /// <param name="objElement">The object element.</param>
        protected virtual void OnBeforeTargetLoading(HtmlElement objElement)
        {

        }


        /// <summary>
        /// Should be implemented by the control if event dettaching handler related actions are required.
        /// </summary>
        protected virtual void OnDettachEvents()
        {
        }


        /// <summary>
        /// Called after target element was loaded.
        /// </summary>
        protected virtual void OnTargetLoaded()
        {
        }

        #endregion

        /// <summary>
        /// Appends the managed element.
        /// </summary>
        /// <param name="objElement">The obj element.</param>
        public static void AppendManagedElement(HtmlElement objElement)
        {
            // With no page body the element is never added, so it never shows on the page.
            if (mobjHtmlHost != null)
            {
                mobjHtmlHost.AppendChild(objElement);
            }
        }


        /// <summary>
        /// Creates the managed element.
        /// </summary>
        /// <param name="strTag">The tag.</param>
        /// <returns></returns>
        public static HtmlElement CreateManagedElement(string strTag)
        {
            // This stays null when there is no page body, and callers must allow for that.
            HtmlElement objElement = null;

            //Creata a new element
            if (mobjHtmlHost != null)
            {
                objElement = HtmlPage.Document.CreateElement(strTag);
            }

            return objElement;

        }


        /// <summary>
        /// Destroys the managed elements.
        /// </summary>
        /// <param name="objElement">The Element.</param>
        public static void DestroyManagedElement(HtmlElement objElement)
        {
            // This removes a direct child of the body only, so it must be given the outer
            // container and not the inner element.
            if (mobjHtmlHost != null)
            {
                mobjHtmlHost.RemoveChild(objElement);
            }
        }


        /// <summary>
        /// Returns a formatted size.
        /// </summary>
        /// <param name="dblSize">Size of the BL.</param>
        /// <returns></returns>
        private static string GetFormatedSize(double dblSize)
        {
            // The cast truncates toward zero, so 12.9 becomes "12px" and -0.5 becomes "0px".
            return string.Format("{0}px", (int)dblSize);
        }


        #region Implementation

        /// <summary>
        /// Called after the Forms System is completely loaded.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Empty.</param>
        protected override void OnLoadedNormalized(object sender, RoutedEventArgs e)
        {
            base.OnLoadedNormalized(sender, e);

            // Reading TargetElement here is what first creates and inserts the HTML element; the
            // null check only guards the hook call.
            if (TargetElement != null)
            {
                OnTargetLoaded();
            }


            // Events must be attached and the containers found before the control registers as an
            // overlay, so the first revise sees its window and layer.
            AttachEvents();
            DiscoverContainers();

            OverlayManager.RegisterOverlay(this);
        }


        /// <summary>
        /// Attaches the events.
        /// </summary>
        private void AttachEvents()
        {
            // Only controls bound to a ControlState with a Form get the hide and closing handling;
            // any other control still gets OnAttachEvents.
            ControlState objState = BindingManager.GetElementState(this) as ControlState;
            if (objState != null)
            {
                FormState objFormState = objState.Form;

                //Preprae the default state
                if (objFormState != null)
                {
                    // The element starts hidden and is shown only once an overlay update gives it
                    // a visible rectangle.
                    HideElement();

                    //If we load into an already ready state we need to revise the overlays
                    if (objFormState.IsReady)
                    {
                        // A form that is already ready raises no later revise, so one is asked for
                        // here to place this new overlay.
                        OverlayManager.ReviseOverlays(10);
                    }
                    // The Closing handler is never removed in DettachEvents, so it stays attached
                    // to the form.
                    objFormState.Closing += OnContainerClosing;
                    objState.Terminating += OnStateTermination;

                }
            }

            OnAttachEvents();
        }


        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The ContentElement rectangle, when present, defines the overlay's size and position
            // in place of the whole control.
            mobjContentElement = GetTemplateChild("ContentElement") as Rectangle;
            BindingManager.ApplyBackground(this);
            BindingManager.ApplyBorder(this);
        }


        /// <summary>
        /// Creates the element.
        /// </summary>
        private void CreateHtmlElement()
        {
            //Create an element
            mobjHtmlElement = CreateManagedElement(HtmlElementName);
            // The container is the element that is positioned and clipped; the target element sits
            // inside it with offsets.
            mobjHtmlContainer = CreateManagedElement("div");

            
            // On IE the container clips directly. Other browsers get an extra clipping wrapper
            // inside a container that scrolls itself.
            if (Session.Current.IsIE)
            {
                mobjHtmlContainer.SetStyleAttribute("overflow", "hidden");
                mobjHtmlContainer.AppendChild(mobjHtmlElement);
            }
            else
            {
                //Work around FF bug of not suppurting html elements scrolling
                HtmlElement objWrapperDiv = CreateManagedElement("div");
                objWrapperDiv.SetStyleAttribute("overflow", "hidden");
                objWrapperDiv.SetStyleAttribute("width", "100%");
                objWrapperDiv.SetStyleAttribute("height", "100%");
                mobjHtmlContainer.AppendChild(objWrapperDiv);
                mobjHtmlContainer.SetStyleAttribute("overflow", "auto");
                objWrapperDiv.AppendChild(mobjHtmlElement);          
            }
            // The hook runs once the tree is built but before it is added to the page, so
            // subclasses can set attributes before the browser renders it.
            OnBeforeTargetLoading(mobjHtmlElement);
            BindableHtmlElement.AppendManagedElement(mobjHtmlContainer);
        }


        /// <summary>
        /// Destroys the element.
        /// </summary>
        private void DestroyHtmlElement()
        {
            //Loose the reference
            if (mobjHtmlElement != null)
            {
                // Removing the container also removes the inner element and any wrapper with it.
                // The field is cleared so TargetElement will build a new one.
                BindableHtmlElement.DestroyManagedElement(mobjHtmlContainer);
                mobjHtmlElement = null;
            }
        }


        /// <summary>
        /// Dettaches the events.
        /// </summary>
        private void DettachEvents()
        {
            // This mirrors AttachEvents for the Terminating handler only; the subclass hook runs
            // whether or not there is a state.
            ControlState objState = BindingManager.GetElementState(this) as ControlState;
            if (objState != null)
            {
                objState.Terminating -= OnStateTermination;
            }
            OnDettachEvents();
        }


        /// <summary>
        /// Hides the element.
        /// </summary>
        private void HideElement()
        {
            // Before the element exists this does nothing and leaves mblnIsVisible unchanged.
            if ((mobjHtmlElement != null) && (mobjHtmlHost != null) && (mobjHtmlContainer != null))
            {
                mblnIsVisible = false;
                mobjHtmlContainer.SetStyleAttribute("display", "none");
            }
        }


        /// <summary>
        /// Initializes the element.
        /// </summary>
        private void InitializeElement()
        {
            //Prpare proper size for element
            if ((mobjHtmlElement != null) && (mobjHtmlContainer != null))
            {
                // The inner element is relative, so its left and top act as offsets inside the
                // absolutely placed container.
                mobjHtmlElement.SetStyleAttribute("position", "relative");
                mobjHtmlContainer.SetStyleAttribute("position", "absolute");
            }

        }


        /// <summary>
        /// Called when the container control is closing.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Empty.</param>
        private void OnContainerClosing(object sender, EventArgs e)
        {
            HideElement();
        }


        /// <summary>
        /// Called when a state is going to be terminated.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Empty.</param>
        private void OnStateTermination(object sender, EventArgs e)
        {
            //If a state is going to be terminated we need to destory the Html and deattach events
            if (mobjHtmlElement != null)
            {
                //Destroy the Html element
                DestroyHtmlElement();

                //Deattach the events
                DettachEvents();
            }

            //Remove the control from shown collection and supress its show
            OverlayManager.UnregisterOverlay(this);
        }


        /// <summary>
        /// Shows the element.
        /// </summary>
        private void ShowElement()
        {
            //Show control only if was attached to browser
            if ((mobjHtmlElement != null) && (mobjHtmlHost != null) && (mobjHtmlContainer != null))
            {
                // The flag is set only when there is an element to show, so IsVisible never
                // reports an overlay that has no HTML.
                mblnIsVisible = true;
                mobjHtmlContainer.SetStyleAttribute("display", "block");
            }
        }


        #region IOverlayControl

        /// <summary>
        /// An overlay counts as visible only when its own flag is set and its owner window and
        /// every overlay container are visible too.
        /// </summary>
        bool IOverlayControl.IsVisible
        {
            get
            {
                // This rediscovers the containers on every read, but only until an owner window
                // has been found.
                if (IsVisibleContainers())
                {
                    return mblnIsVisible;
                }

                return false;
            }
            set
            {
                if (value)
                {
                    ShowElement();
                }
                else
                {
                    HideElement();
                }
            }
        }


        /// <summary>
        /// Retrieves the visibility of the parent's containers
        /// </summary>
        /// <returns></returns>
        private bool IsVisibleContainers()
        {
            // Every IsVisible, Location and Layer query goes through this.
            DiscoverContainers();
            if (mobjOwnerWindowControl != null)
            {
                if (!mobjOwnerWindowControl.IsVisible)
                {
                    return false;
                }
            }

            if (mobjOverlayContainers != null)
            {
                foreach (IOverlayContainer objOverlayContainer in mobjOverlayContainers)
                {
                    if (!objOverlayContainer.IsVisible)
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Gets the size of the overlay.
        /// </summary>
        /// <value>The size of the overlay.</value>
        Size IOverlayControl.Size
        {
            // The size comes from the content rectangle when the template has one, because that
            // rectangle is the area the HTML covers.
            get
            {
                if (mobjContentElement != null)
                {
                    return new Size(mobjContentElement.ActualWidth, mobjContentElement.ActualHeight);
                }

                return new Size(ActualWidth, ActualHeight);
            }
        }


        /// <summary>
        /// Gets the location of the overlay for measuring purposes
        /// </summary>
        /// <value>The location of the overlay.</value>
        Point IOverlayControl.Location
        {
            get
            {
                //Verify that the control is visible since the origin of an invisible container is 0,0
                if (IsVisibleContainers())
                {
                    //When editing the location of the web component we take into consideration  the content
                    //element since this is the actual portion that will render the Html on screen
                    if (mobjContentElement != null)
                    {
                        return OverlayManager.GetAbsolutePosition(mobjContentElement);
                    }

                    return OverlayManager.GetAbsolutePosition(this);
                }

                return new Point(0, 0);
            }
        }


        /// <summary>
        /// Updates the specified overlay rect.
        /// </summary>
        /// <param name="objOverlayRect">The overlay rect.</param>
        /// <param name="objVisibleRect">The visible rect.</param>
        void IOverlayControl.Update(Rect objOverlayRect, Rect objVisibleRect)
        {
            // Check visibility
            if ((objVisibleRect.Width > 0) && (objVisibleRect.Height > 0))
            {
                //If the TargetElement is still in closing we need to open a new Html element again
                if ((mobjHtmlElement != null) && (mobjHtmlHost != null))
                {
                    
                    // The container covers only the visible, clipped part of the overlay, so the
                    // browser cuts off whatever falls outside it.
                    mobjHtmlContainer.SetStyleAttribute("left", GetFormatedSize(objVisibleRect.X));
                    mobjHtmlContainer.SetStyleAttribute("top", GetFormatedSize(objVisibleRect.Y));
                    mobjHtmlContainer.SetStyleAttribute("width", GetFormatedSize(objVisibleRect.Width));
                    mobjHtmlContainer.SetStyleAttribute("height", GetFormatedSize(objVisibleRect.Height));

                    // The inner element is moved back by the clip origin, for example overlay X
                    // 100 and visible X 130 give left -30px, so the right part lines up with the
                    // surface.
                    mobjHtmlElement.SetStyleAttribute("left",GetFormatedSize(objOverlayRect.X - objVisibleRect.X));
                    mobjHtmlElement.SetStyleAttribute("top",  GetFormatedSize(objOverlayRect.Y - objVisibleRect.Y));
                    mobjHtmlElement.SetStyleAttribute("width", GetFormatedSize(objOverlayRect.Width));
                    mobjHtmlElement.SetStyleAttribute("height", GetFormatedSize(objOverlayRect.Height));

                    //Show Html element immediately
                    this.ShowElement();
                }
            }
            else
            {
                //Hide Html element immediately
                this.HideElement();
            }
        }


        /// <summary>
        /// Gets the visual layer.
        /// </summary>
        /// <value>The layer.</value>
        int IOverlayControl.Layer
        {
            // A control with no owner window sits on layer 0.
            get
            {
                this.DiscoverContainers();
                if (mobjOwnerWindowControl != null)
                {
                    return mobjOwnerWindowControl.Layer;
                }

                return 0;
            }
        }


        #endregion



        #region Container

        /// <summary>
        /// Called when the overlay container is made visible/invisible.
        /// </summary>
        /// <param name="sender">-Empty.</param>
        /// <param name="e">-Empty.</param>
        private void OnOverlayContainerVisiblityChanged(object sender, EventArgs e)
        {
            // Any container visibility change revises every overlay, since the change may uncover
            // or cover this one.
            OverlayManager.ReviseOverlays(10);
        }


        /// <summary>
        /// Discovers the visual tree for parent containers.
        /// </summary>
        private void DiscoverContainers()
        {
            // The walk runs again while no window has been found. Each run drops the handlers of
            // the previous list before making a new list and adding the handlers again.
            if (mobjOwnerWindowControl == null)
            {
                if (mobjOverlayContainers != null)
                {
                    foreach (IOverlayContainer objPreviousContainer in mobjOverlayContainers)
                    {
                        objPreviousContainer.VisibleChanged -= OnOverlayContainerVisiblityChanged;
                    }
                }

                mobjOverlayContainers = new List<IOverlayContainer>();

                //Cycle through parent containers until we hit a window (or reach the top of the tree)
                DependencyObject objParent;
                // The walk stops at the first IWindowControl; containers above that window are not
                // tracked.
                for (objParent = VisualTreeHelper.GetParent(this); (objParent != null) && !(objParent is IWindowControl); objParent = VisualTreeHelper.GetParent(objParent))
                {
                    IOverlayContainer objOverlayContainer = objParent as IOverlayContainer;
                    //Register overlay containers
                    if (objOverlayContainer != null)
                    {
                        objOverlayContainer.VisibleChanged += OnOverlayContainerVisiblityChanged;

                        //Add the container to list
                        mobjOverlayContainers.Add(objOverlayContainer);
                    }
                }

                //Register window control
                if (objParent is IWindowControl)
                {
                    mobjOwnerWindowControl = (IWindowControl)objParent;
                }

            }
        }

        #endregion


        #endregion

        #region Fields

        private static HtmlElement mobjHtmlHost;

        /// <summary>
        /// This starts true, but AttachEvents hides the element right after it is created whenever
        /// a form state exists.
        /// </summary>
        private bool mblnIsVisible = true;
        private HtmlElement mobjHtmlElement = null;
        //Contains the html element and the html div
        private HtmlElement mobjHtmlContainer = null;
        private IWindowControl mobjOwnerWindowControl = null;
        private List<IOverlayContainer> mobjOverlayContainers = null;
        private Rectangle mobjContentElement = null;
        #endregion 
        #endregion



    }
}
