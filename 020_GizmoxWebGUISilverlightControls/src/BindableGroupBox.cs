using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a silverlight Group box that works with BindableStates.
    /// </summary>
    [TemplateTheme("GroupBoxStyle")]
	public partial class BindableGroupBox : BindableHeaderedContentControl
	{
        /// <summary>
        /// Empty static constructor.
        /// </summary>
        static BindableGroupBox()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableGroupBox"/> class.
        /// </summary>
        public BindableGroupBox()
		{
			DefaultStyleKey = typeof(BindableGroupBox);
			ThemeManager.ApplyTheme(this);

			// The group box always hosts a dock panel, which is bound below.
			Content = new BindableGroupBoxPanel();
		}

		/// <summary>
		/// Apply bindings
		/// </summary>
		protected override void ApplyBindings()
		{
			base.ApplyBindings();
            // The header bindings come before the inner panel is bound.
            ApplyHeaderBindings();

			IBindableControl objContentPanel = Content as IBindableControl;

			if (objContentPanel != null)
			{
				// The inner panel is created in the constructor, so it is bound here rather than
				// by an items host.
				objContentPanel.Bind();
			}

            // The group box draws the background and border; the inner panel skips them.
            ApplyVisualBindings();    
		}

		/// <summary>
		/// Apply visual bindings
		/// </summary>
		protected virtual void ApplyVisualBindings()
		{
			BindingManager.ApplyBackground(this);
			BindingManager.ApplyBorder(this);
		}

		/// <summary>
		/// Apply header bindings
		/// </summary>
		protected virtual void ApplyHeaderBindings()
		{
			//Setting the attributes of the binded delegate.
			SetBinding(HeaderProperty, new Binding("Text"));
        }

        /// <summary>
        /// OnApplyTemplate method
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Apply theme.
            BindingManager.ApplyCursor(this);
        }

        /// <summary>
        /// Called before the MouseLeftButtonDown event occurs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>      
        protected override void OnMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            // The base handling runs first, then the event is sent only when clicks are critical.
            base.OnMouseLeftButtonDown(sender, e);
            Point objMousePoint = e.GetPosition(this);

            if (BindingManager.IsCriticalEvent(this, EventTypes.MouseClick))
            {
                // X and Y are rounded and sent relative to the group box. For example, 12.6 is
                // sent as "13".
                Event objMouseEvent = BindingManager.CreateEvent(this, "Click", null, true, true);
                objMouseEvent.SetProperty("X", Math.Round(objMousePoint.X).ToString());
                objMouseEvent.SetProperty("Y", Math.Round(objMousePoint.Y).ToString());
				BindingManager.RaiseEvents();
            }
        }


        #region Nested Types

        /// <summary>
        /// BindableGroupBoxPanel class.
        /// </summary>
		private class BindableGroupBoxPanel : BindableDockPanel
		{
            /// <summary>
            /// Background and border are left out so that they are not drawn twice inside the group
            /// box.
            /// </summary>
            protected override void ApplyVisualBindings()
            {
                //Do not apply visual binding as this container is hosted inside a group box
            } 
        }

        #endregion
    }
}
