using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Silverlight navigation tab control that works with BindableStates.
    /// </summary>
    [TemplateTheme("NavigationTabControlStyle", "TabControlStyle")]
	public partial class BindableNavigationTabControl : BindableTabControl
	{
        /// <summary>
        /// The Header dependency property
        /// </summary>
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
			"Header", typeof(string), typeof(BindableNavigationTabControl), null);

        
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableNavigationTabControl"/> class.
        /// </summary>
        public BindableNavigationTabControl()
		{
			// Puts the tab strip at the bottom.
			this.TabStripPlacement = Dock.Bottom;
		}

		/// <summary>
		/// Shows the text of the tab that is currently selected.
		/// </summary>
		public string Header
		{
			get
			{
				return (string)this.GetValue(HeaderProperty);
			}
			set
			{
				this.SetValue(HeaderProperty, value);
			}
		}

        /// <summary>
        /// CreateTabItem
        /// </summary>
        /// <returns></returns>
        protected override BindableTabItem CreateTabItem()
		{
			// Creates navigation tab items instead of plain tabs.
			return new BindableNavigationTabItem();
		}

        /// <summary>
        /// OnSelectionChanged
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(e);
			
            if (e.AddedItems.Count > 0)
			{
				// Copies the state text of the newly selected tab into Header.
				ElementState objState = BindingManager.GetElementState(e.AddedItems[0]);
				if (objState != null)
				{
					Header = objState.Text;
				}
			}
		}

	}
}
