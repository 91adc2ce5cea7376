using Gizmox.WebGUI.Templates;
using Gizmox.WebGUI.Templates.Engine;

namespace Gizmox.VSIntegration.Dialogs
{
    /// <summary>
    /// Chooses a control to generate a wrapper for.
    /// </summary>
    public class WrappedControlDialog : InheritanceDialog
    {
        public WrappedControlDialog()
        {
            this.mobjLabelDescription.Text = "Choose control to wrap:";
            this.mobjLabelName.Text = "Enter wrapper name here:";
            this.Name = "WrappedControlDialog";
            this.Text = "Choose Control";
        }

        protected override ClassTemplate CreateTemplate()
        {
            // The wrapped control's own type is reflected; no other types are looked up.
            return new WrapperTemplate(new System.Collections.Generic.List<System.ComponentModel.Design.ITypeDiscoveryService>());
        }
    }
}
