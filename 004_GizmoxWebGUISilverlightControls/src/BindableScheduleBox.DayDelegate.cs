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
		/// <summary>
		/// Wraps a single Day element state so bindings can read its attributes as properties.
		/// </summary>
		public class BindableScheduleBoxDayDelegate : BindingDelegate
		{
			#region Ctor
			/// <summary>
			/// Initializes a new instance of the <see cref="BindableScheduleBoxDayDelegate"/> class.
			/// </summary>
			/// <param name="objState">The state.</param>
			public BindableScheduleBoxDayDelegate(ElementState objState)
				: base(objState)
			{
			} 
			#endregion

			#region Properties

			/// <summary>
			/// Gets the title.
			/// </summary>
			/// <value>The title.</value>
			public string Title
			{
				get
				{
					// A day with no Title attribute binds to an empty string, not null.
					return base.GetValue("Title",string.Empty);
				}
			} 
			#endregion
		}
	}
}
