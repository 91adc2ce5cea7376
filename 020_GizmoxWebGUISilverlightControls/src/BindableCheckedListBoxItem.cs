using System.Text;
using Gizmox.WebGUI.Silverlight.State;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents the content of a checked list box item.
	/// </summary>
	public class BindableCheckedListBoxItemContent : Control
	{
		public BindableCheckedListBoxItemContent()
		{
			this.DefaultStyleKey = typeof(BindableCheckedListBoxItemContent);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			CheckBox objListCheckBox = this.GetTemplateChild("CheckBoxElement") as CheckBox;
			if (objListCheckBox != null)
			{
				ThemeManager.ApplyTheme(objListCheckBox, "ListBoxCheckBoxStyle", "CheckBoxStyle");
			}
		}
	}

	/// <summary>
	/// Represents a list box item with a check box.
	/// </summary>
	public class BindableCheckedListBoxItem : BindableListBoxItem
	{
		/// <summary>
		/// Initializes a new instance of the BindableCheckedListBoxItem class.
		/// </summary>
		public BindableCheckedListBoxItem()
		{
			// The DataContext starts out null, so nothing in the item is bound before the delegate
			// is attached.
			this.DataContext = null;
		}

		/// <summary>
		/// Processes the binding.
		/// </summary>
		protected override void ApplyBindings()
		{
			BindingManager.SetDelegate(this, typeof(BindableCheckedListBoxItemDelegate));
			this.Content = new BindableCheckedListBoxItemContent();
		}

		/// <summary>
		/// Bindable checked listbox delegate.
		/// </summary>
		public class BindableCheckedListBoxItemDelegate : BindingDelegate
		{
			/// <summary>
			/// Gets or sets a value indicating whether this instance is checked.
			/// </summary>
			/// <value>
			/// 	<c>true</c> if this instance is checked; otherwise, <c>false</c>.
			/// </value>
			public bool? IsChecked
			{
				get
				{
					return this.State.GetAttribute("C", false);
				}
				set
				{
					// A null value throws here, so the three-state check box must not produce an
					// indeterminate state.
					this.State.SetAttribute("C", value.Value);
					ElementState objParentState = this.State.Parent;
					if (objParentState != null)
					{
						StringBuilder objCheckedBuilder = new StringBuilder();
						int intIndex = 0;
						// Indexes are positions among the parent's elements, counting unchecked
						// ones. For example, if elements 0 and 2 are checked, this gives "0,2"; if
						// none are checked, it gives an empty string.
						foreach (ElementState objCurrent in objParentState.Elements)
						{
							if (objCurrent.GetAttribute("C", false))
							{
								if (objCheckedBuilder.Length > 0)
								{
									objCheckedBuilder.Append(",");
								}
								objCheckedBuilder.Append(intIndex);
							}
							intIndex++;
						}
						Gizmox.WebGUI.Silverlight.State.Event objEvent = this.Session.CreateEvent(objParentState, "CheckedChange", true);
						objEvent.SetProperty("Indexes", objCheckedBuilder.ToString());

						// When the parent treats property changes as critical, events are sent
						// immediately instead of waiting for a later flush.
						if (objParentState.IsCriticalEvent(EventTypes.PropertyChange))
						{
							BindingManager.RaiseEvents();
						}
					}
				}
			}

			/// <summary>
			/// Gets the text.
			/// </summary>
			/// <value>The text.</value>
			public string Text
			{
				get
				{
					return this.State.Text;
				}
			}

			/// <summary>
			/// Called when [attribute change].
			/// </summary>
			/// <param name="strAttribute">The STR attribute.</param>
			protected override void OnAttributeChange(string strAttribute)
			{
				base.OnAttributeChange(strAttribute);
				// "C" maps to IsChecked and "TX" maps to Text; any other attribute raises no
				// property change.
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
	}
}
