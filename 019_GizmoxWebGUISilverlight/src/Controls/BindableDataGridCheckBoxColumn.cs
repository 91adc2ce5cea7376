/*
 * A DataGrid check box column that adds nothing to the base column.
 */
using System.Windows.Controls;
using System.Windows;
namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableDataGridCheckBoxColumn : DataGridCheckBoxColumn
    {
        public BindableDataGridCheckBoxColumn()
            : base()
        {
        }
    }
}
