/*
 * A single-selection list for choosing a type, with Name, Namespace, Assembly Name and Directory
 * columns built by InitializeComponent. Dispose releases the designer container before the base
 * class cleans up.
 */
using Microsoft.VisualStudio.Shell.Design;

namespace Gizmox.VSIntegration.Dialogs
{
	/// <summary>
	/// A choose type selector control.
	/// </summary>
	public partial class ChooseTypeSelectorControl : ChooseObjectSelectorControlBase
    {
#pragma warning disable 1591 // Ignore missing xml comment documentation
        public ChooseTypeSelectorControl()
		{
			// The columns are created here, so the list has no columns until this call has run.
			this.InitializeComponent();
        }

		protected override void Dispose(bool disposing)
        {
            // The designer container may still be null, so it is disposed only when it exists and
            // only on an explicit Dispose call, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

#pragma warning restore 1591 // Ignore missing xml comment documentation
    }
}
