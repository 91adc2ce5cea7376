#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Silverlight.App;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;

#endregion

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// The BindableWindowsLayout class.
	/// </summary>
    public class BindableWindowsLayout : ItemsControl
	{
		#region C'Tor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableWindowsLayout"/> class.
        /// The C'tor.
        /// </summary>
        public BindableWindowsLayout() : base()
        {
            //Apply the default theme
            ThemeManager.ApplyTheme(this);
        }
		#endregion

		#region Methods

		/// <summary>
		/// Returns a new instance of a BindableWindow.
		/// </summary>
		/// <returns>A new instance of a BindableWindow.</returns>
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new BindableWindow();
		}

		/// <summary>
		/// Determines whether the specified item is a BindableWindow.
		/// </summary>
		/// <param name="item">The item to be checked.</param>
		/// <returns>
		/// <c>true</c> if the item is a BindableWindow; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			// Items that are already BindableWindows are used as they are; for anything else a new
			// window is created by GetContainerForItemOverride.
			return(item is BindableWindow);		
		}

		/// <summary>
		/// Prepares the container for item.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="item">The item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
            //Converts the element into a BindableWindow
			BindableWindow objWindow = element as BindableWindow;
            // Only FormState items get their Controls bound as the window's children.
            FormState objFormState = item as FormState;

            //Check window
            if (objWindow != null && objFormState != null)
            {
                //Bind ItemsSource with Controls property of the FormState
                objWindow.ItemsSource = objFormState.Controls;
            }

            // Runs outside the null check, so an element that is not a BindableWindow throws here.
            objWindow.WindowsPresenter = this;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Activates the specified window.
        /// </summary>
        /// <param name="objWindow">The window.</param>
        internal void ActivateWindow(BindableWindow objWindow)
        {

        }
        #endregion

    }
}
