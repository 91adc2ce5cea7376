/*
 * Defines a text-box column whose display and editing elements both come from the base class's
 * GenerateElement, so a cell is built the same way in both states.
 */
using System.Windows;
using System.Windows.Controls;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableDataGridTextBoxColumn : DataGridTextBoxColumn
    {
        protected override FrameworkElement GenerateElement()
        {
            return base.GenerateElement();
        }
        
        protected override FrameworkElement GenerateEditingElement()
        {
            return base.GenerateElement();
        }
    }
}
