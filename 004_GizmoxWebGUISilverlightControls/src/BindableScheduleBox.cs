using System.Windows;
using System.Windows.Controls;

using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents the Bindable schedule box element.
	/// </summary>
	public partial class BindableScheduleBox : ItemsControl
	{
		#region Ctor
		/// <summary>
		/// Initializes a new instance of the BindableScheduleBox class.
		/// </summary>
		public BindableScheduleBox()
		{
			// Without this key the control would take the ItemsControl default style and not its
			// own template.
			this.DefaultStyleKey = typeof(BindableScheduleBox);
		}
		#endregion
	}

	/// <summary>
	/// Represents the Bindable calendar element.
	/// </summary>
	public class BindableScheduleBoxDay : BindableHeaderedItemsControl
	{

	}
}
