/*
 * Logs a build warning for each control registered in the web.config that matches none of the
 * controls the project offers. A namespace entry is matched through Contains, and any other entry
 * through Equals.
 */
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.Build
{
    /// <summary>
    /// Warns about registered controls (or namespaces of controls) that none of the project's
    /// available controls matches.
    /// </summary>
    [ComVisible(true)]
    public class ControlsValidation : BuildTask
    {
        public override void Execute()
        {
            // Read once before the loop, because this getter asks the project for its controls on
            // every call.
            object[] arrAvailableControls = Context.Config.AvailableControls;
            foreach (ConfigControlData objControl in Context.Config.Controls)
            {
                bool blnFound = false;
                foreach (ConfigControlData objAvailableControl in arrAvailableControls)
                {
                    if (objControl.IsNamespace ? objControl.Contains(objAvailableControl) : objControl.Equals(objAvailableControl))
                    {
                        blnFound = true;
                        break;
                    }
                }
                if (!blnFound)
                {
                    LogWarning(string.Format("Cannot resolve control of type '{0}'.", objControl.Type));
                }
            }
        }
    }
}
