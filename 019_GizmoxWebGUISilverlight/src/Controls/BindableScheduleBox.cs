/*
 * Provides a Silverlight items control for a schedule, with delegates that expose its element
 * state for data binding. The box delegate builds its day list lazily from child elements named
 * "Day" and counts those named "Row". An "Elements" attribute change drops that cache and raises a
 * "Days" change, so bound views read the list again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	public class BindableScheduleBox : System.Windows.Controls.ItemsControl
	{
		public BindableScheduleBox()
			: base()
		{
		}


		public class BindableScheduleBoxDelegate : BindingDelegate
		{
			List<BindableScheduleBoxDayDelegate> mobjDays = null;
			int mintRowCount = 0;
			bool mblnInitialized = false;

			/// <summary>
			/// Runs only after a reset, so repeated reads of Days reuse one list.
			/// </summary>
			private void EnsureCollections()
			{
				if (!mblnInitialized)
				{
					mblnInitialized = true;
					mobjDays = new List<BindableScheduleBoxDayDelegate>();
					mintRowCount = 0;
					foreach (ElementState objElementState in this.State.Elements)
					{
						if (objElementState.Name == "Day")
						{
							mobjDays.Add(new BindableScheduleBoxDayDelegate(objElementState));
						}
						else if (objElementState.Name == "Row")
						{
							mintRowCount++;
						}
					}
				}
			}

			public IEnumerable<BindableScheduleBoxDayDelegate> Days
			{
				get
				{
					EnsureCollections();
					return mobjDays;
				}
			}

			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				if (strAttribute == "Elements")
				{
					// Clearing the flag makes the next Days read rebuild the list from the new
					// elements.
					mblnInitialized = false;
					OnPropertyChanged("Days");
				}
			}
		}


		public class BindableScheduleBoxDayDelegate : BindingDelegate
		{
			public BindableScheduleBoxDayDelegate(ElementState objState) : base(objState)
			{
			}

			public string Title
			{
				get
				{
					return GetValue("Title", string.Empty);
				}
			}
		}
	}
}
