using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    [TemplateThemeAttribute(new string[] { "CheckBoxStyle" })]
    public class BindableCheckBox : CheckBox, IBindableControl, ITabableControl
    {
        #region Constructors

        /// <summary>
        /// New instance.
        /// </summary>
        public BindableCheckBox()
        {
            ThemeManager.ApplyTheme(this);
            

            // Checked, Unchecked and Indeterminate all lead to the same ValueChange report.
            this.Unchecked += new RoutedEventHandler(OnCheckChanged);
            this.Checked += new RoutedEventHandler(OnCheckChanged);
            this.Indeterminate += new RoutedEventHandler(OnCheckChanged);
        }

        private void OnCheckChanged(object sender, RoutedEventArgs e)
        {
            // Nothing is reported while the box is unbound or while BindingManager is suspended.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
            {
                Event objCheckChanged = BindingManager.CreateEvent(this, "ValueChange", true);
                // The encoding is "1" for checked, "0" for unchecked and "2" for indeterminate,
                // the same as the delegate's "C" attribute.
                objCheckChanged.SetProperty("Checked", (IsChecked == true) ? "1" : (IsChecked == false) ? "0" : "2");
                // The event is sent at once only when Click is critical. Otherwise it waits for a
                // later RaiseEvents call.
                if (BindingManager.IsCriticalEvent(this, Gizmox.WebGUI.Silverlight.State.EventTypes.Click))
                {
                    BindingManager.RaiseEvents();
                }
            }
        }

        /// <summary>
        /// Overrides the default OnApplyTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BindingManager.ApplyFont(this);
            BindingManager.ApplyCursor(this);
        }
        #endregion
        #region IBindableControl Members

        void IBindableControl.Bind()
        {
            ApplyBindings();
        }
        #endregion

        /// <summary>
        /// Apply bindings to this controller.
        /// </summary>
        protected virtual void ApplyBindings()
        {
            BindingManager.SetDelegate(this, typeof(CheckBoxBindingDelegate));
            SetBinding(IsCheckedProperty, new Binding("Delegate.IsChecked"));
            // We bind the text to the content, as normaly we will want to display the button's text.
            SetBinding(ContentProperty, new Binding("Text"));
        }

        /// <summary>
        /// Handles the click event
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();
            // PopupManager is told about the click after the base handling has toggled the state.
            PopupManager.SendClick(this);
        }



        #region Focus Methods


        
        /// <summary>
        /// Gets the enabled state of the tabable control
        /// </summary>
        /// <returns></returns>
        bool ITabableControl.Enabled()
        {
            // The box always reports as enabled for tab navigation.
            return true;
        }

        /// <summary>
        /// Set the focus on the control
        /// </summary>
        void ITabableControl.Focus()
        {
            this.Focus();
        }
        #endregion

        #region Delegate

        /// <summary>
        /// Represents a Delegate for the check box.
        /// </summary>
        public class CheckBoxBindingDelegate : BindingDelegate
        {
            /// <summary>
            /// Gets the value from the ElementState delegate and sets it as the type .
            /// </summary>
            public bool? IsChecked
            {
                get
                {
                    // A missing "C" attribute means unchecked. Any value other than "1" or "0"
                    // means indeterminate.
                    string strIsChecked = GetValue("C", "0");
                    return (strIsChecked == "1") ? true
                                                        : (strIsChecked == "0") ? false : new Nullable<bool>(); ;
                }
                set
                {
                    // Writes the same encoding that OnCheckChanged sends.
                    SetValue("C", (value == true) ? "1" : (value == false) ? "0" : "2");
                }
            }

            /// <summary>
            /// Attribute change event handler
            /// </summary>
            /// <param name="strAttribute"></param>
            protected override void OnAttributeChange(string strAttribute)
            {
                // Perform default operation
                base.OnAttributeChange(strAttribute);
                // Only a "C" change refreshes IsChecked.
                if (strAttribute == "C")
                {
                    OnPropertyChanged("IsChecked");
                }
            }
        }
        #endregion
    }
}
