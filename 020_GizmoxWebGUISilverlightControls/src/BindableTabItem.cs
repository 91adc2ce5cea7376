/*
 * Builds a tab item whose header and body are created when it is bound. On Bind, the header
 * becomes image-and-text content bound to the Text and Image of the tab's data context, and the
 * body becomes a dock panel with the same context. Setting the body calls OnContentChanged, which
 * binds any new content that is bindable. For overlays, the tab counts as visible while it is
 * selected, and it raises VisibleChanged when it is selected or unselected. The body panel passes
 * both the visibility query and event subscriptions on to its owning tab.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Browser;


namespace Gizmox.WebGUI.Silverlight.Controls
{
	[TemplateTheme(new string[] { "TabItemStyle" })]
	public class BindableTabItem : TabItem, IBindableControl, IOverlayContainer
	{
		public BindableTabItem()
		{
			ThemeManager.ApplyTheme(this);
		}

		// Panel used as the tab body, so that overlays inside it take the owning tab's selection
		// as their own visibility.
		protected class BindableTabContentPanel : BindableDockPanel, IOverlayContainer
		{
			private IOverlayContainer mobjOwnerTab = null;

			bool Gizmox.WebGUI.Silverlight.IOverlayContainer.IsVisible
			{
				get { return mobjOwnerTab.IsVisible; }
			}

			public BindableTabContentPanel(IOverlayContainer objOwnerTab)
			{
				this.mobjOwnerTab = objOwnerTab;
			}

			event EventHandler IOverlayContainer.VisibleChanged
			{
				// Handlers are attached to the owner tab's event, so they fire when the tab's
				// selection changes, not on changes to the panel itself.
				add{mobjOwnerTab.VisibleChanged += value;}
				remove { mobjOwnerTab.VisibleChanged -= value; }
			}
		}

		/// <summary>
		/// Binds the instance of the client to the serving form state.
		/// </summary>
		void IBindableControl.Bind()
		{
			ApplyBindings();
		}

		protected virtual void ApplyBindings()
		{
			BindableImageTextContent content = new BindableImageTextContent();
			// The header and body get the tab's DataContext as a local value at bind time, so a
			// later change to the tab's DataContext does not reach them through this code.
			content.DataContext = this.DataContext;
			content.SetBinding(BindableImageTextContent.TextProperty, new System.Windows.Data.Binding("Text"));
			content.SetBinding(BindableImageTextContent.ImageProperty, new System.Windows.Data.Binding("Image"));
			content.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			content.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			content.TextMargin = new Thickness(2, 0, 2, 0);
			((TabItem)this).Header = content;
			// Passing this tab lets the panel answer IsVisible and VisibleChanged from the tab's
			// selection.
			BindableTabContentPanel panel = new BindableTabContentPanel(this);
			panel.DataContext = this.DataContext;
			((TabItem)this).Content = panel;
		}

		protected override void OnContentChanged(object oldContent, object newContent)
		{
			base.OnContentChanged(oldContent, newContent);
			// Content that is not bindable is kept but not bound.
			IBindableControl objNewContent = newContent as IBindableControl;
			if (objNewContent != null)
			{
				objNewContent.Bind();
			}
		}

		internal bool IsLoaded
		{
			get{return false;}
		}

		public override void OnApplyTemplate()
		{
            base.OnApplyTemplate();
            BindingManager.ApplyCursor(this);
		}


		#region IOverlayContainer Members

		bool IOverlayContainer.IsVisible
		{
			get { return this.IsSelected; }
		}

		#endregion

		protected override void OnSelected(RoutedEventArgs e)
		{
			base.OnSelected(e);
			// Both selection handlers raise the same event, and listeners read IsVisible to tell
			// selection from unselection.
			if (this.VisibleChanged != null)
			{
				VisibleChanged(this, System.EventArgs.Empty);
			}
		}

		protected override void OnUnselected(RoutedEventArgs e)
		{
			base.OnUnselected(e);
			if (this.VisibleChanged != null)
			{
				VisibleChanged(this, System.EventArgs.Empty);
			}
		}

		public event EventHandler VisibleChanged;
			
	}
}
