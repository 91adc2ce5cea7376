/*
 * Shows first, previous, next and last buttons for a paged view; the page count, current page and
 * caption text come from the bound delegate. A change to the page count or the current page
 * recomputes which buttons are enabled, and the control collapses itself when there is at most one
 * page. Button clicks do not change the page locally: each sends a Navigate event with a target
 * word through BindingManager, and the button states update only when the bound CurrentPage
 * changes. Template buttons are looked up in OnApplyTemplate, which applies the button states
 * again for values that arrived earlier.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindablePagingBox : Control
    {
        #region Consts
        /// <summary>
        /// Page count that must be exceeded for the control to be shown; with one page or fewer, it
        /// is collapsed.
        /// </summary>
        private const int minimumNumberOfPages = 1;
        #endregion Consts
        #region Fields
        /// <summary>
        /// Template buttons; UpdateVisuals touches them only once all four have been found.
        /// </summary>
        private Button mobjButtonFirst;
        private Button mobjButtonNext;
        private Button mobjButtonPrev;
        private Button mobjButtonLast;

        #region Dependency Property TextProperty
        /// <summary>
        /// Bound to Delegate.PagingText; the control's code stores it but never reads it.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(BindablePagingBox), null);
        #endregion Dependency Property TextProperty

        #region TotalPagesProperty
        public static readonly DependencyProperty TotalPagesProperty =
            DependencyProperty.Register("TotalPages", typeof(int), typeof(BindablePagingBox), new PropertyChangedCallback(OnTotalPagesPropertyChanged));

        #endregion TotalPagesProperty

        #region CurrentPageProperty
        public static readonly DependencyProperty CurrentPageProperty =
            DependencyProperty.Register("CurrentPage", typeof(int), typeof(BindablePagingBox), new PropertyChangedCallback(OnCurrentPagePropertyChanged));
        #endregion CurrentPageProperty


        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindablePagingBox"/> class.
        /// </summary>
        public BindablePagingBox()
        {
            ThemeManager.ApplyTheme(this);

            // These bindings are how the page values arrive, since the public TotalPages and
            // CurrentPage properties have no setters.
            this.SetBinding(BindablePagingBox.TotalPagesProperty, new Binding("Delegate.TotalPages"));
            this.SetBinding(BindablePagingBox.TextProperty, new Binding("Delegate.PagingText"));
            this.SetBinding(BindablePagingBox.CurrentPageProperty, new Binding("Delegate.CurrentPage"));
        }
        #endregion Constructor

        #region Event Handlers

        #region CurrentPage
        private static void OnCurrentPagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindablePagingBox bindablePagingBox = d as BindablePagingBox;
            if (bindablePagingBox != null)
            {
                // Old and new values are unboxed to int before the virtual hook runs, and the hook
                // then refreshes the buttons.
                bindablePagingBox.OnCurrentPageChanged((int)e.OldValue, (int)e.NewValue);
            }
        }
        /// <summary>
        /// Called when the current page changes.
        /// </summary>
        /// <param name="OldValue">The old current page.</param>
        /// <param name="NewValue">The new current page.</param>
        protected virtual void OnCurrentPageChanged(int OldValue, int NewValue)
        {
            this.UpdateVisuals();
        }

        #endregion CurrentPage

        #region TotalPages
        private static void OnTotalPagesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindablePagingBox bindablePagingBox = d as BindablePagingBox;
            if (bindablePagingBox != null)
            {
                bindablePagingBox.OnTotalPagesChanged((int)e.OldValue, (int)e.NewValue);
            }
        }
        /// <summary>
        /// Called when the total number of pages changes.
        /// </summary>
        /// <param name="OldValue">The old total number of pages.</param>
        /// <param name="NewValue">The new total number of pages.</param>
        protected virtual void OnTotalPagesChanged(int OldValue, int NewValue)
        {
            // Only a count above one shows the control: 2 pages shows it, while 1 or 0 collapses
            // it.
            this.Visibility = NewValue > minimumNumberOfPages ? Visibility.Visible : Visibility.Collapsed;
            this.UpdateVisuals();
        }
        #endregion TotalPages

        private void UpdateVisuals()
        {
            // Property changes can arrive before OnApplyTemplate has found the buttons. In that
            // case nothing happens here, and OnApplyTemplate calls this method again later.
            if(mobjButtonFirst != null && mobjButtonPrev != null && mobjButtonNext !=null && mobjButtonLast != null)
            {
                // Page 3 of 5 enables all four buttons. Page 1 of 1 disables all of them. Page 1
                // of 5 enables only Next and Last. Page 5 of 5 reaches the final branch and
                // enables only First and Prev. Any current page other than 1 and TotalPages, such
                // as 0 of 5, also takes this first branch.
                if (CurrentPage != 1 && CurrentPage != TotalPages)
                {
                    mobjButtonFirst.IsEnabled = true;
                    mobjButtonPrev.IsEnabled = true;
                    mobjButtonNext.IsEnabled = true;
                    mobjButtonLast.IsEnabled = true;
                }
                else if (CurrentPage ==1 && CurrentPage == TotalPages)
                {
                    mobjButtonFirst.IsEnabled = false;
                    mobjButtonPrev.IsEnabled = false;
                    mobjButtonNext.IsEnabled = false;
                    mobjButtonLast.IsEnabled = false;
                }
                else if (CurrentPage == 1)
                {
                    mobjButtonFirst.IsEnabled = false;
                    mobjButtonPrev.IsEnabled = false;
                    mobjButtonNext.IsEnabled = true;
                    mobjButtonLast.IsEnabled = true;
                }
                else
                {
                    mobjButtonFirst.IsEnabled = true;
                    mobjButtonPrev.IsEnabled = true;
                    mobjButtonNext.IsEnabled = false;
                    mobjButtonLast.IsEnabled = false;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mobjButtonFirst = GetTemplateChild("ELEMENT_ButtonFirst") as Button;
            if (mobjButtonFirst != null)
            {
                mobjButtonFirst.Click += new RoutedEventHandler(OnButtonFirstClick);
            }
            mobjButtonPrev = GetTemplateChild("ELEMENT_ButtonPrev") as Button;
            if (mobjButtonPrev != null)
            {
                mobjButtonPrev.Click += new RoutedEventHandler(OnButtonPrevClick);
            }
            mobjButtonNext = GetTemplateChild("ELEMENT_ButtonNext") as Button;
            if (mobjButtonNext != null)
            {
                mobjButtonNext.Click += new RoutedEventHandler(OnButtonNextClick);
            }
            mobjButtonLast = GetTemplateChild("ELEMENT_ButtonLast") as Button;
            if (mobjButtonLast != null)
            {
                mobjButtonLast.Click += new RoutedEventHandler(OnButtonLastClick);
            }
            // Applies the button states for page values that may have been bound before the
            // template existed.
            UpdateVisuals();
        }
        private void OnButtonLastClick(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored while the control is unbound or binding is suspended, so no event
            // is sent in those states.
            if (BindingManager.IsBinded (this)  && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");
                // The four buttons send End, Next, Back and Home for last, next, previous and
                // first.
                objEvent.SetProperty("To", "End");
                // RaiseEvents dispatches the event just created; CurrentPage is not changed here.
                BindingManager.RaiseEvents();
            }
            
        }

        private void OnButtonNextClick(object sender, RoutedEventArgs e)
        {
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {

                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");
                objEvent.SetProperty("To", "Next");
                BindingManager.RaiseEvents();
            }
        }
        private void OnButtonPrevClick(object sender, RoutedEventArgs e)
        {
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");

                objEvent.SetProperty("To", "Back");
                BindingManager.RaiseEvents();
            }
        }
        private void OnButtonFirstClick(object sender, RoutedEventArgs e)
        {
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");

                objEvent.SetProperty("To", "Home");
                BindingManager.RaiseEvents();
            }
        }
        #endregion Event Handlers

        #region Properties

        #region TotalPages
        /// <summary>
        /// Read-only wrapper; the value arrives through the binding made in the constructor.
        /// </summary>
        public int TotalPages
        {
            get
            {
                return (int)GetValue(TotalPagesProperty);
            }
        }

        #endregion TotalPages

        #region CurrentPage
        public int CurrentPage
        {
            get
            {
                return (int)GetValue(CurrentPageProperty);
            }
        }

        #endregion CurrentPage

        #endregion Properties

    }
}
