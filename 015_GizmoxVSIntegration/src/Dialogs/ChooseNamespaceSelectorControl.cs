/*
 * Sets up a two-column selector list, namespace and assembly name, each 250 pixels wide and tagged
 * with its field name.
 */
namespace Gizmox.VSIntegration.Dialogs
{
    using System.Windows.Forms;

    /// <summary>
    /// Lists namespace entries (all controls of a namespace) with their assembly.
    /// </summary>
    public class ChooseNamespaceSelectorControl : ChooseObjectSelectorControlBase
    {
        public ChooseNamespaceSelectorControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ColumnHeader objNamespaceColumn = new ColumnHeader();
            ColumnHeader objAssemblyColumn = new ColumnHeader();
            this.SuspendLayout();
            this.ListControl.Columns.AddRange(new ColumnHeader[] { objNamespaceColumn, objAssemblyColumn });
            objNamespaceColumn.Tag = "Namespace";
            objNamespaceColumn.Text = "Namespace";
            objNamespaceColumn.Width = 250;
            objAssemblyColumn.Tag = "Assembly";
            objAssemblyColumn.Text = "Assembly Name";
            objAssemblyColumn.Width = 250;
            this.Name = "ChooseNamespaceSelectorControl";
            this.ResumeLayout(false);
        }
    }
}
