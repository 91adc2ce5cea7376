using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Sends Navigate events to the server; the server answers with new CurrentPage and TotalPages,
    /// which set button state and visibility.
    /// </summary>
    [TemplatePart(Name = "ELEMENT_ButtonFirst", Type = typeof(Button))]
    [TemplatePart(Name = "ELEMENT_ButtonPrev", Type = typeof(Button))]
    [TemplatePart(Name = "ELEMENT_ButtonNext", Type = typeof(Button))]
    [TemplatePart(Name = "ELEMENT_ButtonLast", Type = typeof(Button))]
    [TemplateTheme("PagingBoxStyle")]
    public class BindablePagingBox : BindableControl
    {
        #region Constants
        /// <summary>
        /// Pages are numbered from 1; CurrentPage equal to this value means the first page.
        /// </summary>
        private const int minimumNumberOfPages = 1;        
        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty TotalPagesProperty;
        public static readonly DependencyProperty CurrentPageProperty;

        #endregion

        #region Properties

        /// <summary>
        ///  PROPERTY: CurrentPage
        /// Defines the Current Page we are in away for the Paging box pane.
        /// </summary>																								
        public int CurrentPage
        {
            get
            {
                return (int)GetValue(CurrentPageProperty);
            }
        }

        /// <summary>
        ///  PROPERTY: TotalPages
        /// Defines the total number of pages for the Paging box pane.
        /// </summary>																								
        public int TotalPages
        {
            get
            {
                return (int)GetValue(TotalPagesProperty);
            }
        }
		
		#endregion

        /// <summary>
        /// Create Template and bind the Style
        /// </summary>        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
			// bind to [<<First] button
            mobjButtonFirst = GetTemplateChild("ELEMENT_ButtonFirst") as Button;
            if (mobjButtonFirst != null)
            {
                mobjButtonFirst.Click += OnButtonFirstClick;
            }
			
			// bind to [<Prev] button
            mobjButtonPrev = GetTemplateChild("ELEMENT_ButtonPrev") as Button;
            if (mobjButtonPrev != null)
            {
                mobjButtonPrev.Click += OnButtonPrevClick;
            }
			
			// bind to [Next >] button
            mobjButtonNext = GetTemplateChild("ELEMENT_ButtonNext") as Button;
            if (mobjButtonNext != null)
            {
                mobjButtonNext.Click += OnButtonNextClick;
            }
			
			// bind to [Last>>] button
			mobjButtonLast = GetTemplateChild("ELEMENT_ButtonLast") as Button;
            if (mobjButtonLast != null)
            {
                mobjButtonLast.Click += OnButtonLastClick;
            }                        
			
            // Button state can only be set once all four buttons exist, so it is refreshed here as
            // well as on page changes.
            UpdateVisuals();
        }

        #region Events
               
		/// <summary>
		/// send binding event to the manager so we 
		/// direct the event to the server			 
		/// Navigate to the first page
		/// </summary>
        private void OnButtonFirstClick(object sender, RoutedEventArgs e)
        {
            // Nothing is sent while binding is suspended or before the box is bound to a server
            // object.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");
                // Navigation targets are the words Home, End, Next and Back.
                objEvent.SetProperty("To", "Home");
                BindingManager.RaiseEvents();
            }
        }
				
		/// <summary>
		/// send binding event to the manager so we 
		/// direct the event to the server			 
		/// Navigate to the last page
		/// </summary>
        private void OnButtonLastClick(object sender, RoutedEventArgs e)
        {
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");
                objEvent.SetProperty("To", "End");
                BindingManager.RaiseEvents();
            }
        }
		
		/// <summary>
		/// send binding event to the manager so we 
		/// direct the event to the server			 
		/// Navigate to the next page
		/// </summary>
        private void OnButtonNextClick(object sender, RoutedEventArgs e)
        {
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");
                objEvent.SetProperty("To", "Next");
                BindingManager.RaiseEvents();
            }
        }
		
		/// <summary>
		/// send binding event to the manager so we 
		/// direct the event to the server			 
		/// Navigate to the prev page
		/// </summary>
        private void OnButtonPrevClick(object sender, RoutedEventArgs e)
        {
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                State.Event objEvent = BindingManager.CreateEvent(this, "Navigate");
                objEvent.SetProperty("To", "Back");                
                BindingManager.RaiseEvents();   
            }
        }
        #endregion

        #region Visuals
        /// <summary>
        /// update visuals of the pagigbox control (editing the enable disable urls)
        /// </summary>
        private void UpdateVisuals()
        {
            // validate all of the button
            if (mobjButtonFirst != null &&
                mobjButtonPrev != null &&
                mobjButtonNext != null && 
                mobjButtonLast != null)
            {
				// we are at no start or end page. (regular case)
                if (CurrentPage != minimumNumberOfPages && CurrentPage != TotalPages)
                {
                    mobjButtonFirst.IsEnabled = true;
                    mobjButtonPrev.IsEnabled = true;
                    mobjButtonNext.IsEnabled = true;
                    mobjButtonLast.IsEnabled = true;
                }				
				// we are at the start and the end are the same. (no pages)
                else if (CurrentPage == minimumNumberOfPages && CurrentPage == TotalPages)
                {
                    mobjButtonFirst.IsEnabled = false;
                    mobjButtonPrev.IsEnabled = false;
                    mobjButtonNext.IsEnabled = false;
                    mobjButtonLast.IsEnabled = false;
                }
				// we are at the minimum start
                else if (CurrentPage == minimumNumberOfPages)
                {
                    mobjButtonFirst.IsEnabled = false;
                    mobjButtonPrev.IsEnabled = false;
                    mobjButtonNext.IsEnabled = true;
                    mobjButtonLast.IsEnabled = true;
                }
				// we are at the end
                else
                {
                    mobjButtonFirst.IsEnabled = true;
                    mobjButtonPrev.IsEnabled = true;
                    mobjButtonNext.IsEnabled = false;
                    mobjButtonLast.IsEnabled = false;
                }
            }
        }
        #endregion

        static BindablePagingBox()
        {
            TotalPagesProperty = DependencyProperty.Register("TotalPages", typeof(int), typeof(BindablePagingBox), new PropertyMetadata(OnTotalPagesPropertyChanged));
            CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(int), typeof(BindablePagingBox), new PropertyMetadata(OnCurrentPagePropertyChanged));
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(BindablePagingBox), null);            
        }

        #region Local Variables
        private Button mobjButtonFirst = null;
        private Button mobjButtonNext = null;
        private Button mobjButtonPrev = null;
        private Button mobjButtonLast = null;
        #endregion

        public BindablePagingBox()
        {
            DefaultStyleKey = typeof(BindablePagingBox);
            ThemeManager.ApplyTheme(this);
        }
        
        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            SetBinding(TotalPagesProperty, new Binding("Delegate.TotalPages"));
            SetBinding(BindablePagingBox.TextProperty, new Binding("Delegate.PagingText"));
            SetBinding(CurrentPageProperty, new Binding("Delegate.CurrentPage"));
        }

        #region Dependency Properties

        #region CurrentPage
        private static void OnCurrentPagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindablePagingBox objBindablePagingBox = d as BindablePagingBox;
            if (objBindablePagingBox != null)
            {
                objBindablePagingBox.OnCurrentPageChanged((int)e.OldValue, (int)e.NewValue);
            }   
        }
		
		/// <summary>
		/// raising an event indicating that the current page was changed
		/// it causes the visuals to update. 
		/// </summary>
        protected virtual void OnCurrentPageChanged(int OldValue, int NewValue)
        {
            UpdateVisuals();               
        }
        #endregion

        #region TotalPages
        private static void OnTotalPagesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindablePagingBox objBindablePagingBox = d as BindablePagingBox;
            if (objBindablePagingBox != null)
            {
                objBindablePagingBox.OnTotalPagesChanged((int)e.OldValue, (int)e.NewValue);
            }              
        }
        /// <summary>
		/// raising an event indicating that the total page was changed
		/// it updates the new total page value, and make the pagingbox es visible and stop being visible 
		/// acording to the current count of pages
		/// </summary>
        protected virtual void OnTotalPagesChanged(int OldValue, int NewValue)
        {
            // show or hide the regular control accordingly to the page count
            if (NewValue > 1)
                this.Visibility = Visibility.Visible;
            else
                this.Visibility = Visibility.Collapsed;
            UpdateVisuals();
        }
        #endregion

        #endregion
    }
}
