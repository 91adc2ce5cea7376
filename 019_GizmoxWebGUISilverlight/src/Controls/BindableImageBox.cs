/*
 * Shows an image bound to state and reports clicks through the binding manager. The constructor
 * applies the theme, binds Source, Stretch and the two alignments to paths on the bound data,
 * attaches a BindableImageBoxDelegate that turns a size-mode attribute into Stretch and alignment
 * values, and sends clicks from an InputManager to a click event. When that attribute changes, the
 * nested delegate raises change notifications for all three layout properties so the bindings pick
 * up the new values. SetBindings and SetDelegate are virtual, so subclasses can replace both
 * steps.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableImageBox : Control
    {
        #region Fields
        /// <summary>
        /// Image part taken from the control template; it is null until OnApplyTemplate finds it.
        /// </summary>
        private Image mobjImage;

        #region Dependency Property SourceProperty
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register
                ("Source", typeof(ImageSource), typeof(BindableImageBox), null);

        #endregion Dependency Property SourceProperty

        #region Dependency Property StretchProperty
        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register
                ("Stretch", typeof(Stretch), typeof(BindableImageBox), null);
        #endregion Dependency Property StretchProperty

        #region Event Management
        /// <summary>
        /// Created in click mode in the constructor; its Click event drives OnClick.
        /// </summary>
        private InputManager mobjInputManager;

        #endregion Event Management
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableImageBox"/> class.
        /// </summary>
        public BindableImageBox()
            : base()
        {
            ThemeManager.ApplyTheme(this);

            // Both calls are virtual and run from the base constructor, before any subclass
            // constructor body, so overrides must not depend on fields that the subclass sets in
            // its own constructor.
            this.SetBindings();

            this.SetDelegate();

            mobjInputManager = new InputManager(this, InputManagerMode.Click);
            mobjInputManager.Click += new RoutedEventHandler(OnClick);

        }
        #endregion Constructor

        #region OnClickLogic
        /// <summary>
        /// Sets the binding source.
        /// </summary>
        protected virtual void SetBindings()
        {
            // Source binds to Image on the data context. The Delegate.* paths below name the
            // Stretch and alignment properties that BindableImageBoxDelegate provides.
            this.SetBinding(BindableImageBox.SourceProperty, new Binding("Image"));
            this.SetBinding(BindableImageBox.StretchProperty, new Binding("Delegate.Stretch"));
            this.SetBinding(FrameworkElement.VerticalAlignmentProperty, new Binding("Delegate.VerticalAlignment"));
            this.SetBinding(FrameworkElement.HorizontalAlignmentProperty, new Binding("Delegate.HorizontalAlignment"));
        }
        
        /// <summary>
        /// Sets the delegate.
        /// </summary>
        protected virtual void SetDelegate()
        {
            BindingManager.SetDelegate(this, typeof(BindableImageBoxDelegate));
        }

        /// <summary>
        /// Handles the Click event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnClick(object sender, RoutedEventArgs e)
        {
            // Creates the click event for this control, then RaiseEvents dispatches the events
            // that are pending.
            BindingManager.CreateClickEvent(this);

            BindingManager.RaiseEvents();
        }
        /// <summary>
        /// Invoked when the control template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no element named ELEMENT_Image, the field stays null and no
            // ImageFailed handler is attached.
            mobjImage = GetTemplateChild("ELEMENT_Image") as Image;

            if (mobjImage != null)
            {
                mobjImage.ImageFailed += new ExceptionRoutedEventHandler(OnImageLoadFailed);
            }
        }

        protected void OnImageLoadFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        #endregion OnClickLogic
        #region Properties

        #region Source
        /// <summary>
        /// Gets or sets the Image.
        /// </summary>
        /// <value>The Image.</value>
        public ImageSource Source
        {
            get
            {
                return (BitmapImage) GetValue(BindableImageBox.SourceProperty);
            }
            set 
            { 
                SetValue(BindableImageBox.SourceProperty, value);
            }
        }

        #endregion Image

        #region Stretch
        /// <summary>
        /// Gets or sets the Stretching value of the picture.
        /// </summary>
        /// <value>The Stretching value.</value>
        public Stretch Stretch
        {
            get
            {
                return (Stretch) GetValue(BindableImageBox.StretchProperty);
            }
            set
            {
                SetValue(BindableImageBox.StretchProperty, value);
            }
        }

        #endregion Stretch

        #endregion Properties

        #region BindableImageBoxDelegate Class
        /// <summary>
        /// Derives layout values from the IMS state attribute. It is read as a number with 0 as the
        /// default and then cast to BindablePictureBoxSizeMode.
        /// </summary>
        public class BindableImageBoxDelegate : BindingDelegate
        {
            #region Delegated Properties

            #region Stretch
            public Stretch Stretch
            {
                get
                {
                    // Only StretchImage fills the box. Normal and every other mode, CenterImage
                    // included, map to Stretch.None; for example, StretchImage gives Fill and
                    // CenterImage gives None.
                    int intStretch = (int)this.State.GetAttribute("IMS", 0d);

                    switch ((BindablePictureBoxSizeMode)intStretch)
                    {
                        case BindablePictureBoxSizeMode.Normal:
                            return Stretch.None;

                        case BindablePictureBoxSizeMode.StretchImage:
                            return Stretch.Fill;

                        default:
                            return Stretch.None;
                    }
                }
            }

            #endregion Stretch

            #region VerticalAlignment
            public VerticalAlignment VerticalAlignment
            {
                get
                {
                    // Only CenterImage centres the image vertically; every other mode pins it to
                    // the top.
                    int intStretch = (int)this.State.GetAttribute("IMS", 0d);
                    switch ((BindablePictureBoxSizeMode)intStretch)
                    {
                        case BindablePictureBoxSizeMode.CenterImage:
                            return VerticalAlignment.Center;

                        default:
                            return VerticalAlignment.Top;
                    }
                }
            }
            #endregion VerticalAlignment

            #region HorizontalAlignment
            public HorizontalAlignment HorizontalAlignment
            
            {
                get 
                {
                    // Only CenterImage centres the image horizontally; other modes pin it left.
                    // With CenterImage, both alignments return Center and Stretch stays None.
                    int intStretch = (int)this.State.GetAttribute("IMS", 0d);
                    switch ((BindablePictureBoxSizeMode)intStretch)
                    {
                        case BindablePictureBoxSizeMode.CenterImage:
                            return HorizontalAlignment.Center;

                        default:
                            return HorizontalAlignment.Left;
                    }
                }
            }
            #endregion HorizontalAlignment

            #endregion Delegated Properties

            #region OnAttributeChange
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);

                // All three layout properties are computed from IMS, so one change raises three
                // notifications and the Delegate.* bindings read them again. Other attributes are
                // handled only by the base class.
                if (strAttribute == "IMS")
                {
                    this.OnPropertyChanged("Stretch");
                    this.OnPropertyChanged("HorizontalAlignment");
                    this.OnPropertyChanged("VerticalAlignment");
                }
            }
            #endregion OnAttributeChange
        }
        #endregion BindableImageBoxDelegate Class
    }
}
