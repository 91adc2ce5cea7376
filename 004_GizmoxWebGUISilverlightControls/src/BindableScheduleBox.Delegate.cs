using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents the Bindable calendar element.
	/// </summary>
	public partial class BindableScheduleBox
	{
		public class BindableScheduleBoxDelegate : BindingDelegate
		{
			#region Members
			/// <summary>
			/// Filled lazily on first access to Days, then kept until the child elements change.
			/// </summary>
			private List<BindableScheduleBoxDayDelegate> mobjDays = null;
			private bool mblnInitialized = false;
			private int mintRowCount = 0;
			#endregion

			/// <summary>
			/// Gets the visible days.
			/// </summary>
			/// <value>The visible days.</value>
			public IEnumerable<BindableScheduleBoxDayDelegate> Days
			{
				get
				{
					this.EnsureCollections();

					return this.mobjDays;
				}
			}

			#region Overrides

			/// <summary>
			/// Called before attribute change.
			/// </summary>
			/// <param name="strAttribute">The attribute.</param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);

				// Only a change to the child elements affects Days, so other attributes do not
				// raise a change notification.
				if (strAttribute == "Elements")
				{
					//Force the days list to be rebuilt on the next read
					mblnInitialized = false;

					//Notify the xaml binding system the the Elements Property has changed to update the object
					this.OnPropertyChanged("Days");
				}
			}
			#endregion

			#region Private Methods
			/// <summary>
			/// Traverses the tree and builds the binding cell list.
			/// </summary>
			private void EnsureCollections()
			{
				//Check if not allready initilized
				if (mblnInitialized == false)
				{
					// The flag is set first; a later change of Elements clears it so the
					// list is rebuilt on the next read of Days.
					mblnInitialized = true;

					//Create days list for current state
					mobjDays = new List<BindableScheduleBoxDayDelegate>();

					//Set row count to default (not set)
					this.mintRowCount = 0;

					//Go over all elements
					foreach (ElementState oElementState in this.State.Elements)
					{
						//Checks if day element
						if (oElementState.Name == "Day")
						{
							//Create day and add it to colledtion
							mobjDays.Add(new BindableScheduleBoxDayDelegate(oElementState));
						}
						else if (oElementState.Name == "Row")
						{

							//Increment row count
							this.mintRowCount++;

						}
					}
				}

			} 
			#endregion
		}
	}
}
