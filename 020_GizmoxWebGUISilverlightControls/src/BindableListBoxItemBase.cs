using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using Gizmox.WebGUI.Silverlight;
using System.Windows.Input;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// Represents the base for items in a bindable list box.
	/// </summary>
	public class BindableListBoxItemBase : BindableContentControl
	{
		private BindableListBoxBase mobjParentListBox = null;
		private bool mblnIsMouseOver = false;
		/// <summary>
		/// Holds the DateTime ticks of the previous left click and is used to detect a
		/// double-click.
		/// </summary>
		private long mlngLastMouseDown = 0;

		/// <summary>
		/// Initializes the <see cref="BindableListBoxItemBase"/> class.
		/// </summary>
		static BindableListBoxItemBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableListBoxItemBase"/> class.
		/// </summary>
		public BindableListBoxItemBase()
		{
		}

		/// <summary>
		/// Called when [loaded normalized].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected override void OnLoadedNormalized(object sender, RoutedEventArgs e)
		{
			base.OnLoadedNormalized(sender, e);
			// Handlers are attached on every normalized load; if that runs more than once, each
			// mouse enter or leave runs a handler per attachment.
			this.MouseEnter += new MouseEventHandler(this.OnMouseEnter);
			this.MouseLeave += new MouseEventHandler(this.OnMouseLeave);
		}

		/// <summary>
		/// Invoked when an unhandled System.Windows.Input.Mouse.MouseDown attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="sender">Data specific to this event.</param>
		/// <param name="e"></param>
		protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(sender, e);

			// Clicks already handled by a child, such as a checkbox in the item, do not change the
			// selection.
			if (!e.Handled)

			{
				if(this.ParentListBox!=null)
				{
					this.ParentListBox.SetIsSelected(this);
					// Moving focus to the list turns on IsSelectionActive, so the new selection is
					// drawn in its focused state.
					this.ParentListBox.Focus();	
				}

				long lngCurrent=System.DateTime.Now.Ticks;
				// 2,000,000 ticks is 200 ms (1 tick is 100 ns). Each click is compared with the
				// one before it, so three fast clicks give two double-clicks.
				if (lngCurrent - mlngLastMouseDown < 2000000)
				{
					this.OnDoubleClick(this, e);
				}

				this.mlngLastMouseDown = System.DateTime.Now.Ticks;

				// Marking the event handled stops it from bubbling into the parent list's own
				// handling.
				e.Handled = true;

			}
		}

		/// <summary>
		/// Called when the item is double clicked.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e"></param>
		internal virtual void OnDoubleClick(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// Called when [mouse leave].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
		private void OnMouseLeave(object sender, MouseEventArgs e)
		{
			this.IsMouseOver = false;
		}

		/// <summary>
		/// Called when [mouse enter].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
		private void OnMouseEnter(object sender, MouseEventArgs e)
		{
			this.IsMouseOver = true;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is mouse over.
		/// </summary>
		/// <value><c>true</c> if this instance is mouse over; otherwise, <c>false</c>.</value>
		internal bool IsMouseOver
		{
			get
			{
				return this.mblnIsMouseOver;
			}
			set
			{
				this.mblnIsMouseOver = value;
				this.ChangeVisualState(true);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is selected.
		/// </summary>
		/// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		public bool IsSelected
		{
			get
			{
				if(this.ParentListBox!=null)
				{
					return this.ParentListBox.GetIsSelected(this);
				}
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is focused.
		/// </summary>
		/// <value><c>true</c> if this instance is focused; otherwise, <c>false</c>.</value>
		internal bool IsFocused
		{
			get
			{
				if (this.ParentListBox != null)
				{
					// Focused means selected while the parent list holds focus, so several items
					// can be focused at the same time in multi-selection.
					return this.ParentListBox.IsSelectionActive && this.IsSelected;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets or sets the parent list box.
		/// </summary>
		/// <value>The parent list box.</value>
		internal BindableListBoxBase ParentListBox
		{
			get
			{
				return this.mobjParentListBox;
			}
			set
			{
				this.mobjParentListBox = value;
			}
		}

		/// <summary>
		/// Apply template when need run.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this.ChangeVisualState(false);
		}

		/// <summary>
		/// Changes the visual state.
		/// </summary>
		internal void ChangeVisualState()
		{
			ChangeVisualState(true);
		}

		/// <summary>
		/// Changes the visual state.
		/// </summary>
		/// <param name="useTransitions">if set to <c>true</c> [use transitions].</param>
		internal void ChangeVisualState(bool useTransitions)
		{
			if(this.ParentListBox!=null)
			{
				if (IsMouseOver)
				{
					// Each GoToState call is given fallback state names, tried in order when the
					// template does not define the first one.
					GoToState(useTransitions, "MouseOver", "Normal");
				}
				else
				{
					GoToState(useTransitions, "Normal");
				}
	
				
				if (IsSelected)
				{
					if (ParentListBox.IsSelectionActive)
					{
						GoToState(useTransitions, "Selected", "Unselected");
					}
					else
					{
						// If the template has no SelectedUnfocused state, it falls back to
						// Selected and then to Unselected.
						GoToState(useTransitions, "SelectedUnfocused", "Selected", "Unselected");
					}
				}
				else
				{
					GoToState(useTransitions, "Unselected");
					
				}

				if (IsFocused)
				{
					GoToState(useTransitions, "Focused", "Unfocused");
				}

				else
				{
					GoToState(useTransitions, "Unfocused");
				}
				

			}
		}
		private void GoToState(bool useTransitions, params string[] p)
		{
			VisualStates.GoToState(this, useTransitions,p);
		}
	}
}
