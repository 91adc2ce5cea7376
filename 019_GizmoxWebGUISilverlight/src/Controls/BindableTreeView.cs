using Gizmox.WebGUI.Silverlight;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{	
	/// <summary>
	/// Represents a BindableTreeView which is a selectable hierarchical Silverlight tree-style menu.
	/// </summary>
	public class BindableTreeView : ItemsControl
	{
		/// <summary>
		/// Holds the selected item in the tree.
		/// </summary>		
		private BindableTreeViewItem mobjSelectedTreeViewItem;

		/// <summary>
		/// The root element of the items presenter.
		/// </summary>
		private FrameworkElement mobjRootElement;

		/// <summary>
		/// The root indentation size.
		/// </summary>
		private Size mobjSize;

		/// <summary>
		/// The logical list of the tree
		/// </summary>
		private List<BindableTreeViewItem> mobjLogicalChildren = new List<BindableTreeViewItem>();

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableTreeView"/> class.
		/// </summary>
		public BindableTreeView()
	    {
			// Marks the tree for right-to-left layout handling.
			ThemeManager.ApplyTheme(this);
			RTLSupport.SetIsLayout(this);

			this.Padding = new Thickness(3);

			this.SetBinding(BindableTreeView.ItemsSourceProperty, 
				new Binding("Components"));

			// A click gives the tree focus; without it the key handler below would never receive
			// arrow keys.
			this.MouseLeftButtonDown += new MouseButtonEventHandler(BindableTreeView_MouseLeftButtonDown);
			this.KeyDown += new KeyEventHandler(BindableTreeView_KeyDown);
	    }

		private void BindableTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys are ignored until an item is selected, because every move is relative to the
			// selected item.
			if (this.mobjSelectedTreeViewItem == null)
			{
				return;
			}

			if (e.Key == Key.Left)
			{
				this.mobjSelectedTreeViewItem.MoveLeft();
			}
			else if (e.Key == Key.Right)
			{
				this.mobjSelectedTreeViewItem.MoveRight();
			}
			else if (e.Key == Key.Up)
			{
				this.mobjSelectedTreeViewItem.MoveUp();
			}
			else if (e.Key == Key.Down)
			{
				this.mobjSelectedTreeViewItem.MoveDown();
			}
			else if (e.Key == Key.Home)
			{
				this.mobjSelectedTreeViewItem.MoveHome();
			}
			else if (e.Key == Key.End)
			{
				this.mobjSelectedTreeViewItem.MoveEnd();
			}
			else if (e.Key == Key.PageUp)
			{
				this.mobjSelectedTreeViewItem.MovePageUp();
			}
			else if (e.Key == Key.PageDown)
			{
				this.mobjSelectedTreeViewItem.MovePageDown();
			}
		}

		private void BindableTreeView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			//Set focus to allow keyboard
			this.Focus();			
		}

		/// <summary>
		/// Builds the visual tree for every 
		/// <see cref="T:System.Windows.Controls.Control"/> instance.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();			

			//Get the root element
			this.mobjRootElement = this.GetTemplateChild("ELEMENT_Root") as FrameworkElement;
		}

		/// <summary>
		/// Returns a <see cref="BindableTreeViewItem"/> 
		/// to check whether it is its own item container (or) if it requires a 
		/// wrapper item around the generating container. 
		/// </summary>
		/// <returns>BindableTreeViewItem instance</returns>
		protected override DependencyObject GetContainerForItemOverride()
		{			
			// Every generated container is a BindableTreeViewItem, which the prepare and clear
			// overrides rely on.
			return new BindableTreeViewItem();
		}

		/// <summary>
		/// Get the tree logical children items.
		/// </summary>
		internal List<BindableTreeViewItem> LogicalChildren
		{
			get
			{
				return this.mobjLogicalChildren;
			}
		}
    

		/// <summary>
		/// Prepares an element to display the specified item.
		/// </summary>
		/// <param name="element">Produces used to display item.</param>
		/// <param name="item">The data item to be displayed in the cell.</param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			base.PrepareContainerForItemOverride(element, item);

			BindableTreeViewItem objTreeViewItem = element as BindableTreeViewItem;

			if (objTreeViewItem != null)
			{
				//Determine tree parent
				objTreeViewItem.TreeParent = this;

				//Handle pre selected 

				if (objTreeViewItem.IsSelected)
				{
					// An item that arrives already selected becomes the tree's selection;
					// SetSelected sends no event when the item is already selected.
					this.SetSelected(objTreeViewItem);
				}

				// Items are added in preparation order and removed when their container is
				// cleared, so the list holds only live containers.
				this.mobjLogicalChildren.Add(objTreeViewItem);	
			}
		}

		/// <summary>
		/// Undoes the effects of preparing an element to display the specified item.
		/// </summary>
		/// <param name="element">The container element.</param>
		/// <param name="item">The data item.</param>
		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
			base.ClearContainerForItemOverride(element, item);

			BindableTreeViewItem objTreeViewItem = element as BindableTreeViewItem;

			if (objTreeViewItem != null)
			{
				this.mobjLogicalChildren.Remove(objTreeViewItem);	
			}
		}

		/// <summary>
		/// Sets the selected item in the tree.
		/// </summary>
		/// <param name="objTreeViewItem"><see cref="BindableTreeViewItem"/> to be selected</param>
    	internal void SetSelected(BindableTreeViewItem objTreeViewItem)
		{
			//If the selected item has been changed
			if(this.mobjSelectedTreeViewItem != objTreeViewItem)
			{
				//Unselect previous selected item and store the new selected one
				if (this.mobjSelectedTreeViewItem != null)
				{
					// Only one item stays selected: the previous one is cleared before the new one
					// is stored.
					this.mobjSelectedTreeViewItem.IsSelectedInternal = false;
				}

				this.mobjSelectedTreeViewItem = objTreeViewItem;
				
				//Handle pre selected
				if(objTreeViewItem.IsSelected == false)
				{
					// The event fires only when the selection came from the client, not from an
					// item the server already marked selected.
					objTreeViewItem.IsSelectedInternal = true;

					//Notify selected item has been changed
					this.OnSelectedItemChanged();
				}
			}
		}

		/// <summary>
		/// Handle tree selection event and raise server side event.
		/// </summary>
        protected virtual void OnSelectedItemChanged()
		{			
			//Check Binding
			if(BindingManager.IsBinded(this))
			{
				//Notify selected item changed
                bool blnShiftKey = false;
                // Both flags are always false, so the action sent is always "Click".
                bool blnDoubleClick = false;
                
                State.Event objSelectedEvent = BindingManager.CreateEvent(this.mobjSelectedTreeViewItem, "Action");
                objSelectedEvent.SetProperty("Action", blnShiftKey ? "Keyboard" : blnDoubleClick ? "DoubleClick" : "Click");      

                // The event is sent at once rather than waiting for a later batch.
                BindingManager.RaiseEvents();      
			}
		}

		/// <summary>
		/// Gets the selected tree node.
		/// </summary>
        public object SelectedItem
        {
            get { return mobjSelectedTreeViewItem; }
        }
	}
}
