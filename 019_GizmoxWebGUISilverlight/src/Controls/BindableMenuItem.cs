#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Common;

#endregion


namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a menu item UI control.
    /// </summary>
    public class BindableMenuItem : ButtonBase
    {
        #region Globals
				
		/// <summary>
		/// Holds the parent menu attached to this item.
		/// </summary>
		private BindableMenu mobjParentMenu;

        /// <summary>
        /// Started from OnMouseEnter. It is null when the template has no "MouseOver State"
        /// resource.
        /// </summary>
        private Storyboard mobjMouseOverState;

        /// <summary>
        /// Started from OnMouseLeave. It is null when the template has no "Normal State" resource.
        /// </summary>
        private Storyboard mobjNormalState;
        #endregion

        #region C'Tor
        /// <summary>
        /// The C'Tor.
        /// </summary>
        public BindableMenuItem()
            : base()
        {
            ThemeManager.ApplyTheme(this);
            this.SetBinding(ContentProperty, new Binding{ Path = new PropertyPath("Text")});
            this.Padding = new Thickness(5, 0, 5, 0);
            this.IsEnabled = true;
        }
        #endregion

        #region Override Methods



        /// <summary>
        /// Called before the MouseEnter event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        	// The parent menu is notified before the hover animation starts, so the menu can react
        	// to the item under the mouse.
        	if (this.ParentMenu != null)
        	{
        		this.ParentMenu.OnMenuItemMouseEnter(this);
        	}
            if (this.mobjMouseOverState != null)
            {
                this.mobjMouseOverState.Begin();
            }
        }

        /// <summary>
        /// Called before the MouseLeave event occurs.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.mobjNormalState != null)
            {
                this.mobjNormalState.Begin();
            }

        }

		/// <summary>
		/// Handles the <see cref="E:System.Windows.Controls.Primitives.ButtonBase.Click"/> event occurs when the user clicks a button control.
		/// </summary>
		protected override void OnClick()
		{
			// Click is delegated entirely to the parent menu. The base Click event is not raised,
			// so handlers attached to Click on this item never run.
			if (this.mobjParentMenu != null)
			{
				this.mobjParentMenu.OnMenuItemClick(this);
			}
		}

        /// <summary>
        /// Builds the visual tree for the 
        /// <see cref="T:System.Windows.Controls.ContentControl"/> when a new template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            FrameworkElement objRootElement = this.GetTemplateChild("RootElement") as FrameworkElement;
            if (objRootElement != null)
            {
                this.mobjMouseOverState= objRootElement.Resources["MouseOver State"] as Storyboard;
                this.mobjNormalState = objRootElement.Resources["Normal State"] as Storyboard;
                
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the parent menu object which the item is a part of.
        /// </summary>
        public BindableMenu ParentMenu
        {
            get
            {
                return this.mobjParentMenu;
            }
            set
            {
                this.mobjParentMenu = value;
            }
        }

        /// <summary>
        /// Gets the source element.
        /// </summary>
        internal FrameworkElement SourceElement
        {
            get { return this.ParentMenu; }
        }
        #endregion
    }
    
}
