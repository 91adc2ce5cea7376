using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Silverlight radio button that works with BindableStates.
    /// </summary>
    [TemplateTheme("RadioButtonStyle")]
	public partial class BindableRadioButton : RadioButton, IBindableControl, ITabableControl
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableRadioButton"/> class.
        /// </summary>
		public BindableRadioButton() : base()
		{
			ThemeManager.ApplyTheme(this);
			// OnChecked runs for every check, whether it comes from the user or from a binding.
			Checked += new RoutedEventHandler(OnChecked);
		}

		/// <summary>
		/// OnApplyTemplate method
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			
			//Apply theme.
			BindingManager.ApplyFont(this);
			BindingManager.ApplyCursor(this);
		}
        
        #region On Content Events

        /// <summary>
        /// Called when [triggers when the radio button is checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        protected void OnChecked(object sender, RoutedEventArgs e)
        {
            //Uncheck the rest of the radio buttons
            DependencyObject objBindableControlLayout = GetBindableControlLayout(this);

            // The button is unchecked within the group by walking the visual tree rather than by
            // relying on the GroupName binding.
            if (objBindableControlLayout != null)
            {
                // Goes up from this button's layout to its parent, which holds all the sibling
                // layouts.
                objBindableControlLayout = VisualTreeHelper.GetParent(objBindableControlLayout);

                if (objBindableControlLayout != null)
                {
                    int intChildren = VisualTreeHelper.GetChildrenCount(objBindableControlLayout);

                    for (int intIndex = 0; intIndex < intChildren; intIndex++)
                    {
                        BindableControlLayout objLayout = VisualTreeHelper.GetChild(objBindableControlLayout, intIndex) as BindableControlLayout;
                        if (objLayout != null)
                        {
                            RadioButton objRadio = objLayout.Content as RadioButton;
                            if (objRadio != null && objRadio != this)
                            {
                                // Unchecks every other RadioButton whose layout shares the same
                                // parent.
                                objRadio.IsChecked = false;
                            }
                        }
                    }
                }
            }

            // Nothing is reported to the server while the button is unbound or while binding is
            // suspended.
            if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended)
			{
				Event objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
				
                // The reported code matches the delegate's: checked sends "1", unchecked
                // sends "0", indeterminate sends "2".
                objEvent.SetProperty("Checked", IsChecked == true ? "1" : (IsChecked == false ? "0" : "2"));

                //If no question has caused the ruling of this event, then it is time to raise it.
                if (BindingManager.IsCriticalEvent(this, EventTypes.Selection))
                {
                    // The event is sent at once only when selection is critical; otherwise it
                    // waits in the queue.
                    BindingManager.RaiseEvents();
                }
			}
		}

        /// <summary>
        /// Called when [click].
        /// </summary>
        protected override void OnClick()
		{
			base.OnClick();
			// The base click handling runs first, then PopupManager is told about the click.
			PopupManager.SendClick(this);
		} 

        #endregion

        #region IBindableControl Members

        void IBindableControl.Bind()
        {
            ApplyBindings();
        }

        #endregion
        /// <summary>
        /// Walks up the visual tree recursively until it reaches a BindableControlLayout, and
        /// returns null if it reaches the root first.
        /// </summary>
        private BindableControlLayout GetBindableControlLayout(DependencyObject CurrentObject)
        {
            DependencyObject objBindableControlLayout = VisualTreeHelper.GetParent(CurrentObject);

            if (objBindableControlLayout != null && !(objBindableControlLayout is BindableControlLayout))
            {
                return GetBindableControlLayout(objBindableControlLayout);
            }
            else
            {
                return objBindableControlLayout as BindableControlLayout;
            }
        }

        #region Protected

        /// <summary>
        /// Applies the Bindings.
        /// </summary>
		protected virtual void ApplyBindings()
		{
			BindingManager.SetDelegate(this, typeof(RadioButtonBindingDelegate));
			this.SetBinding(ContentProperty, new Binding("Text"));
            // Buttons sharing a ParentID form one group.
            this.SetBinding(GroupNameProperty, new Binding("ParentID"));
			// The two-way value goes through the delegate, which maps the "Checked" string to a
			// nullable bool.
			this.SetBinding(IsCheckedProperty, new Binding("Delegate.IsChecked"));
		} 

        #endregion

        #region ITabableControl Members

        bool ITabableControl.Enabled()
        {
            return true;
        }

        void ITabableControl.Focus()
        {
            base.Focus();
        }

        #endregion

        #region Nested Types

        /// <summary>
		/// RadioButtonBindingDelegate Class.
		/// </summary>
		public class RadioButtonBindingDelegate : BindingDelegate
		{
            /// <summary>
            /// Gets the State Value.
            /// </summary>
            /// <value>The State Value.</value>
			public bool? IsChecked
			{
				get
				{
					// Reads "1" as true, "2" as null, and anything else, including a missing
					// value, as false.
					string strValue = GetValue("Checked", "0");

                    switch (strValue)
                    {
                        case "1":
                            return true;
                        case "2":
                            return null;
                        default:
                            return false;
                    }
                }
				set
				{
                    // Writes true as "1", false as "0" and null as "2".
                    SetValue("Checked", value == true ? "1" : (value == false ? "0" : "2"));
				}
			}

            /// <summary>
            /// Raise property change notification after an attribute has changed.
            /// </summary>
            /// <param name="strAttribute">The Attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				
				if (strAttribute == "Checked")
				{
					// Only a change to "Checked" refreshes IsChecked.
					OnPropertyChanged("IsChecked");
				}
			}
		} 

        #endregion
    }
}
