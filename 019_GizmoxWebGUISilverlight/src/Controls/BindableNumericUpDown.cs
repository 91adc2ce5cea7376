#region Using Directives
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.App;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Data;
using Gizmox.WebGUI.Common;
#endregion

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Numeric UpDown UI control.
    /// </summary>
    public class BindableNumericUpDown : BindableUpDownBase
    {
        /// <summary>
        /// The C'Tor.
        /// </summary>
        public BindableNumericUpDown()
        {
            //Apply theme
            ThemeManager.ApplyTheme(this);
            // The text shows the state's "Value", and edits are sent back as "VLB" in ValueChange
            // events.
            this.SetBinding(TextProperty, new Binding { Path = new PropertyPath("Value") });
        }

        /// <summary>
        /// Called when text box key is down.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            base.OnTextBoxKeyDown(sender, e);
            // Only text that parses as an int is sent. Enter sends it at once; any other key only
            // queues the event unless KeyDown is critical.
            if(IsLegalValue(this.Text))
            {
                this.RaiseTextChanged(e.Key == Key.Enter);
            }
        }

        /// <summary>
        /// Called when TextBox lost focus.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            base.OnTextBoxLostFocus(sender, e);

            //Check if the text is a valid number
            if(IsLegalValue(this.Text))
            {
                this.RaiseTextChanged(false);
            }
            else
            {
                //Restore text and state attribute
                this.SetTextInternal(BindingManager.GetAttribute(this, "VLB"));
            }
        }

        /// <summary>
        /// Raises the text changed server side event. 
        /// </summary>
        /// <param name="blnRaise">Indicating whether to raise the event immediately.</param>
        protected void RaiseTextChanged(bool blnRaise)
        {
            // Checking if value didn't hold before or not equal
            if (BindingManager.IsSuspended == false && BindingManager.IsBinded(this) == true &&
                this.Text != BindingManager.GetAttribute(this, "VLB"))
            {
                Event objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                objEvent.SetProperty("VLB", this.Text);

                // Check if there is event handler to raise the OnKeyDown event for the
                // event handler for the key press
                if (blnRaise == true || BindingManager.IsCriticalEvent(this, EventTypes.KeyDown) == true)
                {
                    BindingManager.RaiseEvents();
                }
            }

        }

        /// <summary>
        /// Determines whether the specified value is a legal value.
        /// </summary>
        /// <param name="strValue">The string value to be checked.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is a legal value; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLegalValue(string strValue)
        {
            int intValue;
            // The value is parsed from the current Text rather than from the parameter. Only
            // Int32-range integers pass, so decimals or out-of-range numbers are rejected.
            return int.TryParse(this.Text, out intValue);
        }

        /// <summary>
        /// Called when down button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnDownButtonClick(object sender, RoutedEventArgs e)
        {
            base.OnDownButtonClick(sender, e);
            if (BindingManager.IsSuspended == false && BindingManager.IsBinded(this) == true)
            {
                Event objEvent = BindingManager.CreateEvent(this, "Navigate", true);
                // Stepping is done by the server: only the direction is sent, and the new value
                // comes back through the "Value" binding.
                objEvent.SetProperty("VLB", "Down");
                BindingManager.RaiseEvents();
            }
        }

        /// <summary>
        /// Called when up button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnUpButtonClick(object sender, RoutedEventArgs e)
        {
            base.OnUpButtonClick(sender, e);
            if (BindingManager.IsSuspended == false && BindingManager.IsBinded(this) == true)
            {
                Event objEvent = BindingManager.CreateEvent(this, "Navigate", true);
                objEvent.SetProperty("VLB", "Up");
                BindingManager.RaiseEvents();
            }   
        }
    }
}
