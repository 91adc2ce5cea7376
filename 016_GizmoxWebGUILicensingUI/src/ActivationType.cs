using System;

namespace Gizmox.WebGUI.Licensing.UI
{
    /// <summary>
    /// The kind of license the activation wizard activates.
    /// </summary>
    public enum ActivationType
    {
        /// <summary>
        /// A commercial license (the commercial license agreement is shown).
        /// </summary>
        Activate,

        /// <summary>
        /// An evaluation license (the evaluation license agreement is shown).
        /// </summary>
        Evaluate
    }
}
