using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.Common;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableHtmlBox : BindableHtmlElement, IRevisionControl
    {
        #region Private Members
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the <see cref="BindableHtmlBox"/> class.
        /// </summary>
        static BindableHtmlBox()
        {
            // Every change to Source runs OnSourceChanged, which copies the value into the
            // iframe's src.
            SourceProperty = 
                DependencyProperty.Register("Source", typeof(string), typeof(BindableHtmlBox),
                    new PropertyMetadata(new PropertyChangedCallback(OnSourcePropertyChanged)));
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Left empty, so nothing runs after the iframe has loaded.
        /// </summary>
        protected override void OnTargetLoaded()
        {
        }

        protected override void OnBeforeTargetLoading(HtmlElement objElement)
        {
            base.OnBeforeTargetLoading(objElement);
            // Set before the iframe loads, so the frame is shown without a border and with a
            // transparent background.
            objElement.SetProperty("frameborder","0");
            objElement.SetProperty("allowtransparency",true);
            objElement.SetStyleAttribute("border", "none");
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Handles the source property value change.
        /// </summary>
        /// <param name="d">Callback source</param>
        /// <param name="e">The property change args</param>
        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BindableHtmlBox objHtmlBox = d as BindableHtmlBox;
            if (objHtmlBox != null)
            {
                objHtmlBox.OnSourceChanged((string)e.OldValue, (string)e.NewValue);
            }
        }

        #endregion

        #region Events Handlers
        /// <summary>
        /// Invokes when the source has changed
        /// </summary>
        /// <param name="oldSource"></param>
        /// <param name="newSource"></param>
        protected virtual void OnSourceChanged(string oldSource, string newSource)
        {
            // TargetElement must already exist when Source changes.
            TargetElement.SetAttribute("src", newSource);
        }
        #endregion

        #region overriden Properties

        /// <summary>
        /// The hosted browser element is an iframe.
        /// </summary>
        protected override string HtmlElementName
        {
            get { return "iframe"; }
        }

        #endregion

        /// <summary>
        /// Applies control behavior bindings
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            BindingManager.SetDelegate(this, typeof(BindableHtmlBoxDelegate));
            // Source follows the delegate, which reads the server's "Src" attribute.
            SetBinding(SourceProperty, new Binding("Delegate.Source"));
        }

        #region IRevisionControl Members

        void IRevisionControl.RevisionChanged()
        {
            // Writes the current Source to src again, even when it has not changed.
            TargetElement.SetAttribute("src", (string)GetValue(SourceProperty));
        }

        #endregion

        #region Properties
        /// <summary>
        /// The dependency property which defines the source
        /// </summary>
        public static readonly DependencyProperty SourceProperty;
        #endregion

        #region HtmlBox Binding delegation
        /// <summary>
        /// This is the main delegate object, which handles the communication between the server side and the client side.
        /// </summary>
        public class BindableHtmlBoxDelegate : BindingDelegate
        {
            #region Public Properties

            /// <summary>
            /// The source
            /// </summary>
            public string Source
            {
                get
                {
                    // A missing "Src" attribute gives an empty source.
                    return GetValue("Src", "");
                }
            }
            #endregion
            /// <summary>
            /// Attribute change event handler
            /// </summary>
            /// <param name="strAttribute"></param>
            protected override void OnAttributeChange(string strAttribute)
            {
                // Perform default operation
                base.OnAttributeChange(strAttribute);

                // Dispatch change event.
                if (strAttribute == "Src")
                {
                    // Only a "Src" change refreshes Source. Other attributes leave the iframe
                    // alone.
                    OnPropertyChanged("Source");
                }

            }

            
        }
        #endregion
    }
}
