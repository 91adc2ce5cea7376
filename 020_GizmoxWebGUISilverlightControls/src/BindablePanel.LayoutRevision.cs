/*
 * Reacts to changes in the bound LayoutRevision value. The static change callback forwards to the
 * panel instance, which follows the first visual child from the panel to a Border, then an
 * ItemsPresenter, then the inner Panel. It asks that Panel to re-arrange and then revises
 * overlays.
 */
using System.Windows;
using System.Windows.Controls;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    partial class BindablePanel
	{
        #region Properties

        /// <summary>
        /// The LayoutRevision dependency property
        /// </summary>
		public static readonly DependencyProperty LayoutRevisionProperty =
			DependencyProperty.RegisterAttached("LayoutRevision", typeof(int), typeof(BindablePanel), new PropertyMetadata(OnLayoutRevisionPropertyChanged));
		
        #endregion

      
        #region Methods

        #region Protected

        /// <summary>
        /// Called when [layout revision property changed].
        /// </summary>
        protected virtual void OnLayoutRevisionChanged()
		{
            // Each level is reached through GetSafeChild, which returns null when there are no
            // visual children, so a panel without its template yet does nothing.
            Border objBorder = GetSafeChild(this) as Border;

			if (objBorder != null)
			{
				ItemsPresenter objItemsPresenter = GetSafeChild(objBorder) as ItemsPresenter;
				
                if (objItemsPresenter != null)
				{
					Panel objPanel = GetSafeChild(objItemsPresenter) as Panel;
					
                    if (objPanel != null)
					{
						// Only arrange is invalidated, so children are re-positioned without being
						// re-measured.
						objPanel.InvalidateArrange();
                        Gizmox.WebGUI.Silverlight.OverlayManager.ReviseOverlays(100);
					}
				}
			}
		}

        #endregion

        #region Private
        
        /// <summary>
        /// Called when [layout revision property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnLayoutRevisionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The property is registered as attached, so d may be any object; only BindablePanel
			// instances react.
			BindablePanel objPanel = d as BindablePanel;
			
            if (objPanel != null)
			{
				objPanel.OnLayoutRevisionChanged();
			}
		}

        #endregion

        #endregion
	}
}
