using System;
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents a bindable CheckedListBox's item.
	/// </summary>
	public class BindableCheckedListBoxItem : BindableListBoxItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BindableCheckedListBoxItem"/> class.
		/// </summary>
		public BindableCheckedListBoxItem()
		{
			// The inherited data context is cleared before the delegate is attached.
			base.DataContext = null;
			BindingManager.SetDelegate(this, typeof(BindableCheckedListBoxItemDelegate));
		}

		#region BindableCheckedListBoxItemDelegate

		/// <summary>
		/// Implements the CheckedListBoxItem's binding delegate.
		/// </summary>
		public class BindableCheckedListBoxItemDelegate : BindingDelegate
		{
            /// <summary>
            /// Gets or sets whether the value of each checkbox.
            /// </summary>
			public bool? IsChecked
			{
				get
				{
					return this.State.GetAttribute("C", false);
				}
                set
                {
                    // A null value would throw here, because the nullable is read through Value.
                    this.State.SetAttribute("C", value.Value);

                    // Initialize a member of type StringBuilder.
                    System.Text.StringBuilder objData = new System.Text.StringBuilder();
                    ElementState objParent = this.State.Parent;
                    if (objParent != null)
                    {
                        int intIndex = 0;

                        // Indexes are positions among the parent's elements; for example, items 0
                        // and 2 checked out of 3 give "0,2".
                        foreach (ElementState objItem in objParent.Elements)
                        {
                            Boolean blnIsChecked = objItem.GetAttribute("C", false);

                            if (blnIsChecked)
                            {
                                // Check if first index should be ignored.
                                if (objData.Length > 0)
                                {
                                    objData.Append(",");
                                }

                                objData.Append(intIndex);
                            }

                            intIndex++;
                        }

                        // The full checked set is sent each time, not just the item that changed.
                        Gizmox.WebGUI.Silverlight.State.Event objEvent = base.Session.CreateEvent(objParent, "CheckedChange", true);
                        objEvent.SetProperty("Indexes", objData.ToString());

                        // The event is sent at once only when the parent marks checked-change as
                        // critical; otherwise it waits in the queue.
                        if (objParent.IsCriticalEvent(EventTypes.OnCheckedChanged))
                        {
                            Gizmox.WebGUI.Silverlight.BindingManager.RaiseEvents();                                                
                        }
                    }
                }
			}
            /// <summary>
            /// Gets the text value of each checkbox.
            /// </summary>
            public string Text
            {
                get
                {
                    return this.State.Text;
                }
            }

			/// <summary>
			/// Notify when the Source has been changed.
			/// </summary>
			/// <param name="strAttribute">The attribute key that has been changed.</param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				// "C" maps to the check state and "TX" to the text.
				if (strAttribute == "C")
				{
					this.OnPropertyChanged("IsChecked");
				}
                else if (strAttribute == "TX")
                {
                    this.OnPropertyChanged("Text");
                }
			}
		}

		#endregion
	}
}
