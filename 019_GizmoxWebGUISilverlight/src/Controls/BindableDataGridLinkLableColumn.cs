using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Gizmox.WebGUI.Silverlight.App;
using Gizmox.WebGUI.Silverlight.State;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents the way in which a column should generate and bind labels.
    /// Does not implement support for TemplateColumn
    /// </summary>
    public class BindableDataGridLinkLableColumn : DataGridBoundColumnBase
    {
        #region Methods

        #region Class - BindableDataGridLinkLableColumn - Methods
        /// <summary>
        /// Generates the element that displays the data from the data source when a cell is in editing mode.
        /// </summary>
        /// <returns>The column element that is used to display in editing mode.</returns>
        protected override System.Windows.FrameworkElement GenerateEditingElement()
        {
            // Returns no editing element, so the column has nothing to show in edit mode.
            return null;
        }
        /// <summary>
        /// Generates the element that displays the data from the data source when a cell is not in editing mode.
        /// </summary>
        /// <returns>The column element that is used to display in non-editing mode.</returns>
        protected override System.Windows.FrameworkElement GenerateElement()
        {
            var objLinkLable = new BindableLinkLabel();
            // A BindableLinkLabel is created per cell. The nested BindableDataGridLinkLable type
            // is not what this method creates.
            objLinkLable.Margin = new Thickness(4, 0, 4, 0);
            objLinkLable.VerticalAlignment = VerticalAlignment.Center;
            objLinkLable.MouseLeftButtonDown += new MouseButtonEventHandler(objLinkLable_MouseLeftButtonDown);

            // The cell shows the column's display binding; clicks are resolved back to server
            // state by column position.
            objLinkLable.SetBinding(ContentControl.ContentProperty, this.DisplayMemberBinding);
            return objLinkLable;
        }

        

        public class BindableDataGridLinkLable : BindableLabel
        {
            private BindableDataGridLinkLableColumn mobjColumn;
            public BindableDataGridLinkLable(BindableDataGridLinkLableColumn objColumn)
            {
                this.mobjColumn = objColumn;
            }
        }
        #endregion

        #region Class - BindableDataGridLinkLableColumn - Event Handlers
        /// <summary>
        /// Handles the MouseLeftButton buttin down on each link lable in the grid.
        /// Raise Click event on state componenet link linked to the clicked cell.
        /// </summary>
        /// <param name="sender">The Source of the event.(Link label)</param>
        /// <param name="e">Event arguments.</param>
        void objLinkLable_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //get the state component link at the current cell
            ComponentState objLableState = BindableDataGrid.GetCellState((BindableLinkLabel)sender, this.DisplayIndex);


            //init click event on it, and raise events
            Session.CreateClickEvent(objLableState);
            // The click is raised immediately so the server handles the link activation.
            Session.RaiseEvents();
        }
        #endregion        

        #region Class - BindableDataGridLinkLableColumn - Functions

        public override void CancelCellEdit(object uneditedValue)
        {
            return;
        }

        public override object PrepareCellEdit(System.Windows.Controls.DataGridEditingTriggerInfo editingTriggerInfo)
        {
            return null;
        }
        #endregion
        #endregion
    }
}
