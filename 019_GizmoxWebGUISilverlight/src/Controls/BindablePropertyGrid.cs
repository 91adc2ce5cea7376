using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a bindable property grid control.
    /// </summary>
    public class BindablePropertyGrid : ItemsControl
    {
        #region Members

        /// <summary>
        /// Holds the active grid entry
        /// </summary>
        private BindablePropertyGridEntry mobjActiveGridEntry;

        #endregion


        #region Constructors

        public BindablePropertyGrid()
		{
			// Style
			ThemeManager.ApplyTheme(this);

			// Each item of the bound Components collection gets a BindablePropertyGridEntry
			// container.
			this.SetBinding(ItemsSourceProperty, new Binding("Components"));
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Gets the container for a paricular item
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every container is created with the argument 0.
            return new BindablePropertyGridEntry(0);
        }

        /// <summary>
        /// Connects the item to the container
        /// </summary>
        /// <param name="element"></param>
        /// <param name="item"></param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var objGridEntry = element as BindablePropertyGridEntry;
            if (objGridEntry != null)
            {
                // The entry keeps a reference back to this grid so that it can call SetActivate.
                objGridEntry.GridParent = this;
            }
        }
        #endregion

        #region Internals

        /// <summary>
        /// A method to activate a grid entry
        /// </summary>
        /// <param name="objGridEntry">The target grid entry</param>
        internal void SetActivate(BindablePropertyGridEntry objGridEntry)
        {
            // At most one entry is active at a time; passing the current entry again changes
            // nothing.
            if (this.mobjActiveGridEntry != objGridEntry)
            {
                if (this.mobjActiveGridEntry != null)
                {
                    this.mobjActiveGridEntry.SetValue(BindablePropertyGridEntry.IsActivatedProperty, false);
                }
                this.mobjActiveGridEntry = objGridEntry;
                // Passing null deactivates the current entry and leaves none active.
                if(this.mobjActiveGridEntry != null)
                {
                    this.mobjActiveGridEntry.SetValue(BindablePropertyGridEntry.IsActivatedProperty, true);
                }
            }
        }

        #endregion
    }
}
