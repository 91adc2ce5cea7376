/*
 * Builds a text column whose edit-mode element is the same read-only display element that
 * base.GenerateElement produces, so cells never show a text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableDataGridTextBoxColumn : DataGridTextColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return base.GenerateElement(cell, dataItem);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return base.GenerateElement(cell,dataItem);
        }
    }
}
