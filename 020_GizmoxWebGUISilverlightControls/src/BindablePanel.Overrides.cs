using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Gizmox.WebGUI.Silverlight.State;
namespace Gizmox.WebGUI.Silverlight.Controls
{
    partial class BindablePanel
    {

        #region Methods
        #region Protected

        /// <summary>
        /// Applies the Bindings.
        /// </summary>
        protected override void ApplyBindings()
		{
			// The base bindings are applied first, before this panel's delegate and item bindings.
			base.ApplyBindings();
			// The delegate is set before the bindings below, which resolve against the state that
			// it exposes.
			BindingManager.SetDelegate(this, DelegateType);
			// Each item in Controls gets a container from GetContainerForItemOverride.
			base.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, new Binding("Controls"));
			// A change of LayoutRevision in the state triggers OnLayoutRevisionChanged.
			base.SetBinding(LayoutRevisionProperty, new Binding("LayoutRevision"));
			ApplyVisualBindings();
		}

		/// <summary>
		/// Applies the Visual Bindings.
		/// </summary>
		protected virtual void ApplyVisualBindings()
		{
			BindingManager.ApplyBackground(this);
			BindingManager.ApplyBorder(this);
			BindingManager.ApplyPadding(this);
		}

        /// <summary>
        /// GetContainerForItemOverride
        /// </summary>
        /// <returns></returns>
		protected override DependencyObject GetContainerForItemOverride()
		{
			// Every item is wrapped in a layout, and the layout is marked as RTL content.
			BindableControlLayout objControlLayout = CreateControlLayout();
			RTLSupport.SetIsContent(objControlLayout);
			return objControlLayout;
		}

        /// <summary>
        /// IsItemItsOwnContainerOverride
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // An item that is already a BindableControlLayout is used as its own container and
            // gets no new wrapper.
            return item is BindableControlLayout;
        }
		
        /// <summary>
        /// PrepareContainerForItem
        /// </summary>
		/// <param name="element">The element.</param>
        /// <param name="item">The item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
			BindableControlLayout objLayout = element as BindableControlLayout;

			if (objLayout != null)
			{
				ControlState objControlState = item as ControlState;
				
                if (objControlState != null)
				{
					// The state keeps a reference back to its layout through Tag.
					objControlState.Tag = objLayout;
					// Content is built from the state; items that are not a ControlState are left
					// empty.
					objLayout.Content = GetControlContent(objControlState);
				}
			}

            //This type cast will indicates whether the control should be initialized in this time.
            IBindableControl objBindableControl = element as IBindableControl;
            
            // Only containers that implement IBindableControl are bound here.
            if (objBindableControl != null)
            {
                objBindableControl.Bind();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns the first visual child, or null when there are no children.
        /// </summary>
        private object GetSafeChild(DependencyObject objChild)
        {
            if (VisualTreeHelper.GetChildrenCount(objChild) > 0)
            {
                return VisualTreeHelper.GetChild(objChild, 0);
            }
            else return null;
        }

        /// <summary>
        /// Gets the control content.
        /// </summary>
        /// <param name="objControlState">State of the control.</param>
        /// <returns></returns>
		protected object GetControlContent(ControlState objControlState)
		{
			return BindingManager.CreateBindableControl(objControlState);
		}

        /// <summary>
        /// Creates the control layout.
        /// </summary>
        /// <returns></returns>
		protected virtual BindableControlLayout CreateControlLayout()
		{
			return new BindableControlLayout();
		}

        /// <summary>
        /// Gets the type of the delegate.
        /// </summary>
        /// <value>The type of the delegate.</value>
		protected virtual System.Type DelegateType
        {
			get
			{
				// Subclasses override this property to register a different delegate type.
				return typeof(BindablePanelDelegate);
			}
		}

        #endregion

        #endregion
        #region Nested Types

        /// <summary>
		/// BindablePanelDelegate Class.
		/// </summary>
		public class BindablePanelDelegate : BindingDelegate
		{
		}

        #endregion
    }
}
